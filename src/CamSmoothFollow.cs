using UnityEngine;

/// <summary>
/// Moves the camera smoothly after the target that Gameplay hands it when a car is chosen. Only the
/// position follows; the view itself is turned by MouseLook.
/// </summary>
public class CamSmoothFollow : ALRORIOSingleton<CamSmoothFollow>
{
	public Transform target;
	public float followSpeed = 5f;

	void LateUpdate()
	{
		// Closes the given share of the gap each second, so the camera eases in behind the car.
		transform.position += (target.position - transform.position) * Mathf.Clamp(followSpeed * Time.deltaTime, 0, 1);
	}
}
