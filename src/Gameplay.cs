#region
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
#endregion

/// <summary>
/// Singleton that runs the round flow: the pause state machine, car selection in the garage, and
/// the end, retry and new-round transitions.
/// </summary>
public class Gameplay : ALRORIOSingleton<Gameplay>
{
    #region Public Fields

    public List<EnemyContainer> AllEnemies = new List<EnemyContainer>();

    public EnemyCreator enemyCreator;

    public GameObject buyButton;
    public GameObject buyWeapon;
    public GameObject costOfWeaponText;
    public GameObject costOfVehicleText;
    #endregion Public Fields

    #region Private Fields

    private StateMachine<PLAY_STATE> sm;

    private int _EnemiesKilled;

    #endregion Private Fields

    #region Public Properties

    public enum PLAY_STATE
    {
        Paused,
        Playing
    }

    /// <summary>
    /// An assignment sets the total and moves the per-round count by the same amount, so
    /// "EnemiesKilled++" counts one kill in both.
    /// </summary>
    public int EnemiesKilled
    {
        get { return _EnemiesKilled; }
        set
        {
            _EnemiesKilledThisRound = _EnemiesKilledThisRound + value - _EnemiesKilled;
            _EnemiesKilled = value;
        }
    }

    public int _EnemiesKilledThisRound { get; private set; }
	
	public GameObject[] allVehicles;
	[HideInInspector]
	public CarProperties[] allVehicleProperties;
	
	public GameObject CurrentCar { get; private set; }
    public Transform CurrentCarT { get; private set; }
    public CarContainer CurrentCarContainer { get; private set; }


    #endregion Public Properties

    #region Public Methods

    public void SetState(PLAY_STATE states)
    {
        sm.SetState(states);
    }

    #endregion Public Methods

    #region Private Methods	

    //Properties which define the currently selected car in BASE GARAGE SHOP//

    public CarProperties CurrentCarProperties
    {
        // Relies on Awake having filled allVehicleProperties, and CarIndex indexes the same array
        // as allVehicles.
        get { return allVehicleProperties[CarIndex]; }
    }

    public string _CurrentCarSelected
    {
        get { return CurrentCar.name; }
    }

    //CarIndex determines the current car based on array members.//

    private int _CarIndex;

    /// <summary>
    /// The value must be 0 to allVehicles.Length - 1. The old car's mass is disabled before the
    /// switch so only the selected car takes part in collisions, and the camera is retargeted to
    /// the new car.
    /// </summary>
    public int CarIndex
    {
        get { return _CarIndex; }
        set
        {
            if (CurrentCar != null)
            {
                CurrentCar.GetComponent<MassEnabler>().MassDisable();
            }
            
			_CarIndex = value;
            CurrentCar = allVehicles[_CarIndex];
            CurrentCarT = CurrentCar.transform;
            CurrentCarContainer = CurrentCar.GetComponent<CarContainer>();
            CamSmoothFollow.I.target = CurrentCarContainer.cameraTarget;
            CurrentCar.GetComponent<MassEnabler>().MassEnable();
        }
    }



    /// <summary>
    /// Disables every MassEnabler before CarIndex is set, so the chosen car ends up as the only one
    /// with mass enabled.
    /// </summary>
    void Start()
    {
		//When level is loaded, disable all current mass to stop unnecessary collision from occuring//

        var allMassEnable = FindObjectsOfType(typeof(MassEnabler));
        foreach (MassEnabler item in allMassEnable)
        {
            item.MassDisable();
        }
		
		//Take last index of the car and set that as the car index to set up the car chosen in Garage menu//
		
		CarIndex = PlayerPrefs.GetInt("CarIndex", 0);

        // Fallback lookup by the scene object named "_Manager"; it throws if that object is
        // absent.
        if (enemyCreator == null)
        {
            enemyCreator = GameObject.Find("_Manager").GetComponent<EnemyCreator>();
        }

        // The buy button is only hidden here. A locked car keeps whatever state the scene gave it.
        if (I.CurrentCar.GetComponent<CarProperties>().isUnlocked)
        {
            buyButton.SetActive(false);
        }
		
		//Start we playing! //
		
        SetState(PLAY_STATE.Playing);
        PUpgrades.I.PT.FadePanelIn(0.7f);
    }

	
	
    void Update()
    {
        // No registered state has an update handler, so this does nothing until one is added. P
        // pauses, R resumes, and F11 wipes every saved PlayerPrefs key, including unlocks and
        // currency.
        sm.UpdateState();
		
		//Pause the game //
		
        if (Input.GetKeyDown(KeyCode.P))
        {
            SetState(PLAY_STATE.Paused);
        }
		
		//Resume the game //
		
        else if (Input.GetKeyDown(KeyCode.R))
        {
            SetState(PLAY_STATE.Playing);
        }
        else if (Input.GetKeyDown(KeyCode.F11))
        {
            PlayerPrefs.DeleteAll();
        }
    }
	
	
	//Next Car//
	
	public void StepThrough()
    {
		//Next Member in Array//
		
        if (CarIndex < allVehicles.Length - 1)
        {
            // Wraps forward: with 3 cars, index 2 goes to 0.
            CarIndex += 1;
        }
		
		//Reset to First slot//
		
        else
        {
            CarIndex = 0;
        }
		
		//If the Car is locked, show the BUY Car button and the cost property //
		
        if (!I.CurrentCar.GetComponent<CarProperties>().isUnlocked)
        {
            buyButton.SetActive(true);
            costOfVehicleText.SetActive(true);
        }
		
		//Car is unlocked, hide the BUY Car button and its cost.//
		
		else
        {
            buyButton.SetActive(false);
            costOfVehicleText.SetActive(false);
        }
		
		//If the weapon of the current car is not active, show the BUY Weapon button and its cost.//
		
        if (!I.CurrentCarProperties.weapon.activeSelf)
        {
            buyWeapon.SetActive(true);
            costOfWeaponText.SetActive(true);
        }
		
		//Weapon is already owned, have the necessary components turned off //
		
		else
        {
            buyWeapon.SetActive(false);
            costOfWeaponText.SetActive(false);
        }

        Debug.Log("Static Index is now " + CarIndex);

    }
	
	
	
    //Previous Car//
	
	public void StepBack()
    {
        // Wraps backward: index 0 goes to the last car.
        if (I.CarIndex > 0)
        {
		//Step to previous member in array//
            I.CarIndex -= 1;
        }
        else
        {
		//If carIndex = 0, we've reached start of our array, select last member //
            I.CarIndex = allVehicles.Length - 1;
        }
		
		//Everything past this point, check whether we can show badges, costs and unlocking for cars and weapons specifically if they are not already owned or unlocked.//

        if (!I.CurrentCar.GetComponent<CarProperties>().isUnlocked)
        {
            buyButton.SetActive(true);
            costOfVehicleText.SetActive(true);
        }
        else
        {
            buyButton.SetActive(false);
            costOfVehicleText.SetActive(false);
        }


        if (!I.CurrentCarProperties.weapon.activeSelf)
        {
            buyWeapon.SetActive(true);
            costOfWeaponText.SetActive(true);
        }
        else
        {
            buyWeapon.SetActive(false);
            costOfWeaponText.SetActive(false);
        }

        Debug.Log("Static Index is now " + CarIndex);

    }

#endregion Private Methods

#region State Machine

#region Resume

    /// <summary>
    /// Time scale is restored before the fade so PanelTween animates instead of snapping.
    /// </summary>
    void Resume_Enter()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        PPauseMenu.I.PT.FadePanelOut(0.7f);
        PPauseMenu.I.enabled = false;
    }

    #endregion Resume

    #region Pause

    /// <summary>
    /// Time scale is zeroed first, so FadePanelIn sees timeScale 0 and shows the pause panel at
    /// alpha 1 at once.
    /// </summary>
    void Pause_Enter()
    {
        Time.timeScale = 0;
        AudioListener.pause = true;
        PPauseMenu.I.PT.FadePanelIn(0.7f);
        PPauseMenu.I.enabled = true;
    }

    #endregion Pause


    /// <summary>
    /// The states must be registered before Start calls SetState, because SetState first reads the
    /// active state, which is default(PLAY_STATE), i.e. Paused.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        sm = new StateMachine<PLAY_STATE>();
        sm[PLAY_STATE.Playing] = new State(Resume_Enter);
        sm[PLAY_STATE.Paused] = new State(Pause_Enter);
		
		allVehicleProperties = new CarProperties[allVehicles.Length];
        for (int i = 0; i < allVehicles.Length; i++)
        {
            allVehicleProperties[i] = allVehicles[i].GetComponent<CarProperties>();
            allVehicleProperties[i].isUnlocked = true;
            // Reads the "CarUnlocked" + index key, where a missing key reads 0 (locked). Car 0 is
            // always forced to unlocked.
            allVehicleProperties[i].isUnlocked = (PlayerPrefs.GetInt("CarUnlocked" + i) != 0);
            allVehicleProperties[0].isUnlocked = true;
        }
    }

    #endregion State Machine
	
	/// <summary>
	/// Stops driving, swaps the HUD for the stats panel, and uploads the round stats.
	/// </summary>
	public void EndRound()
    {
        PHud.I.PT.FadePanelOut(0.7f);
        PPostGameStats.I.PT.FadePanelIn(0.7f);
		
		CurrentCarContainer.CanDrive(false);
		
        UploadStats();
    }

    /// <summary>
    /// Clears enemies, returns the car and resets the stats without banking the round's currency.
    /// </summary>
    public void RetryRound()
    {
        Debug.Log("Starting round again");
		
		CurrentCarContainer.CanDrive(true);
		PHud.I.PT.FadePanelIn(0.7f);
        PPostGameStats.I.PT.FadePanelOut(0.7f);

        GameObject[] backEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject item in backEnemies)
        {
            Destroy(item);
        }
		
		Gameplay.I.CurrentCarContainer.MoveBackToStart();
		PPostGameStats.I.ResetStats();
		
		Gameplay.I.CurrentCar.GetComponent<CarControl>().readUserInput = true;		
		Gameplay.I.CurrentCar.GetComponent<CarContainer>().OnEnable();
		
		Debug.Log("Distance is now set to " + Distance.distance);
    }

    public void StartNewRound()
    {
        Debug.Log("Starting New Round!");
		
		CurrentCarContainer.CanDrive(false);
		PUpgrades.I.PT.FadePanelIn(0.7f);
        PPostGameStats.I.PT.FadePanelOut(0.7f);
		
		// Currency is banked and saved before ResetStats runs further down.
		PUpgrades.availableCurrency += PPostGameStats.currencyThatRound;
		SaveAndLoad.I.SaveGame();

		GameObject[] allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in allEnemies)
        {
            Destroy(go);
        }
		
		Gameplay.I.CurrentCarContainer.MoveBackToStart();
		PPostGameStats.I.ResetStats();
		
		Gameplay.I.CurrentCar.GetComponent<CarControl>().readUserInput = false;		
		Gameplay.I.CurrentCar.GetComponent<CarContainer>().enabled = false;
		Gameplay.I.CurrentCar.GetComponent<Fuel>().enabled = false;
		Gameplay.I.CurrentCar.GetComponent<Boost>().enabled = false;
		Gameplay.I.CurrentCar.GetComponent<Distance>().enabled = false;
		// The turret is only disabled when the car has at least one weapon upgrade.
		if(Gameplay.I.CurrentCarProperties.m_currentWeaponUpgrades >= 1){
		Gameplay.I.CurrentCar.GetComponentInChildren<SentryGunBehaviour>().enabled = false;}
		Gameplay.I.CurrentCar.GetComponent<Currency>().enabled = false;
		Gameplay.I.CurrentCar.GetComponent<CarContainer>().OnEnable();
		
		Debug.Log("Distance is now set to " + Distance.distance);		
    }
	
	//Uploading to GameAnalytics//
	
	private void UploadStats()
    {
        // Each stat goes out as its own design event, with the value embedded in the event name.
        GA.API.Design.NewEvent("Enemies Killed : >> " + PPostGameStats.I.zombiesKilled);
        GA.API.Design.NewEvent("Upgrades Bought : >>" + PUpgrades.I.purchasedUpgrades);
        GA.API.Design.NewEvent("Distace Travelled : >> " + Distance.distance);
        GA.API.Design.NewEvent("Website Being Played Out : >> " + Application.absoluteURL);
        GA.API.Design.NewEvent("Players Who Reached The End Of The Game : >> " + finishCode.finishedGame);
        GA.API.Design.NewEvent(Application.absoluteURL);
    }
	
}
