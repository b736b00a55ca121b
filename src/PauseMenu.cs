/*
 * Declares PauseMenu, a MonoBehaviour with no members or behaviour.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour 
{
	
}
