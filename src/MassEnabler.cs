using UnityEngine;

/// <summary>
/// Switches a car's mass on and off, so only the car chosen in the garage takes part in physics.
/// </summary>
public class MassEnabler : MonoBehaviour
{
	public void MassEnable()
	{
		rigidbody.isKinematic = false;
		rigidbody.detectCollisions = true;
	}

	public void MassDisable()
	{
		rigidbody.isKinematic = true;
		rigidbody.detectCollisions = false;
	}
}
