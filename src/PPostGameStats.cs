/*
 * Fills the post-round labels and sliders from the static counters Distance.distance,
 * EnemyContainer.zombiesKilled and EnemyContainer.bonusPoints. It turns them into the round's cash
 * in currencyThatRound, which PUpgrades.Start adds to the player's money. Update reruns this every
 * frame while PT.Alpha is exactly 1. ResetStats zeroes the counters and turns the car's components
 * back on for the next round.
 */
using UnityEngine;

public class PPostGameStats : GuiALRORIO<PPostGameStats>
{
	
	public Distance distance;
	public EnemyContainer walkerContainer;
	
	/// <summary>
	/// PostGameStats overwrites this from the DaysPassed pref every time it runs; until then it
	/// holds 1.
	/// </summary>
	public static int daysPassed = 1;
	
	public UILabel daysPassedLbl;
	public UILabel distanceTravelledLbl;
	public UILabel zombiesKilledLbl;
	public UILabel bonusPointsLbl;
	public UILabel totalCashLbl;
	
	public UISlider enemiesKilledBar;
	public UISlider distanceTravelledBar;
	
	public float distanceTravelled;
	public float zombiesKilled;
	public int bonusPoints;
	/// <summary>
	/// Static so PUpgrades.Start can read it after this panel closes; ResetStats puts it back to 0.
	/// </summary>
	public static float currencyThatRound;
	
	public void PostGameStats()
	{
		// This branch runs only for cars with at least one weapon upgrade, and switches their
		// sentry gun off.
		if(Gameplay.I.CurrentCarProperties.m_currentWeaponUpgrades >= 1)
		{
			// Disable sentrygun ability since the round is over
			Gameplay.I.CurrentCar.GetComponentInChildren<SentryGunBehaviour>().enabled = false;
			
			daysPassed = PlayerPrefs.GetInt("DaysPassed");
			daysPassedLbl.text = daysPassed.ToString();
			
			// Update the players distance travelled, zombies killed and currency
			distanceTravelled  = Distance.distance;
			zombiesKilled = EnemyContainer.zombiesKilled;
			bonusPoints = EnemyContainer.bonusPoints; 
			bonusPointsLbl.text = bonusPoints.ToString();
			
			// Display these fields on the Post Game Screen
			distanceTravelledLbl.text = Distance.distance.ToString("000m");
			zombiesKilledLbl.text = zombiesKilled.ToString();
			currencyThatRound = zombiesKilled + (distanceTravelled/100);
			totalCashLbl.text = currencyThatRound.ToString("$000000");
			
		}
		else
		{
			daysPassed  = PlayerPrefs.GetInt("DaysPassed");
		}
		
		
		daysPassedLbl.text = daysPassed.ToString();
		
		distanceTravelled  = Distance.distance;
		zombiesKilled = EnemyContainer.zombiesKilled;
		bonusPoints = EnemyContainer.bonusPoints; 
		bonusPointsLbl.text = bonusPoints.ToString();
			
		// Display these fields on the Post Game Screen
		distanceTravelledLbl.text = Distance.distance.ToString("000m");
		zombiesKilledLbl.text = zombiesKilled.ToString();
		// This runs after either branch, so it sets the cash that is shown and kept. Example: 20
		// kills, 300 m and 80 bonus give (20 + 300 + 80) / 4 = 100.
		currencyThatRound = (zombiesKilled + distanceTravelled + bonusPoints)/4;
		totalCashLbl.text = currencyThatRound.ToString("$000000");
		
	}
	
	void Update ()
	{
		if(PPostGameStats.I.PT.Alpha == 1)
		{

			PostGameStats();
			// The slider values are raw ratios: 1274 m gives 1274 / 2548 = 0.5, and 75 kills give
			// 75 / 150 = 0.5.
			distanceTravelledBar.sliderValue = Distance.distance/2548;
			enemiesKilledBar.sliderValue = zombiesKilled/150;
		}
			
	}
	
	private void LoadGarage ()
	{
		// daysPassed is raised in memory before SaveGame and StartNewRound run.
		daysPassed += 1;
		SaveAndLoad.I.SaveGame();
		Gameplay.I.StartNewRound();
	}
	
	private void RetryLevel ()
	{
		Gameplay.I.RetryRound();	
	}
	
	public void ResetStats()
	{
		Gameplay.I.CurrentCar.GetComponent<Fuel>().OnEnable();
		Gameplay.I.CurrentCar.GetComponent<Boost>().OnEnable();
		
		// PostGameStats turns the sentry gun off at round end, so for cars with a weapon this
		// enables it again and calls its OnEnable.
		if(Gameplay.I.CurrentCarProperties.m_currentWeaponUpgrades >= 1
			&& Gameplay.I.CurrentCar.GetComponentInChildren<SentryGunBehaviour>().enabled == false)
		{
			Gameplay.I.CurrentCar.GetComponentInChildren<SentryGunBehaviour>().enabled = true;
			Gameplay.I.CurrentCar.GetComponentInChildren<SentryGunBehaviour>().OnEnable();
		}
		
		Gameplay.I.CurrentCar.GetComponent<CheckPointScript>().currentCheckPoint = null;
		Gameplay.I.CurrentCar.GetComponent<Distance>().checkPointCache = null;
		Distance.distance = 0;
		EnemyContainer.zombiesKilled = 0;
		EnemyContainer.bonusPoints = 0;
		currencyThatRound = 0;
		distanceTravelled = 0;
		zombiesKilled = 0;
		
		
		// Calls Reset on every component that implements IResetable. FindObjectsOfType leaves out
		// inactive objects, so those are not reset.
		foreach(MonoBehaviour mb in FindObjectsOfType(typeof(MonoBehaviour)))
        {
            var resetable = mb as IResetable;
            if (resetable != null)
            {
                resetable.Reset();
            }
        }
		
	}
	
}
