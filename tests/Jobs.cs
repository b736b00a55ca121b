/*
 * Plays the game end to end through the Play base class: each test drives it with waits, garage
 * and menu clicks and held keys, then checks the screen text, the saved PlayerPrefs and the live
 * objects. Waits and held keys advance game time, so the timings in the asserts are game seconds;
 * only the bundle test counts real time. Many worked numbers below rest on the starting state
 * these tests show: 6000 cash, the Basic car shown and owned, two fuel and two tyre upgrades on
 * every car, and fuel at 100 a purchase.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, played through the example's host.</summary>
public class Jobs : Play
{
	[Fact]
	public void PreloaderLoadsGameplayAndOpensThePortal()
	{
		// Clicking the preloader's link prints the portal address, because the OpenURL stub writes
		// to standard output. The same click moves the engine on to the Gameplay level.
		Restart("Preloader");
		Assert.Equal("Preloader", Engine.LoadedLevel);
		Assert.Contains("OpenURL: http://www.game-portal.example/?utm_source=ZC_PRELOADER", Output(() => Click("Preloader", "ShowLink")));
		Assert.Equal("Gameplay", Engine.LoadedLevel);
	}

	[Fact]
	public void BundleDownloadsThenLoadsItsLevel_EvenAfterAFailure()
	{
		// A 100000-byte file gives the download a known length, so progress rises over seven
		// 16384-byte reads before the bundle is done.
		var file = Path.GetTempFileName();
		File.WriteAllBytes(file, new byte[100000]);
		// The first address is the real file and the second does not exist. Both must still end on
		// Gameplay. Only the missing one may log File.OpenRead's not-found message, which begins
		// with Could not find.
		foreach (var address in new[] { new System.Uri(file).AbsoluteUri, "file:///no/such/bundle" })
		{
			Restart("Bundle", address);
			// Frames run until the level changes or ten real seconds pass. The download runs on a
			// background task, so it takes wall-clock time, not game time.
			var until = System.DateTime.Now.AddSeconds(10);
			var log = Output(() => { while (Engine.LoadedLevel == "Bundle" && System.DateTime.Now < until) Engine.Frame(); });
			Assert.Equal("Gameplay", Engine.LoadedLevel);
			Assert.Equal(address.StartsWith("file:///no"), log.Contains("Could not find"));
		}
	}

	[Fact]
	public void GarageBrowsesCarsBothWays()
	{
		// Cars cycle Basic, Medium, Advanced. ToggleRight from Basic gives Medium, two ToggleLefts
		// from there wrap to Advanced, and ToggleRight from Advanced wraps back to Basic. BuyCar
		// appears only for a locked car.
		Wait(1);
		Assert.DoesNotContain("BuyCar", Screen);
		Click("Garage", "ToggleRight");
		Assert.Equal("Medium", Car.name);
		Assert.Contains("BuyCar", Screen);
		Assert.Contains("CarPrice: $3000", Screen);
		Assert.Contains("PurchaseWeapon", Screen);
		// The camera follows the shown car's cameraTarget, and only the shown car keeps collisions
		// on. The first vehicle has detectCollisions off once Medium is shown.
		Assert.Same(Car.GetComponent<CarContainer>().cameraTarget, CamSmoothFollow.I.target);
		Assert.True(Car.GetComponent<Rigidbody>().detectCollisions);
		Assert.False(Gameplay.I.allVehicles[0].GetComponent<Rigidbody>().detectCollisions);
		Click("Garage", "ToggleLeft");
		Click("Garage", "ToggleLeft");
		Assert.Equal("Advanced", Car.name);
		Assert.Contains("CarPrice: $5000", Screen);
		Click("Garage", "ToggleRight");
		Assert.Equal("Basic", Car.name);
		Assert.DoesNotContain("BuyCar", Screen);
	}

	[Fact]
	public void BuysALockedCar()
	{
		Wait(1);
		// Medium costs 3000, so cash falls from 6000 to 3000, shown zero-padded to six digits. The
		// unlock is saved as CarUnlocked1.
		Garage("ToggleRight", "BuyCar");
		Assert.True(Props.isUnlocked);
		Assert.DoesNotContain("BuyCar", Screen);
		Assert.Contains("Cash: $003000", Screen);
		Assert.Equal(1, PlayerPrefs.GetInt("CarUnlocked1"));
	}

	[Fact]
	public void BuysAndSellsUpgrades()
	{
		Wait(1);
		// These seven purchases take 975 from 6000, fuel's 100 among them, leaving 5025. Fuel goes
		// from two upgrades to three, shown as 0.30 on a bar of ten. One ammo upgrade adds 10
		// rounds and shows as 0.10.
		Garage("PurchaseFuel", "PurchaseEngine", "PurchaseTransmission", "PurchaseTyres", "PurchaseBoost", "PurchaseWeapon", "PurchaseAmmo");
		Assert.Contains("Cash: $005025", Screen);
		Assert.Contains("FuelBar: 0.30", Screen);
		Assert.Contains("AmmoBar: 0.10", Screen);
		Assert.DoesNotContain("PurchaseWeapon", Screen);
		Assert.Equal(30f, PlayerPrefs.GetFloat("Fuel0"));
		Assert.Equal(5.25f, PlayerPrefs.GetFloat("Engine0"));
		Assert.Equal(0.025f, PlayerPrefs.GetFloat("Transmission0"));
		Assert.Equal(625f, PlayerPrefs.GetFloat("Tyres0"));
		Assert.Equal(10f, PlayerPrefs.GetFloat("Boost0"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentWeaponPUpgrades.I0"));
		Assert.Equal(10, PlayerPrefs.GetInt("Ammo0"));

		// The loop clicks eighteen times and one more click follows, making twenty engine upgrades
		// in all; only the twentieth brings the V8 label, which is gone again three seconds later.
		for (int i = 1; i < 19; i++) Click("Garage", "PurchaseEngine");
		Assert.DoesNotContain("V8Label", Screen);
		Click("Garage", "PurchaseEngine");
		Assert.Contains("V8Label: V8 ENGINE!", Screen);
		Wait(3);
		Assert.DoesNotContain("V8Label", Screen);

		// Selling fuel takes it back from three upgrades to two, as the saved
		// CurrentFuelPUpgrades.I0 shows.
		Garage("SellFuel", "SellAmmo");
		Assert.Contains("Cash: $004150", Screen);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentFuelPUpgrades.I0"));
	}

	[Fact]
	public void StartingCashIsGivenOncePerSave()
	{
		// The 5900 seen after Restart means the starting 6000 is not granted again once the save
		// holds cash.
		Wait(1);
		Assert.Contains("Cash: $006000", Screen);
		Click("Garage", "PurchaseFuel");
		Restart();
		Wait(1);
		Assert.Contains("Cash: $005900", Screen);
	}

	[Fact]
	public void StartsARoundWithAnUnlockedCarOnly()
	{
		Wait(1);
		// Medium is still locked here, so StartGame leaves input off. Back on Basic the round
		// starts, and with 20 fuel burning 2 a second the HUD shows 18 after one second.
		Garage("ToggleRight", "StartGame");
		Assert.False(Car.GetComponent<CarControl>().readUserInput);
		Garage("ToggleLeft", "StartGame");
		Wait(1);
		Assert.True(Car.GetComponent<CarControl>().readUserInput);
		Assert.True(Car.GetComponent<Fuel>().enabled && Car.GetComponent<Distance>().enabled && Car.GetComponent<CarContainer>().enabled);
		Assert.False(Shown("Garage"));
		Assert.Contains("HUD (alpha 1.00)", Screen);
		Assert.Contains("Fuel: 18", Screen);
		Assert.Contains("Boost: 0", Screen);
		Assert.Contains("Ammo: 0", Screen);
	}

	[Fact]
	public void DrivesWithTheSavedPowerGripBoostAndWeapon()
	{
		Wait(1);
		Garage("PurchaseEngine", "PurchaseTransmission", "PurchaseTyres", "PurchaseBoost", "PurchaseWeapon", "StartGame");
		var control = Car.GetComponent<CarControl>();
		// One engine and one transmission upgrade add their saved 5.25 and 0.025, giving a peak of
		// 5.275. Holding LeftShift with W raises it by 5, to 10.275, until boost is spent. The
		// peak is back 0.1 s later.
		Assert.Equal(5.275f, control.motorPerformancePeak, 3);
		Assert.Equal(625f, control.SidewaysWheelFriction.grip);
		Assert.True(Car.GetComponent<CarContainer>().inGameWeapon.activeSelf);
		Assert.Equal(1, Car.GetComponent<CarContainer>().currentWeaponUpgrades);

		GameHost.Hold(new[] { KeyCode.W, KeyCode.LeftShift }, 1);
		Assert.Equal(10.275f, control.motorPerformancePeak, 3);
		Assert.True(Car.GetComponent<Boost>().boost <= 0);
		Wait(0.1f);
		Assert.Equal(5.275f, control.motorPerformancePeak, 3);
	}

	[Fact]
	public void FuelBurnsAndEndsTheRound()
	{
		// Fuel starts at 20 and burns 2 a second, so two seconds leave 16. After 10.5 seconds in
		// all the tank is empty and the stats screen is up.
		StartRound();
		Wait(2);
		Assert.Equal(20 - 2 * 2f, Car.GetComponent<Fuel>().fuel, 1);
		Wait(8.5f);
		Assert.True(Shown("PostGameStats"));
		Assert.False(Car.GetComponent<CarControl>().readUserInput);
	}

	[Fact]
	public void DistanceFromTheStartMarker()
	{
		StartRound();
		GameHost.Hold(KeyCode.W, 2);
		Assert.True(Distance.distance > 20);
		// Distance is the straight line from the DistanceChecker object to the car, not the path
		// driven.
		Assert.Equal(Vector3.Distance(GameObject.Find("DistanceChecker").transform.position, Car.transform.position), Distance.distance, 3);
	}

	[Fact]
	public void ZombiesAreRunDownAndChase()
	{
		StartRound();
		// About 4.8 seconds of throttle hit the first walker fast enough to ragdoll it for a
		// 10-point bonus, while the next enemy switches to chasing. Six seconds later the dead
		// walker has been destroyed and compares equal to null.
		GameHost.Hold(KeyCode.W, 4.8f);
		Assert.Contains("HitText: HIT! +10", Screen);
		var walker = Gameplay.I.AllEnemies[0];
		Assert.Equal(EnemyContainer.States.RagdollDeath, walker.sm.ActiveStateEnum);
		Assert.NotNull(walker.GetComponent<FixedJoint>());
		Assert.NotNull(GameObject.Find("BloodSplatter(Clone)"));
		Assert.Equal(1, EnemyContainer.zombiesKilled);
		Assert.Equal(10, EnemyContainer.bonusPoints);
		Assert.Equal(EnemyContainer.States.RunTowardsPlayer, Gameplay.I.AllEnemies[1].sm.ActiveStateEnum);
		Wait(6);
		Assert.True(walker == null);
	}

	[Fact]
	public void CrawlerAndBlockerChaseAttackAndDie()
	{
		// The original Bullet is gone after a few seconds, and Scenery finds none after 2.5. A
		// copy is therefore taken at once and kept inactive until it is dropped onto the crawler
		// to kill it.
		var spare = (GameObject)Object.Instantiate(GameObject.Find("Bullet"), Vector3.zero, Quaternion.identity);
		spare.SetActive(false);
		var crawler = GameObject.Find("Crawler");
		Wait(16);
		Assert.True(crawler.GetComponent<Animation>().IsPlaying("attack1"));
		// An attacking crawler stops between 3.5 and 4 units from the car.
		Assert.InRange(Vector3.Distance(crawler.transform.position, Car.transform.position), 3.5f, 4);
		spare.transform.position = crawler.transform.position;
		spare.SetActive(true);
		Wait(0.1f);
		Assert.True(crawler == null);
		Assert.NotNull(GameObject.Find("CrawlerRagdoll(Clone)"));

		Click("Garage", "StartGame");
		var control = Car.GetComponent<CarControl>();
		float drag = 0;
		// Frames run one at a time with W held until the Blocker is gone, for at most 600. airDrag
		// is read on each frame, so drag keeps the 38 from the frame the Blocker died. It falls
		// back to 8 within 0.4 s.
		for (int i = 0; i < 600 && GameObject.Find("Blocker"); i++) { GameHost.Hold(KeyCode.W, 0); drag = control.airDrag; }
		Assert.Null(GameObject.Find("Blocker"));
		Assert.NotNull(GameObject.Find("BlockerRagdoll(Clone)"));
		Assert.Equal(38, drag);
		Wait(0.4f);
		Assert.Equal(8, control.airDrag);
	}

	[Fact]
	public void SpawnWavesCreateZombies()
	{
		StartRound();
		// Two enemies exist after five seconds of driving and six after 9.5, three of them
		// crawlers.
		GameHost.Hold(KeyCode.W, 5);
		Assert.Equal(2, Gameplay.I.AllEnemies.Count);
		GameHost.Hold(KeyCode.W, 4.5f);
		Assert.Equal(6, Gameplay.I.AllEnemies.Count);
		Assert.Equal(3, Gameplay.I.AllEnemies.Count(e => e.enemyType == EnemyContainer.EnemyType.Crawler));
	}

	[Fact]
	public void SentryGunShootsEnemiesInRangeWhileAmmoLasts()
	{
		Wait(1);
		// One weapon and three ammo upgrades give 30 rounds. The gun is given a TurretTop child at
		// its own position before it fires.
		Garage("PurchaseWeapon", "PurchaseAmmo", "PurchaseAmmo", "PurchaseAmmo", "StartGame");
		var gun = Car.GetComponentInChildren<SentryGunBehaviour>();
		gun.topBody = new GameObject("TurretTop").transform;
		gun.topBody.parent = gun.transform;
		gun.topBody.position = gun.transform.position;
		Assert.True(gun.enabled);
		Assert.Equal(30, gun.ammo);
		// Ammo is sampled around every held frame. Exactly three frames lower it, all 30 rounds
		// are spent, and the last two shots are at least fireRate apart in PerT time. Every enemy
		// still alive ends at 20 - 200 health.
		var shots = new System.Collections.Generic.List<float>();
		var log = Output(() =>
		{
			for (int i = 0; i < 300; i++)
			{
				int before = gun.ammo;
				GameHost.Hold(KeyCode.W, 0);
				if (gun.ammo < before) shots.Add(PerT.I.TimeSec);
			}
		});
		Assert.Contains("Target hit is: Crawler", log);
		Assert.DoesNotContain("Exception", log);
		Assert.Equal(0, gun.ammo);
		Assert.Equal(3, shots.Count);
		Assert.True(shots[2] - shots[1] >= gun.fireRate);
		Assert.Null(GameObject.Find("Crawler"));
		Assert.All(Gameplay.I.AllEnemies, e => Assert.Equal(20 - 200, e.health.Cnt));
	}

	[Fact]
	public void RoundEndSwapsTheHudForStatsAndSendsThem()
	{
		StartRound();
		// Thirteen seconds outlast 20 fuel at 2 a second, so the round ends on its own. The kills
		// event must be sent exactly once, and both counts are 0 without throttle.
		var log = Output(() => Wait(13));
		Assert.Single(log.Split('\n'), line => line.StartsWith("GA design event: Enemies Killed : >> 0"));
		Assert.Contains("GA design event: Distace Travelled : >> 0", log);
		Assert.False(Shown("HUD"));
		Assert.True(Shown("PostGameStats"));
		Assert.False(Car.GetComponent<CarControl>().readUserInput);
	}

	[Fact]
	public void PostGameStatsThenRetryOrNextDay()
	{
		StartRound();
		// Eleven seconds of throttle outlast the 10 seconds of fuel, so the stats show day 1 and a
		// bonus above zero. RetryLevel then clears the enemies and counts and puts the car back at
		// the origin.
		GameHost.Hold(KeyCode.W, 11);
		var screen = Screen;
		Assert.Contains("Day: 1", screen);
		Assert.Contains("Kills: " + EnemyContainer.zombiesKilled, screen);
		Assert.Contains("Bonus: " + EnemyContainer.bonusPoints, screen);
		Assert.Contains("Distance: " + Distance.distance.ToString("000m"), screen);
		Assert.True(EnemyContainer.bonusPoints > 0);

		Click("PostGameStats", "RetryLevel");
		Wait(1);
		Assert.True(Shown("HUD"));
		Assert.False(Shown("PostGameStats"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Equal(Vector3.zero, Car.transform.position);
		Assert.Equal(0, EnemyContainer.zombiesKilled);
		Assert.Equal(0, EnemyContainer.bonusPoints);
		Assert.True(Car.GetComponent<CarControl>().readUserInput);

		GameHost.Hold(KeyCode.W, 11);
		// After a second round, LoadGarage adds that round's currency to the 6000 and saves day 2.
		// Fuel stays disabled until StartGame.
		float earned = PPostGameStats.currencyThatRound;
		Assert.True(earned > 0);
		Click("PostGameStats", "LoadGarage");
		Wait(1);
		Assert.True(Shown("Garage"));
		Assert.Equal(6000 + earned, PUpgrades.availableCurrency);
		Assert.Equal(2, PlayerPrefs.GetInt("DaysPassed"));
		Assert.Equal(Vector3.zero, Car.transform.position);
		Assert.False(Car.GetComponent<Fuel>().enabled);
		Click("Garage", "StartGame");
		GameHost.Hold(KeyCode.W, 2);
		Assert.True(Car.transform.position.z > 20);
	}

	[Fact]
	public void CheckpointsRecordAndReset()
	{
		StartRound();
		// Two and a half seconds at full throttle pass the CheckPoint50 trigger.
		// ResetToCurrentCheckpoint turns a car rolled to z 200 to z 20 where it stands. R moves
		// the car onto the checkpoint with z 0.
		GameHost.Hold(KeyCode.W, 2.5f);
		var checkpoint = GameObject.Find("CheckPoint50");
		Assert.Same(checkpoint.GetComponent<Collider>(), Car.GetComponent<CheckPointScript>().currentCheckPoint);
		Car.transform.rotation = Quaternion.Euler(0, 0, 200);
		Click("Basic", "ResetToCurrentCheckpoint");
		Assert.Equal(20, Car.transform.eulerAngles.z, 1);
		Wait(0.3f);
		Assert.NotEqual(checkpoint.transform.position, Car.transform.position);
		GameHost.Press(KeyCode.R);
		Assert.Equal(checkpoint.transform.position, Car.transform.position);
		Assert.Equal(0, Car.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void RearTriggerKillsTheEnemyThatTouchesIt()
	{
		// CreateZombiesForSpawn2 makes the enemies used here. The second, moved 3.5 units behind
		// the car, dies on the rear trigger while the first keeps waiting. A crawler set 6 units
		// behind is then reached by reversing on S for a second.
		Wait(0.1f);
		Gameplay.I.enemyCreator.CreateZombiesForSpawn2();
		Wait(0.1f);
		var behind = Gameplay.I.AllEnemies[1];
		behind.transform.position = Car.transform.position + new Vector3(0, 0, -3.5f);
		Wait(0.1f);
		Assert.Equal(EnemyContainer.States.RagdollDeath, behind.sm.ActiveStateEnum);
		Assert.Equal(EnemyContainer.States.WaitForPlayerToGetClose, Gameplay.I.AllEnemies[0].sm.ActiveStateEnum);
		var crawler = GameObject.Find("Crawler");
		Assert.NotNull(crawler);

		Click("Garage", "StartGame");
		crawler.transform.position = Car.transform.position + new Vector3(0, 0, -6);
		var log = Output(() => GameHost.Hold(KeyCode.S, 1));
		Assert.Contains("Trigger hit", log);
		Assert.DoesNotContain("Exception", log);
		Assert.True(crawler == null);
		Assert.NotNull(GameObject.Find("CrawlerRagdoll(Clone)"));
	}

	[Fact]
	public void FinishLineShowsTheComic()
	{
		Wait(1);
		// Two extra fuel upgrades let twelve seconds of throttle reach the finish. The finish
		// shows the comic instead of the stats, and the stats follow nine seconds later.
		Garage("PurchaseFuel", "PurchaseFuel", "StartGame");
		GameHost.Hold(KeyCode.W, 12);
		Assert.True(finishCode.finishedGame);
		Assert.Contains("LastStrip: ", Screen);
		Assert.True(Shown("Comic"));
		Assert.False(Shown("PostGameStats"));
		Assert.False(Car.GetComponent<CarControl>().readUserInput);
		Wait(9);
		Assert.True(Shown("PostGameStats"));
	}

	[Fact]
	public void PauseMenuAndResume()
	{
		StartRound();
		// P stops time and audio. Options replaces the pause menu, and GoBack brings it back.
		// After ResumeGame, pressing P and then R still ends with time running and audio unpaused.
		GameHost.Press(KeyCode.P);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Contains("PauseMenu (alpha 1.00)", Screen);
		Click("PauseMenu", "ShowOptions");
		Assert.Contains("Options (alpha 1.00)", Screen);
		Assert.False(Shown("PauseMenu"));
		Click("Options", "GoBack");
		Assert.True(Shown("PauseMenu"));
		Assert.False(Shown("Options"));
		Assert.Contains("OpenURL: http://www.games-portal.example/", Output(() => Click("PauseMenu", "ShowLink")));
		Click("PauseMenu", "ResumeGame");
		Assert.Equal(1, Time.timeScale);
		Wait(1);
		Assert.False(Shown("PauseMenu"));
		GameHost.Press(KeyCode.P);
		GameHost.Press(KeyCode.R);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void SaveAndLoadAcrossARestart()
	{
		Wait(1);
		// Fuel goes on Basic and tyres on the bought Medium. After the round and a Restart, the
		// save restores Medium as the shown car and each car's own counts: three or the default
		// two. F11 clears the saved cash and unlocks.
		Garage("PurchaseFuel", "ToggleRight", "BuyCar", "PurchaseTyres", "StartGame");
		Wait(16);
		Click("PostGameStats", "LoadGarage");
		Restart();
		Wait(1);
		Assert.Equal("Medium", Car.name);
		Assert.Contains("Cash: $002825", Screen);
		Assert.True(Gameplay.I.allVehicleProperties[1].isUnlocked);
		Assert.False(Gameplay.I.allVehicleProperties[2].isUnlocked);
		Assert.Equal(3, Gameplay.I.allVehicleProperties[0].m_currentFuelUpgrades);
		Assert.Equal(2, Gameplay.I.allVehicleProperties[0].m_currentTyreUpgrades);
		Assert.Equal(3, Gameplay.I.allVehicleProperties[1].m_currentTyreUpgrades);
		Assert.Equal(2, Gameplay.I.allVehicleProperties[1].m_currentFuelUpgrades);
		Assert.Equal(2, PlayerPrefs.GetInt("DaysPassed"));
		GameHost.Press(KeyCode.F11);
		Assert.Equal(0, PlayerPrefs.GetFloat("Currency"));
		Assert.Equal(0, PlayerPrefs.GetInt("CarUnlocked1"));
	}

	[Fact]
	public void CameraFollowsTheChosenCarAndTurnsWithTheMouse()
	{
		// The camera, following Medium, sits 5 units along x. One unit of mouse X turns it 15
		// degrees in yaw, and 0.5 of mouse Y pitches it by -7.5 degrees. Because Euler angles wrap
		// into 0 to 360, that pitch reads as 352.5.
		var camera = GameObject.Find("Main Camera").transform;
		Wait(1);
		Click("Garage", "ToggleRight");
		Wait(2);
		Assert.Equal(5, camera.position.x, 1);
		GameHost.Mouse(1, 0.5f);
		Wait(0);
		Assert.Equal(15, camera.localEulerAngles.y, 1);
		Assert.Equal(360 - 7.5f, camera.localEulerAngles.x, 1);
	}

	[Fact]
	public void Scenery()
	{
		// After 2.5 seconds the rock is tinted, the tree is scaled between 0.5 and 2.5, and the
		// sign is turned with no angular drag. The billboard texture scrolls 0.5 per second of
		// game time.
		Wait(2.5f);
		Assert.NotEqual(1f, Find<Renderer>("ColouredRock").material.color.r);
		Assert.InRange(GameObject.Find("Tree").transform.localScale.x, 0.5f, 2.5f);
		Assert.NotEqual(0f, GameObject.Find("Sign").transform.eulerAngles.y);
		Assert.Equal(0, Find<Rigidbody>("Sign").angularDrag);
		Assert.Equal(Time.time * 0.5f, Find<Renderer>("Billboard").material.mainTextureOffset.x, 4);
		Assert.Null(GameObject.Find("Bullet"));
		var tile = Find<WaterTile>("WaterTile");
		Assert.Same(Find<PlanarReflection>("Water"), tile.reflection);
		Assert.Same(Find<WaterBase>("Water"), tile.waterBase);
	}

	[Fact]
	public void PanelFadesAndBCoroutines()
	{
		// The garage panel is near half alpha at 0.35 s and fully in by 0.75 s.
		Wait(0.35f);
		Assert.InRange(Find<UIPanel>("Garage").alpha, 0.4f, 0.6f);
		Wait(0.4f);
		Assert.Equal(1, Find<UIPanel>("Garage").alpha);

		// A coroutine counts to 30 one frame at a time. Pausing and resuming it neither loses nor
		// adds steps, and its completion callback runs once. A new one begun through the same
		// reference and stopped twice runs the failure callback once only.
		int steps = 0, completed = 0, failed = 0;
		BCAdvanced bca = null;
		BCManager.Begin(ref bca, BC.CR_DoWhileCond<WaitForEndOfFrame>(() => steps++, () => steps < 30), BCManager.I, () => completed++, () => failed++);
		Wait(0.1f);
		bca.Pause();
		int paused = steps;
		Wait(0.5f);
		Assert.Equal(paused, steps);
		bca.Resume();
		Wait(0.5f);
		Assert.Equal(30, steps);
		Assert.Equal(1, completed);
		BCManager.Begin(ref bca, BC.CR_DoWhileCond<WaitForEndOfFrame>(() => steps++, () => true), BCManager.I, () => completed++, () => failed++);
		Assert.Equal(0, failed);
		bca.Stop();
		bca.Stop();
		Assert.Equal(1, failed);
		Assert.Equal(1, completed);
	}

	[Fact]
	public void CurrencyBanksDistanceTimesKills()
	{
		StartRound();
		var currency = Car.GetComponent<Currency>();
		Assert.Equal(6000, currency.availableCurrency);
		// SetMoney adds distance times kills: 150.7 × 3 = 452.1. Only whole units count, so 6000
		// becomes 6452.
		currency.SetMoney(150.7f, 3);
		Assert.Equal(6452, currency.availableCurrency);
	}
}
