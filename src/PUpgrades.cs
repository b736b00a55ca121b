/*
 * Garage logic. Start settles the cash (a one-time startingCurrency grant, or else the Currency
 * pref) and adds PPostGameStats.currencyThatRound, then fills the upgrade bars. Buttons buy or
 * sell upgrades on Gameplay.I.CurrentCarProperties; each success changes availableCurrency, the
 * car's counts and values, and the text, then calls SaveAndLoad.I.SaveGame. Update calls
 * updateGUIInfo every frame, which redraws every bar from the current car, so a bar value set
 * elsewhere lasts only until the next frame. ToggleRight and ToggleLeft step between vehicles, and
 * StartGame, for an unlocked car only, enables its driving components and shows the HUD.
 */
using UnityEngine;
using System.Collections;

public class PUpgrades : GuiALRORIO<PUpgrades>
{
	
	public GameObject v8EngineLabel;
	public GameObject v8Engine;
	
	public SentryGunBehaviour sentryGunScript;
	
	/// <summary>
	/// Granted only on a Start where the startingCurrencyGiven pref reads 0; Start then writes 1 to
	/// that pref.
	/// </summary>
	public float startingCurrency;
	public bool weaponBought;
	private bool isAttached;
	private static bool startingCurrencyGiven = false;
	/// <summary>
	/// A static balance read and changed by every buy and sell here. A purchase is refused when the
	/// balance is below its cost, and the "$000000" format shows 250 as $000250.
	/// </summary>
	public static float availableCurrency;
	
	public UILabel currencyText;
	public UILabel costOfVehicleText;
	
	public UISlider loadedSlider;
	public UISprite startButton;
	
	/// <summary>
	/// Counts successful purchases in this session; the sell methods never lower it.
	/// </summary>
	public int purchasedUpgrades = 0;
	
	#region Cost and Current Levels C/H/B/A/T/T/T
		
	// Engine Variables //
	public static float m_currentEngine = 1.0f;
	/// <summary>
	/// These statics, like m_currentEngine above, are shared by every car in a session, while all
	/// purchase and sell checks read the per-car counts on CurrentCarProperties.
	/// </summary>
	private static int m_currentEngineUpgrades;
	/// <summary>
	/// The max counts are copied from the car at Start and are not refreshed when ToggleRight or
	/// ToggleLeft changes cars; updateGUIInfo divides by the current car's own max instead.
	/// </summary>
	private int m_maxEngineUpgrades;
	
	public UISlider engineBar;
	
	// Fuel Variables //
	public static float m_currentFuel = 10.0f;
	private static int m_currentFuelUpgrades;
	private int m_maxFuelUpgrades;
	
	public UISlider fuelBar;
	
	// Boost Variables //
	public static float m_currentBoost;
	private static int m_currentBoostUpgrades;
	private int m_maxBoostUpgrades;
	
	public UISlider boostBar;
	
	// Ammo Variables //
	private bool m_isWeapon;
	public static float m_currentAmmo;
	private static int m_currentAmmoUpgrades;
	private int m_maxAmmoUpgrades;
	
	public UISlider ammoBar;
	
	// Tyre Variables //
	public static float m_currentTyres;
	private static int m_currentTyresUpgrades;
	private int m_maxTyreUpgrades;
	
	public UISlider tyresBar;
	
	// Transmission Variables //
	public static float m_currentTransmission;
	private int m_currentTransmissionUpgrades;
	private int m_maxTransmissionUpgrades;
	
	public UISlider transmissionBar;
	#endregion
		
	// Use this for initialization
	protected override void Awake()
	{
		// Calling base.Awake keeps the base class's Awake behaviour, which this override would
		// otherwise replace.
		base.Awake();
	}
	
	/// <summary>
	/// Unity runs this once before the first Update. The order matters: the grant or pref load
	/// comes before the round's cash is added, and the max counts are read before the bars divide
	/// by them.
	/// </summary>
	public void Start()
	{
		// Player has not gotten their starting currency and weapon, if player prefs returns false then
		// it will be set to true
		startingCurrencyGiven = (PlayerPrefs.GetInt("startingCurrencyGiven") != 0);
		weaponBought = (PlayerPrefs.GetInt("weaponBought") != 0);
		
		// When the player first plays the game they are given some starting cash to purchase upgrades
		// variable used to store this info and check if they already have it
		if (!startingCurrencyGiven)
		{	
			// The grant replaces the balance instead of adding to it. Writing the flag pref as 1
			// makes the next Start take the else branch, so no second grant is given.
			availableCurrency = startingCurrency;
			startingCurrencyGiven = true;
			PlayerPrefs.SetInt("startingCurrencyGiven", startingCurrencyGiven ? 1 : 0);
			SaveAndLoad.I.SaveGame();
			Debug.Log("You have been awarded some currency");
			Debug.Log(availableCurrency);	
		}
		else
		{
			// The player has already completed a single round and is prompted in to the garage
			// They have been awarded money for their completed round
			availableCurrency = PlayerPrefs.GetFloat("Currency");
			PPostGameStats.daysPassed = PlayerPrefs.GetInt("DaysPassed");
		}
		
		// The player's currency is updated with the cash made in the last round
		availableCurrency += PPostGameStats.currencyThatRound;
		SaveAndLoad.I.SaveGame();
		
		// Each max upgrade level recieved from the Car Properties script
		m_maxEngineUpgrades = Gameplay.I.CurrentCarProperties.m_maxEngineUpgrades;
		m_maxFuelUpgrades = Gameplay.I.CurrentCarProperties.m_maxFuelUpgrades;
		m_maxBoostUpgrades = Gameplay.I.CurrentCarProperties.m_maxBoostUpgrades;
		m_maxAmmoUpgrades = Gameplay.I.CurrentCarProperties.m_maxAmmoUpgrades;
		m_maxTyreUpgrades = Gameplay.I.CurrentCarProperties.m_maxTyreUpgrades;
		m_maxTransmissionUpgrades = Gameplay.I.CurrentCarProperties.m_maxTransmissionUpgrades;
		
		// Sliders are set to the car's current upgrade levels
		fuelBar.sliderValue = (float)PlayerPrefs.GetInt("CurrentFuelPUpgrades.I" + Gameplay.I.CarIndex)/(float)m_maxFuelUpgrades;
		engineBar.sliderValue = (float)PlayerPrefs.GetInt("CurrentEnginePUpgrades.I" + Gameplay.I.CarIndex)/(float)m_maxEngineUpgrades;
		transmissionBar.sliderValue = (float)PlayerPrefs.GetInt("CurrentTransmissionPUpgrades.I" + Gameplay.I.CarIndex)/(float)m_maxTransmissionUpgrades;
		boostBar.sliderValue = (float)PlayerPrefs.GetInt("CurrentBoostPUpgrades.I" + Gameplay.I.CarIndex)/(float)m_maxBoostUpgrades;
		tyresBar.sliderValue = (float)PlayerPrefs.GetInt("CurrentTyrePUpgrades.I" + Gameplay.I.CarIndex)/(float)m_maxTyreUpgrades;
		ammoBar.sliderValue = (float)PlayerPrefs.GetInt("CurrentAmmoPUpgrades.I" + Gameplay.I.CarIndex)/(float)m_maxAmmoUpgrades;
		
		// Players currency is set as text on the screen
		currencyText.text = availableCurrency.ToString("$000000");
		
		// If the current car has no sentry gun then it is shown as only their weapon
		if(!Gameplay.I.CurrentCarProperties.weapon.activeSelf)
		{
			Gameplay.I.buyWeapon.SetActive(true);
			Gameplay.I.costOfWeaponText.SetActive(true);
		}	
		// If the player has bought the sentry gun then it is no longer displayed on the screen
		else 
		{
			Gameplay.I.buyWeapon.SetActive(false);
			Gameplay.I.costOfWeaponText.SetActive(false);
		}	
	}
	
	/// <summary>
	/// Deducts the vehicle price, hides the buy controls, marks the car unlocked and saves. A car
	/// that is already unlocked, or costs more than the cash, is not bought.
	/// </summary>
	private void BuyCar()
	{
		if (Gameplay.I.CurrentCarProperties.isUnlocked || availableCurrency < Gameplay.I.CurrentCarProperties.m_costOfVehicle)
		{
			Debug.Log("Sorry but you cannot purchase this car");
			return;
		}
		availableCurrency -= Gameplay.I.CurrentCarProperties.m_costOfVehicle;
		// These are Gameplay's buy button and price object, not this class's costOfVehicleText
		// label that ToggleRight and ToggleLeft fill.
		Gameplay.I.buyButton.SetActive(false);
		Gameplay.I.costOfVehicleText.SetActive(false);
		// Setting isUnlocked opens this car to every Purchase method and to StartGame, which all
		// require it.
		Gameplay.I.CurrentCarProperties.isUnlocked = true;
		SaveAndLoad.I.SaveGame();
	}
	
	private void PurchaseFuel()
	{	
		// A purchase needs three things: room below the car's max count, enough cash at the car's
		// cost, and an unlocked car. Otherwise only a log line is written.
		if(Gameplay.I.CurrentCarProperties.m_currentFuelUpgrades < Gameplay.I.CurrentCarProperties.m_maxFuelUpgrades 
			&& availableCurrency >= Gameplay.I.CurrentCarProperties.costOfFuel
			&& Gameplay.I.CurrentCarProperties.isUnlocked == true)
		{
			purchasedUpgrades++;
			Debug.Log("You have upgraded your fuel");
			// Both the car's m_currentFuel and the static copy rise by 10. Example: cost 50 and
			// 120 cash leave 70 cash and one more fuel upgrade on the car.
			Gameplay.I.CurrentCarProperties.m_currentFuel += 10.0f;
			m_currentFuel += 10.0f;
			Gameplay.I.CurrentCarProperties.m_currentFuelUpgrades++;
			Debug.Log("Fuel Upgrades Used: " + m_currentFuelUpgrades);
			availableCurrency -= Gameplay.I.CurrentCarProperties.costOfFuel;
			currencyText.text = availableCurrency.ToString("$000000");
			Debug.Log("Currency Remaining: " + availableCurrency);
			// This uses the max copied at Start, and updateGUIInfo overwrites it on the next
			// frame.
			fuelBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentFuelUpgrades/(float)m_maxFuelUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}
		else
		{
			Debug.Log("Sorry but you cannot purchase this upgrade");
		}
	}
	
	private void PurchaseEngine()
	{	
		if(Gameplay.I.CurrentCarProperties.m_currentEngineUpgrades < Gameplay.I.CurrentCarProperties.m_maxEngineUpgrades
			&& availableCurrency >= Gameplay.I.CurrentCarProperties.costOfEngine
			&& Gameplay.I.CurrentCarProperties.isUnlocked)
		{
			purchasedUpgrades++;
			Debug.Log("You have upgraded your engine");
			// Each step adds 0.25, which is exact in binary, so the static m_currentEngine,
			// starting at 1.0, equals 6.0 exactly after 20 net upgrades.
			Gameplay.I.CurrentCarProperties.m_currentEngine += 0.25f;
			m_currentEngine += 0.25f;
			Gameplay.I.CurrentCarProperties.m_currentEngineUpgrades++;
			Debug.Log("Engine Upgrades used" + m_currentEngineUpgrades);
			availableCurrency -= Gameplay.I.CurrentCarProperties.costOfEngine;
			currencyText.text = availableCurrency.ToString("$000000");
			engineBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentEngineUpgrades/(float)m_maxEngineUpgrades;
			SaveAndLoad.I.SaveGame();
			
			// Hitting exactly 6.0 shows the V8 label and model, and Wait hides both after 3
			// seconds. Selling one and buying it back to 6.0 shows them again.
			if(m_currentEngine == 6.0f)
			{
				v8EngineLabel.SetActive(true);
				v8Engine.SetActive(true);
				StartCoroutine(Wait(3.0f));
			}
			
			 return;
		}
		else
		{
			Debug.Log("Sorry but you cannot purchase this upgrade");
		}
	}
	
	private void PurchaseTransmission()
	{	
		if(Gameplay.I.CurrentCarProperties.m_currentTransmissionUpgrades < Gameplay.I.CurrentCarProperties.m_maxTransmissionUpgrades 
			&& availableCurrency >= Gameplay.I.CurrentCarProperties.costOfTransmission
			&& Gameplay.I.CurrentCarProperties.isUnlocked)
		{
			purchasedUpgrades++;
			Debug.Log("You have upgraded your transmission");
			// Transmission moves 0.025 per upgrade on both the car and the static copy, so four
			// upgrades add about 0.1.
			Gameplay.I.CurrentCarProperties.m_currentTransmission += 0.025f;
			m_currentTransmission += 0.025f;
			Gameplay.I.CurrentCarProperties.m_currentTransmissionUpgrades++;
			Debug.Log("Transmission Uogrades used" + m_currentTransmissionUpgrades);
			availableCurrency -= Gameplay.I.CurrentCarProperties.costOfTransmission;
			currencyText.text = availableCurrency.ToString("$000000");
			transmissionBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentTransmissionUpgrades/(float)m_maxTransmissionUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}
		else
		{
			Debug.Log("Sorry but you cannot purchase this upgrade");
		}
	}
	
	private void PurchaseTyres()
	{	
		if(Gameplay.I.CurrentCarProperties.m_currentTyreUpgrades < Gameplay.I.CurrentCarProperties.m_maxTyreUpgrades 
			&& availableCurrency >= Gameplay.I.CurrentCarProperties.costOfTyres
			&& Gameplay.I.CurrentCarProperties.isUnlocked)
		{
			purchasedUpgrades++;
			Debug.Log("You have upgraded your transmission");
			// Tyres move in steps of 25 and boost below in steps of 10, each applied to the car
			// and to the static copy.
			Gameplay.I.CurrentCarProperties.m_currentTyres += 25f;	
			m_currentTyres += 25f;
			Gameplay.I.CurrentCarProperties.m_currentTyreUpgrades++;
			Debug.Log("Transmission Uogrades used" + m_currentTyresUpgrades);
			availableCurrency -= Gameplay.I.CurrentCarProperties.costOfTyres;
			currencyText.text = availableCurrency.ToString("$000000");
			tyresBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentTyreUpgrades/(float)m_maxTyreUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}
		else
		{
			Debug.Log("Sorry but you cannot purchase this upgrade");
		}
	}
	
	private void PurchaseBoost()
	{	
		if(Gameplay.I.CurrentCarProperties.m_currentBoostUpgrades < Gameplay.I.CurrentCarProperties.m_maxBoostUpgrades 
			&& availableCurrency >= Gameplay.I.CurrentCarProperties.costOfBoost
			&& Gameplay.I.CurrentCarProperties.isUnlocked)
		{
			purchasedUpgrades++;
			Debug.Log("You have upgraded your transmission");
			Gameplay.I.CurrentCarProperties.m_currentBoost += 10f;
			m_currentBoost += 10f;
			Gameplay.I.CurrentCarProperties.m_currentBoostUpgrades++;
			Debug.Log("Transmission Uogrades used" + m_currentBoostUpgrades);
			availableCurrency -= Gameplay.I.CurrentCarProperties.costOfBoost;
			currencyText.text = availableCurrency.ToString("$000000");
			boostBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentBoostUpgrades/(float)m_maxBoostUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}
		else
		{
			Debug.Log("Sorry but you cannot purchase this upgrade");
		}
	}
	
	private void PurchaseWeapon()
	{
		// Unlike the other purchases, a failed check here returns without a log line.
		if(Gameplay.I.CurrentCarProperties.m_currentWeaponUpgrades < Gameplay.I.CurrentCarProperties.m_maxWeaponUpgrades 
			&& availableCurrency >= Gameplay.I.CurrentCarProperties.m_costOfWeapon
			&& Gameplay.I.CurrentCarProperties.isUnlocked)
		{
			purchasedUpgrades++;
			Debug.Log("You have upgraded to a weapon");
			Gameplay.I.CurrentCarProperties.m_currentWeaponUpgrades++;
			availableCurrency -= Gameplay.I.CurrentCarProperties.m_costOfWeapon;
			currencyText.text = availableCurrency.ToString("$000000");
			// Start reads this weapon object's active state to decide whether the buy controls
			// appear, so they stay hidden for this car while it stays active.
			Gameplay.I.CurrentCarProperties.weapon.SetActive(true);
			Gameplay.I.buyWeapon.SetActive(false);
			Gameplay.I.costOfWeaponText.SetActive(false);
			weaponBought = true;
			// weaponBought is one global PlayerPrefs flag, not per car; Start shows the buy button
			// by the current car's weapon.
			PlayerPrefs.SetInt("weaponBought", weaponBought ? 1 : 0);
			SaveAndLoad.I.SaveGame();
			return;
		}
	}
	
	private void PurchaseAmmo()
	{
		// Ammo also needs exactly one weapon upgrade: a count of 0, or of more than 1, blocks it,
		// and a failed check writes nothing.
		if(Gameplay.I.CurrentCarProperties.m_currentAmmoUpgrades < Gameplay.I.CurrentCarProperties.m_maxAmmoUpgrades 
			&& availableCurrency >= Gameplay.I.CurrentCarProperties.m_costOfAmmo
			&& Gameplay.I.CurrentCarProperties.isUnlocked
			&& Gameplay.I.CurrentCarProperties.m_currentWeaponUpgrades == 1)
		{
			purchasedUpgrades++;
			Debug.Log("You have upgraded your ammo");
			Gameplay.I.CurrentCarProperties.m_currentAmmo += 10;
			Gameplay.I.CurrentCarProperties.m_currentAmmoUpgrades++;
			availableCurrency -= Gameplay.I.CurrentCarProperties.m_costOfAmmo;
			currencyText.text = availableCurrency.ToString("$000000");
			ammoBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentAmmoUpgrades/(float)m_maxAmmoUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}
	}
	
	private void SellFuel()
	{	
		// Selling needs at least one upgrade and refunds half of the car's cost.
		if(Gameplay.I.CurrentCarProperties.m_currentFuelUpgrades > 0 )
		{
			Debug.Log("You have sold a fuel upgrade");
			Gameplay.I.CurrentCarProperties.m_currentFuel -= 10.0f;
			Gameplay.I.CurrentCarProperties.m_currentFuelUpgrades--;
			Debug.Log("fuel upgrades used" + m_currentFuelUpgrades);
			// costOfFuel / 2 is integer division before being added to the float, so a cost of
			// 75 refunds 37.
			availableCurrency += (Gameplay.I.CurrentCarProperties.costOfFuel/2);
			currencyText.text = availableCurrency.ToString("$000000");
			fuelBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentFuelUpgrades/(float)m_maxFuelUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}
		else
		{
			Debug.Log("You have no fuel to sell");
		}
	}
	
	private void SellEngine()
	{	
		if(Gameplay.I.CurrentCarProperties.m_currentEngineUpgrades > 0)
		{
			Debug.Log("You have sold an engine upgrade");
			// The static m_currentEngine drops too, so a later PurchaseEngine can reach 6.0 again.
			Gameplay.I.CurrentCarProperties.m_currentEngine -= 0.25f;
			m_currentEngine -= 0.25f;
			Gameplay.I.CurrentCarProperties.m_currentEngineUpgrades--;
			Debug.Log("Engine upgrades used" + m_currentEngineUpgrades);
			
			// Half the cost comes back, so buying and then selling loses the other half: a 200
			// cost refunds 100.
			availableCurrency += (Gameplay.I.CurrentCarProperties.costOfEngine/2);
			currencyText.text = availableCurrency.ToString("$000000");
			engineBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentEngineUpgrades/(float)m_maxEngineUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}	
	}
	
	private void SellTransmission()
	{
		// Needs at least one transmission upgrade on the current car; with none, nothing happens.
		if(Gameplay.I.CurrentCarProperties.m_currentTransmissionUpgrades > 0)
		{
			Debug.Log("You have sold a transmission upgrades");
			Gameplay.I.CurrentCarProperties.m_currentTransmission -= 0.025f;
			Gameplay.I.CurrentCarProperties.m_currentTransmissionUpgrades--;
			Debug.Log("Transmission upgrades used" + m_maxTransmissionUpgrades);
			
			availableCurrency += (Gameplay.I.CurrentCarProperties.costOfTransmission/2);
			currencyText.text = availableCurrency.ToString("$000000");
			transmissionBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentTransmissionUpgrades/(float)m_maxTransmissionUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}	
	}
	
	private void SellBoost()
	{	
		if(Gameplay.I.CurrentCarProperties.m_currentBoostUpgrades > 0)
		{
			Debug.Log("You have sold a boost upgrades");
			// Each sale takes 10 boost and one count from the car and refunds half of costOfBoost.
			Gameplay.I.CurrentCarProperties.m_currentBoost -= 10f;
			Gameplay.I.CurrentCarProperties.m_currentBoostUpgrades--;
			Debug.Log("Boost upgrades used" + m_currentBoost);
			
			availableCurrency += (Gameplay.I.CurrentCarProperties.costOfBoost/2);
			currencyText.text = availableCurrency.ToString("$000000");
			boostBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentBoostUpgrades/(float)m_maxBoostUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}
	}
	
	private void SellTyres()
	{
		// Each sale removes 25 and one count.
		if(Gameplay.I.CurrentCarProperties.m_currentTyreUpgrades > 0)
		{
			Debug.Log("You have sold a tyre upgrade");
			Gameplay.I.CurrentCarProperties.m_currentTyres -= 25f;
			Gameplay.I.CurrentCarProperties.m_currentTyreUpgrades--;
			Debug.Log("Tyre upgrades used" + m_currentTyresUpgrades);
			
			availableCurrency += (Gameplay.I.CurrentCarProperties.costOfTyres/2);
			currencyText.text = availableCurrency.ToString("$000000");
			tyresBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentTyreUpgrades/(float)m_maxTyreUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}	
	}
	
	private void SellAmmo()
	{
		// The guard reads the car's ammo amount, not its upgrade count; each sale takes 10 ammo
		// and one count.
		if(Gameplay.I.CurrentCarProperties.m_currentAmmo > 0)
		{
			Gameplay.I.CurrentCarProperties.m_currentAmmo -= 10;
			Gameplay.I.CurrentCarProperties.m_currentAmmoUpgrades--;
			Debug.Log("Tyre upgrades used" + m_currentAmmoUpgrades);
			
			availableCurrency += (Gameplay.I.CurrentCarProperties.m_costOfAmmo/2);
			currencyText.text = availableCurrency.ToString("$000000");
			ammoBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentAmmoUpgrades/(float)m_maxAmmoUpgrades;
			SaveAndLoad.I.SaveGame();
			return;
		}	
	}
	
	private void StartGame()
	{
		// A locked car cannot start: nothing is saved or enabled.
		if (!Gameplay.I.CurrentCar.GetComponent<CarProperties>().isUnlocked){
			return;
		}
		
		// Saving comes before readUserInput and the car's round components are switched on.
		SaveAndLoad.I.SaveGame();
		Gameplay.I.CurrentCar.GetComponent<CarControl>().readUserInput = true;
		Gameplay.I.CurrentCar.GetComponent<CarVisuals>().enabled = true;
		Gameplay.I.CurrentCar.GetComponent<CarContainer>().enabled = true;
		Gameplay.I.CurrentCar.GetComponent<Fuel>().enabled = true;
		Gameplay.I.CurrentCar.GetComponent<Boost>().enabled = true;
		Gameplay.I.CurrentCar.GetComponent<Currency>().enabled = true;
		Gameplay.I.CurrentCar.GetComponent<Distance>().enabled = true;
		
		// Cars with a weapon also enable their sentry gun. Both branches fade this panel out, and
		// PHud's PT is faded in after the branch either way.
		if(Gameplay.I.CurrentCarProperties.m_currentWeaponUpgrades >= 1)
		{
			Gameplay.I.CurrentCar.GetComponentInChildren<SentryGunBehaviour>().enabled = true;
			PUpgrades.I.PT.FadePanelOut();
			PHud.I.PT.FadePanelIn();
		}
		else
		{
			PUpgrades.I.PT.FadePanelOut();
		}
		
		PHud.I.PT.FadePanelIn();
		
	}//StartGame
	
	void Update ()
	{
		updateGUIInfo();
	}
	
	private void ToggleRight()
	{
		// Stepping happens only while PT.Alpha is exactly 1, so a click while it is below 1 does
		// nothing.
		if(PUpgrades.I.PT.Alpha == 1)
		{
		Gameplay.I.StepThrough();
		
			// The price text is fixed by index in Gameplay.I.allVehicles: index 1 shows $3000,
			// index 2 shows $5000 and any other car shows an empty string. It is not read from
			// m_costOfVehicle.
			if(Gameplay.I.CurrentCar == Gameplay.I.allVehicles[1])
			{
				costOfVehicleText.text = "$3000";
			}
			else if(Gameplay.I.CurrentCar == Gameplay.I.allVehicles[2])
			{
				costOfVehicleText.text = "$5000";
			}
			else
				costOfVehicleText.text = string.Empty;

		}
		
		else return;
	}
	
	private void ToggleLeft()
	{
		if(PUpgrades.I.PT.Alpha == 1)
		{
		// Works like ToggleRight but uses StepBack, with the same fixed price text for each
		// allVehicles index.
		Gameplay.I.StepBack();
		
			if(Gameplay.I.CurrentCar == Gameplay.I.allVehicles[1])
			{
				costOfVehicleText.text = "$3000";
			}
			else if(Gameplay.I.CurrentCar == Gameplay.I.allVehicles[2])
			{
				costOfVehicleText.text = "$5000";
			}
			else
				costOfVehicleText.text = string.Empty;

		}
		
		else return;
	}
	
	private void OnActivate()
	{
		// Passes straight to PurchaseWeapon, so the same checks apply and a failure is just as
		// silent.
		PurchaseWeapon();
	}
	
	/// <summary>
	/// Coroutine started by PurchaseEngine. It waits the given seconds of scaled game time, then
	/// hides the V8 label and model.
	/// </summary>
	IEnumerator Wait(float seconds)
     {
         yield return new WaitForSeconds(seconds);
         v8EngineLabel.SetActive(false);
		 v8Engine.SetActive(false);
     }
	
	#region Tunning Slider
/// <summary>
/// Reads the counts and max counts from the current car on every call, so after a car switch the
/// bars are right from the next frame on. A max of 0 gives NaN for 0/0, or Infinity otherwise.
/// </summary>
public void updateGUIInfo()
{	 
	// GUI Sliders
	fuelBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentFuelUpgrades/(float)Gameplay.I.CurrentCarProperties.m_maxFuelUpgrades;
	engineBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentEngineUpgrades/(float)Gameplay.I.CurrentCarProperties.m_maxEngineUpgrades; 
	tyresBar.sliderValue =(float) Gameplay.I.CurrentCarProperties.m_currentTyreUpgrades/(float)Gameplay.I.CurrentCarProperties.m_maxTyreUpgrades;
	transmissionBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentTransmissionUpgrades/(float)Gameplay.I.CurrentCarProperties.m_maxTransmissionUpgrades; 
	boostBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentBoostUpgrades/(float)Gameplay.I.CurrentCarProperties.m_maxBoostUpgrades;
	ammoBar.sliderValue = (float)Gameplay.I.CurrentCarProperties.m_currentAmmoUpgrades/(float)Gameplay.I.CurrentCarProperties.m_maxAmmoUpgrades;
	
	currencyText.text = availableCurrency.ToString("$000000");
}
#endregion
}
