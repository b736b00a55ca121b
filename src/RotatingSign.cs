/*
 * Spins the rigidbody about Y with a random torque of 10 to 30 and zero angular drag, so the spin
 * does not decay.
 */
using UnityEngine;

public class RotatingSign : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		rigidbody.AddTorque(new Vector3(0, 20 * (Random.value + 0.5f), 0));		
		rigidbody.angularDrag = 0;
	}

}
