/*
 * Declares a parameterless void delegate type and an interface that requires a parameterless Reset
 * method.
 */
using UnityEngine;
public delegate void Handle();
public interface IResetable {
	void Reset ();
}
