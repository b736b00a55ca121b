/*
 * Removes the bullet's game object on a two-second delay, requested again every frame.
 */
using UnityEngine;

public class BulletBehaviour : MonoBehaviour 
{
	
	void Update () 
	{
		Destroy (this.gameObject, 2);
	}
}
