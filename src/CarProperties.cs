using UnityEngine;

//Variables empty by default to save altering the script
public class CarProperties : MonoBehaviour
{
	//Important Objects
	public GameObject weapon;

	//Upgrades
	private PUpgrades upgrades;
	
	//Bool to say if unlocked
	public bool isUnlocked = false;


	//Engine: 
	public float m_currentEngine;
	public int m_currentEngineUpgrades;
	public int costOfEngine;
	public int m_maxEngineUpgrades;

	//Fuel
	public int m_currentFuelUpgrades;
	public float m_currentFuel;
	public int costOfFuel;
	public int m_maxFuelUpgrades;
	
	//Boost
	public int m_currentBoostUpgrades;
	public float m_currentBoost;
	public int costOfBoost;
	public int m_maxBoostUpgrades;

	//Ammo
	public int m_currentAmmoUpgrades;
	public int m_currentAmmo;
	
	//Weapon
	public int m_costOfWeapon;
	public int m_currentWeaponUpgrades;
	public int m_maxWeaponUpgrades;
	public int m_costOfAmmo;
	public int m_maxAmmoUpgrades;
	
	//Tyres
	public int m_currentTyreUpgrades;
	public float m_currentTyres;
	public int costOfTyres;
	public int m_maxTyreUpgrades;

	//Transmission
	public int m_currentTransmissionUpgrades;
	public float m_currentTransmission;
	public int costOfTransmission;
	public int m_maxTransmissionUpgrades;

	//Start Off Booleans (should save a bool and compare, instead of having a string everytime)
	private bool isAttached = false;

	//Cost of the vehicle
	public int m_costOfVehicle;	

	//Whenever the car properties script is enabled then check if any of the upgrade parts have been saved (this is done incase the player progress is loaded from an online source instead of a local save)
	public void OnEnable()
	{
		//Failsafe if the player is not active
		if(Gameplay.I == null)
			return;

		// Each car reads the saves kept under its own place in Gameplay's list of vehicles
		int carIndex = System.Array.IndexOf(Gameplay.I.allVehicles, gameObject);

		//If any of the player saves are stored save them, but only if the float and int values are different to 0
		if(PlayerPrefs.GetFloat("Fuel" + carIndex) == 0)
		{
			// Starting defaults: fuel 20, engine 5, tyres 600, and 2 upgrades each for fuel,
			// engine and tyres.
			m_currentFuel = 20;
		}
		else
		{
			m_currentFuel = PlayerPrefs.GetFloat("Fuel" + carIndex);
		}
		if(PlayerPrefs.GetInt("CurrentFuelPUpgrades.I" + carIndex) == 0)
		{
			m_currentFuelUpgrades = 2;
			Debug.Log ("Start off fuel set");
		}
		else
		{
			m_currentFuelUpgrades = PlayerPrefs.GetInt("CurrentFuelPUpgrades.I" + carIndex);
			Debug.Log ("Restoring saved fuel");
		}

		if(PlayerPrefs.GetFloat("Engine" + carIndex) == 0)
		{
			m_currentEngine = 5;
		}
		else
		{
			m_currentEngine = PlayerPrefs.GetFloat("Engine" + carIndex);
		}
		if(PlayerPrefs.GetInt("CurrentEnginePUpgrades.I" + carIndex) == 0)
		{
			m_currentEngineUpgrades = 2;
		}
		else
		{
			m_currentEngineUpgrades = PlayerPrefs.GetInt("CurrentEnginePUpgrades.I" + carIndex);
		}

		// Transmission, boost, weapon and ammo have no default and stay 0 until saved.
		m_currentTransmission = PlayerPrefs.GetFloat("Transmission" + carIndex);
		m_currentTransmissionUpgrades = PlayerPrefs.GetInt("CurrentTransmissionPUpgrades.I" + carIndex);

		m_currentBoost = PlayerPrefs.GetFloat("Boost" + carIndex);
		m_currentBoostUpgrades = PlayerPrefs.GetInt("CurrentBoostPUpgrades.I" + carIndex);

		if(PlayerPrefs.GetFloat("Tyres" + carIndex) == 0)
		{
			m_currentTyres = 600;
		}
		else
		{
			m_currentTyres = PlayerPrefs.GetFloat("Tyres" + carIndex);
		}
		if(PlayerPrefs.GetInt("CurrentTyrePUpgrades.I" + carIndex) == 0)
		{
			m_currentTyreUpgrades = 2;
		}
		else
		{
			m_currentTyreUpgrades = PlayerPrefs.GetInt("CurrentTyrePUpgrades.I" + carIndex);
		}

		m_currentWeaponUpgrades = PlayerPrefs.GetInt("CurrentWeaponPUpgrades.I" + carIndex);
		m_currentAmmo = PlayerPrefs.GetInt("Ammo" + carIndex);
		m_currentAmmoUpgrades = PlayerPrefs.GetInt("CurrentAmmoPUpgrades.I" + carIndex);
		
		//Enables or disables the weapon visually
		if(m_currentWeaponUpgrades == 1)
		{
			weapon.SetActive(true);
		}
		else
		{
			weapon.SetActive(false);
		}
	}
}
