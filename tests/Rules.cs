/*
 * Checks the smaller rules the playthroughs rest on: the state machine's handler order, the health
 * callbacks, the coroutine wrapper's checks and panel fades. It also covers the garage's refusals
 * and refunds, fuel burn by car and the zombie's state changes by distance. The garage numbers use
 * the same start as the playthroughs: 6000 cash, two fuel and two tyre upgrades per car, fuel at
 * 100 and Medium at 3000.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class Rules : Play
{
	[Fact]
	public void StateMachine_RunsExitThenEnter_AndRejectsUnknownAndRepeatedStates()
	{
		var sm = new StateMachine<Gameplay.PLAY_STATE>();
		string log = "";
		sm[Gameplay.PLAY_STATE.Paused] = new State(() => log += "enter ", () => log += "update ", () => log += "exit ");
		// A second handler for a state that already has one throws, and so does SetState to a
		// state with none.
		Assert.Throws<Exception>(() => sm[Gameplay.PLAY_STATE.Paused] = new State(null));
		sm.SetState(Gameplay.PLAY_STATE.Paused);
		sm.UpdateState();
		// SetState to Paused ran Paused's own exit handler before its enter, so entering a state
		// first exits the current one even when they are the same.
		Assert.Equal("exit enter update ", log);
		Assert.Throws<Exception>(() => sm.SetState(Gameplay.PLAY_STATE.Playing));
	}

	[Fact]
	public void Health_FiresNoHealthOnlyBelowZero()
	{
		var health = new GameObject("Target").AddComponent<Health>();
		int deaths = 0;
		float lastDelta = 0;
		health.OnNoHealth = () => deaths++;
		health.OnHealthChange = delta => lastDelta = delta;
		health.Cnt = 20;
		health.Cnt = 0;
		// Dropping Cnt from 20 to 0 reports a delta of 20, the amount lost. Zero itself is no
		// death. Every set below zero fires OnNoHealth again, so -1 and then -5 count two.
		Assert.Equal(20, lastDelta);
		Assert.Equal(0, deaths);
		health.Cnt = -1;
		health.Cnt = -5;
		Assert.Equal(2, deaths);
	}

	[Fact]
	public void BC_PauseNeedsARunAndResumeNeedsAPause()
	{
		Wait(0.1f);
		// Pause on a BC that never began throws, and so does Resume on one that is running but not
		// paused.
		Assert.Throws<Exception>(() => new BC().Pause());
		BC bc = null;
		BCManager.Begin(ref bc, BC.CR_DoWhileCond<WaitForEndOfFrame>(() => { }, () => true), BCManager.I);
		Assert.True(bc.IsRunning);
		Assert.Throws<Exception>(() => bc.Resume());
	}

	[Fact]
	public void PanelTween_SnapsWhileTimeStands_AndFadesExactlyToATarget()
	{
		Wait(1);
		var garage = PUpgrades.I.PT;
		// Fading from full to 0.5 puts alpha between 0.6 and 0.9 after 0.2 s, and at exactly 0.5 a
		// second later. With timeScale at 0, each fade lands at once.
		garage.FadePanelToAlpha(0.5f);
		Wait(0.2f);
		Assert.InRange(garage.Alpha, 0.6f, 0.9f);
		Wait(1);
		Assert.Equal(0.5f, garage.Alpha);
		Time.timeScale = 0;
		garage.FadePanelIn();
		Assert.Equal(1, garage.Alpha);
		garage.FadePanelOut();
		Assert.False(garage.IsVisible);
		garage.FadePanelToAlpha(0.5f);
		Assert.Equal(0.5f, garage.Alpha);
	}

	[Fact]
	public void Purchases_RefusedPastTheCapWithoutCashOnALockedCarOrWithoutAWeapon()
	{
		Wait(1);
		// Fuel starts at two upgrades and caps at ten, so only eight of the nine clicks are paid
		// at 100, leaving 5200. Ammo is refused without a weapon.
		for (int i = 0; i < 9; i++) Click("Garage", "PurchaseFuel");
		Assert.Equal(10, Props.m_currentFuelUpgrades);
		Click("Garage", "PurchaseAmmo");
		Assert.Equal(0, Props.m_currentAmmoUpgrades);
		Assert.Contains("Cash: $005200", Screen);
		// Fuel is refused on locked Medium. Buying Medium leaves 2200, which is too little for
		// Advanced at 5000 and, back on Medium, for an engine at 2500.
		Garage("ToggleRight", "PurchaseFuel");
		Assert.Equal(2, Props.m_currentFuelUpgrades);
		Garage("BuyCar", "ToggleRight", "BuyCar");
		Assert.False(Props.isUnlocked);
		Click("Garage", "ToggleLeft");
		Props.costOfEngine = 2500;
		Click("Garage", "PurchaseEngine");
		Assert.Equal(2, Props.m_currentEngineUpgrades);
		Assert.Equal(2200, PUpgrades.availableCurrency);
	}

	[Fact]
	public void Sales_RefundHalfTheCost_AndNeedSomethingToSell()
	{
		Wait(1);
		// The third sale of tyres and of fuel is refused after two refunds each, and those refunds
		// bring cash to 6174. With costOfTyres at 200, one tyre sale returns 100 after Medium's
		// 3000 is paid.
		Garage("SellTyres", "SellTyres", "SellTyres", "SellFuel", "SellFuel", "SellFuel");
		Assert.Equal(0, Props.m_currentFuelUpgrades);
		Assert.Equal(0, Props.m_currentTyreUpgrades);
		Assert.Contains("Cash: $006174", Screen);
		Assert.Contains("FuelBar: 0.00", Screen);
		Garage("ToggleRight", "BuyCar");
		Props.costOfTyres = 200;
		Click("Garage", "SellTyres");
		Assert.Equal(6174 - 3000 + 100, PUpgrades.availableCurrency);
	}

	[Fact]
	public void Fuel_BurnsByCarType()
	{
		// The unlocks are saved before Restart so the restarted garage lets both cars start.
		// Medium burns 1.3 fuel a second and Advanced 0.7.
		PlayerPrefs.SetInt("CarUnlocked1", 1);
		PlayerPrefs.SetInt("CarUnlocked2", 1);
		foreach (var burn in new[] { 1.3f, 0.7f })
		{
			Restart();
			Wait(1);
			// Each run starts on the car the last one started: Basic, then Medium.
			Click("Garage", "ToggleRight");
			Click("Garage", "StartGame");
			float start = Car.GetComponent<Fuel>().fuel;
			Wait(2);
			Assert.Equal(start - 2 * burn, Car.GetComponent<Fuel>().fuel, 1);
		}
	}

	[Fact]
	public void Zombie_IdlesBeyond100_AttacksWithin4_ChasesBeyond()
	{
		Wait(0.1f);
		Gameplay.I.enemyCreator.CreateZombiesForSpawn2();
		Wait(1.5f);
		var zombie = Gameplay.I.AllEnemies[0];
		// A distant zombie keeps waiting. Moved to 30 units, it is running within 1.1 s and
		// reaches attack range between 3.5 and 4 units. Reversing on S sends it back to running.
		Assert.Equal(EnemyContainer.States.WaitForPlayerToGetClose, zombie.sm.ActiveStateEnum);
		zombie.transform.position = new Vector3(0, 0, 30);
		Wait(1.1f);
		Assert.Equal(EnemyContainer.States.RunTowardsPlayer, zombie.sm.ActiveStateEnum);
		Wait(10);
		Assert.Equal(EnemyContainer.States.AttackPlayer, zombie.sm.ActiveStateEnum);
		Assert.True(zombie.animation.IsPlaying("attack1"));
		Assert.InRange(Vector3.Distance(zombie.transform.position, Car.transform.position), 3.5f, 4);
		Click("Garage", "StartGame");
		GameHost.Hold(KeyCode.S, 0.5f);
		Assert.Equal(EnemyContainer.States.RunTowardsPlayer, zombie.sm.ActiveStateEnum);
		Assert.True(zombie.animation.IsPlaying("zombieRun"));
	}

	[Fact]
	public void Zombie_SlowHitsHurtWithoutBonus_FastTriggerHitsKill()
	{
		StartRound();
		Gameplay.I.enemyCreator.CreateZombiesForSpawn2();
		Wait(0.1f);
		EnemyContainer walker = Gameplay.I.AllEnemies[0], crawling = Gameplay.I.AllEnemies[1];
		// The walker 4 units ahead is struck at low speed and keeps 5 to 15 of its 20 health, with
		// no bonus. The crawler 40 away is hit at speed for 40 damage, dies and earns the 10
		// bonus.
		walker.transform.position = new Vector3(0, 0, 4);
		crawling.transform.position = new Vector3(0, 0, 40);
		GameHost.Hold(KeyCode.W, 0.25f);
		Wait(0.5f);
		Assert.InRange(walker.health.Cnt, 5, 15);
		Assert.Equal(0, EnemyContainer.bonusPoints);
		GameHost.Hold(KeyCode.W, 2);
		Assert.Equal(20 - 40, crawling.health.Cnt);
		Assert.Equal(EnemyContainer.States.RagdollDeath, crawling.sm.ActiveStateEnum);
		Assert.Equal(10, EnemyContainer.bonusPoints);
	}

	[Fact]
	public void GarageStart_SetsSlidersFromTheSavedUpgrades()
	{
		Wait(1);
		Garage("PurchaseFuel", "PurchaseTyres");
		// Start sets each slider from its saved count, whatever the slider held before. Three
		// upgrades out of ten give 0.3.
		PUpgrades.I.fuelBar.sliderValue = PUpgrades.I.tyresBar.sliderValue = 0;
		PUpgrades.I.Start();
		Assert.Equal(0.3f, PUpgrades.I.fuelBar.sliderValue);
		Assert.Equal(0.3f, PUpgrades.I.tyresBar.sliderValue);
	}
}
