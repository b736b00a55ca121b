using UnityEngine;

/// <summary>
/// Base of the scene's one-of-a-kind scripts. Awake publishes the instance as I, so other scripts
/// reach it as ClassName.I from their own Start on.
/// </summary>
public class ALRORIOSingleton<T> : MonoBehaviour where T : class
{
	public static T I;

	protected virtual void Awake()
	{
		I = this as T;
	}
}
