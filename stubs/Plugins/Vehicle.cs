// Stand-in for the vehicle physics package's CarControl and CarVisuals: a plain car that speeds up
// along its forward while the player holds the Vertical axis, up to a top speed that grows with the
// motor's peak, and steers with the Horizontal axis. While it reads the player's input it takes the
// handbrake from the Space key and lets the brake off (S slows and reverses through the throttle).
using UnityEngine;

public class CarFrictionCurve
{
	public float grip;
}

public class CarControl : MonoBehaviour
{
	public float motorPerformancePeak;
	public float steerInput;
	public float brakeInput;
	public float handbrakeInput;
	public float airDrag;
	public bool readUserInput;
	public CarFrictionCurve SidewaysWheelFriction = new CarFrictionCurve();

	public float forwardSpeed { get; private set; }

	void Update()
	{
		float dt = Time.deltaTime;
		float throttle = 0;
		if (readUserInput)
		{
			throttle = Input.GetAxis("Vertical");
			steerInput = Input.GetAxis("Horizontal");
			brakeInput = 0;
			handbrakeInput = Input.GetKey(KeyCode.Space) ? 1 : 0;
		}

		float topSpeed = motorPerformancePeak * 6;
		if (brakeInput >= 1 || handbrakeInput >= 1)
		{
			forwardSpeed = 0;
		}
		else
		{
			forwardSpeed += throttle * motorPerformancePeak * 4 * dt;
			forwardSpeed -= forwardSpeed * airDrag * 0.05f * dt;
			forwardSpeed = Mathf.Clamp(forwardSpeed, -topSpeed / 3, topSpeed);
		}

		if (forwardSpeed != 0) transform.Rotate(0, steerInput * 45 * dt, 0);
		rigidbody.velocity = transform.forward * forwardSpeed;
	}
}

public class CarVisuals : MonoBehaviour { }
