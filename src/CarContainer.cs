/*
 * Ties one car's components together. When enabled, it rebuilds motor power and grip from saved
 * upgrade values for the current car index. Each frame it copies fuel, boost and ammo into static
 * fields and applies boost while Shift is held. Boost raises the motor peak by 5 per frame up to
 * the stored overall power plus 5, and releasing Shift puts the peak back to the stored value.
 * Awake records the start pose that MoveBackToStart restores and subscribes NoBoost to the Boost
 * component's event.
 */
using System.Collections;
using UnityEngine;

public class CarContainer : GuiALRORIO<CarContainer>
{
	public enum CarTypes
	{
		Basic,
		Medium,
		Advanced
	}
	public Health health;
	public Fuel fuel;
	public Boost boost;
	public SentryGunBehaviour ammocheck;
	public Currency currency;
	public Distance distance;
	public CarControl carControl;
	public GameObject[] allCheckpoints;
	public MonoBehaviour[] carScripts;
	public GameObject inGameWeapon;
	public int currentWeaponUpgrades;
	public static float globalFuel;
	public static float globalBoost;
	public static float globalAmmo;
	public bool canBoost;
	public CarTypes carType;
	private Vector3 _startPosition;
	private Quaternion _startRotation;
	public Transform cameraTarget;

	private void Awake()
	{
		_startPosition = transform.position;
		_startRotation = transform.rotation;
		boost.OnNoBoost += NoBoost;
	}

	public void OnEnable()
	{
		carControl.motorPerformancePeak = PlayerPrefs.GetFloat("Engine" + Gameplay.I.CarIndex);
		carControl.motorPerformancePeak += PlayerPrefs.GetFloat("Transmission" + Gameplay.I.CarIndex);
		// Saved per car index so that Update can restore the peak whenever Shift is released and
		// Boost can cap against it.
		PlayerPrefs.SetFloat("OverallEnginePower" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarControl>().motorPerformancePeak);
		carControl.SidewaysWheelFriction.grip = PlayerPrefs.GetFloat("Tyres" + Gameplay.I.CarIndex);
		// Saved grip at or below 399, including the 0 that PlayerPrefs returns for a missing key,
		// is raised to 400.
		if (carControl.SidewaysWheelFriction.grip <= 399f)
		{
			carControl.SidewaysWheelFriction.grip = 400f;
		}
		currentWeaponUpgrades = PlayerPrefs.GetInt("CurrentWeaponPUpgrades.I" + Gameplay.I.CarIndex);
	}

	private void Update()
	{
		globalFuel = fuel.fuel;
		globalBoost = boost.boost;
		globalAmmo = ammocheck.ammo;

		// canBoost is recomputed every frame from the current car's Boost, so the false set by
		// NoBoost lasts only until this check.
		if (Gameplay.I.CurrentCar.GetComponent<Boost>().boost > 0f)
		{
			canBoost = true;
		}
		else
		{
			canBoost = false;
		}
		
		if (currentWeaponUpgrades == 1)
		{
			inGameWeapon.SetActive(true);
		}

		if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
		{
			if (canBoost)
			{
				Boost();
			}
		}
		else 
		{
			carControl.motorPerformancePeak = PlayerPrefs.GetFloat("OverallEnginePower" + Gameplay.I.CarIndex);
		}
	}
	
	public void Boost()
	{
		boost.OnUseBoost();
		// Adds 5 per frame, capped at the engine-plus-transmission power plus 5.
		carControl.motorPerformancePeak += 5f;

		if (carControl.motorPerformancePeak >= PlayerPrefs.GetFloat("OverallEnginePower"+ Gameplay.I.CarIndex) + 5)
		{
			carControl.motorPerformancePeak = PlayerPrefs.GetFloat("OverallEnginePower"+ Gameplay.I.CarIndex) + 5;
		}
	}

	public void NoBoost()
	{
		canBoost = false;
	}

	public void CanDrive(bool isTrue)
	{
		if (isTrue)
		{
			carControl.readUserInput = true;
			carControl.brakeInput = 0;
			carControl.handbrakeInput = 0;
			carControl.steerInput = 0;
		}
		else 
		{
			carControl.readUserInput = false;
			carControl.brakeInput = 1;
			carControl.handbrakeInput = 1;
			carControl.steerInput = 1;
			
		}
	}

	private void OnTriggerEnter(Collider collision)
	{
		if ((collision.tag == "Enemy"))
		{
			carControl.airDrag += 30;
			StartCoroutine(giveDrag());
		}
	}
	
	/// <summary>
	/// Ends the 30-unit drag pulse after 0.3 s by setting drag to 8 instead of subtracting the 30.
	/// </summary>
	private IEnumerator giveDrag()
	{
		yield return new WaitForSeconds(0.3f);
		carControl.airDrag = 8;
	}

	public void MoveBackToStart()
	{
		Gameplay.I.CurrentCar.transform.position = _startPosition;
		Gameplay.I.CurrentCar.transform.rotation = _startRotation;
	}
}
