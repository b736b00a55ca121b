/*
 * Builds every level of the game in code and registers them with the engine: Preloader at build
 * index 0, Gameplay at 1 and Bundle at 2. Each build method creates plain objects through Obj,
 * attaches components and fills their fields by hand. It links objects through the references it
 * keeps; for example, the Basic car is shared by the garage, the stats panel and the checkpoints.
 * Small helpers make triggers, panels, labels, sliders and buttons. Off disables a behaviour so it
 * wakes without starting, and Prefab takes a template out of the scene. While the engine builds a
 * level, adding components wakes nothing, so every field set here is in place before any Awake
 * runs.
 */
using UnityEngine;

/// <summary>
/// The levels in build order, each built as the editor's scene would have held it, with the values an
/// inspector would have set. The engine wakes the objects in creation order once a level is built.
/// </summary>
public static class Levels
{
	/// <summary>
	/// This must run before any LoadLevel, because the engine resolves level names and indices only
	/// against what is registered. The order of the calls is the build index, so LoadLevel(1)
	/// builds Gameplay.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterLevel("Preloader", BuildPreloader);
		Engine.RegisterLevel("Gameplay", BuildGameplay);
		Engine.RegisterLevel("Bundle", BuildBundle);
	}

	static void BuildPreloader()
	{
		var panel = Obj("Preloader", 0, 0, 0);
		panel.AddComponent<UIPanel>();
		var loader = panel.AddComponent<Loader>();
		loader.label = Label(panel.transform, "Percent", "0%");
		loader.progressBar = Slider(panel.transform, "Bar");
		Button(panel.transform, "ShowLink");
	}

	static void BuildBundle()
	{
		var panel = Obj("Bundle", 0, 0, 0);
		panel.AddComponent<UIPanel>();
		var loader = panel.AddComponent<LoadAssetBundle>();
		// Must match a name given to RegisterLevel; here it is Gameplay, at index 1.
		loader.nameOfLevelToLoad = "Gameplay";
		loader.urlToLoadFrom = GameHost.BundleAddress;
		loader.versionNumber = 1;
		loader.hasNGUI = true;
		loader.progressText = Label(panel.transform, "Progress", "0");
		loader.progressBar = Slider(panel.transform, "Bar");
	}

	static void BuildGameplay()
	{
		// Gameplay comes first, so Gameplay.I exists when the cars wake and its Start runs first
		var manager = Obj("_Manager", 0, 0, 0);
		var gameplay = manager.AddComponent<Gameplay>();
		manager.AddComponent<BCManager>();
		manager.AddComponent<SaveAndLoad>();
		// Kept so that the three spawn-wave triggers, the zombie templates and the spawn points
		// below all go to the same EnemyCreator.
		var creator = manager.AddComponent<EnemyCreator>();
		manager.AddComponent<PerT>();
		manager.AddComponent<MenuManager>();

		// Starts at (0, 3, -8), the same point as the CameraTarget child of the Basic car, which
		// sits at x = 0.
		var camera = Obj("Main Camera", 0, 3, -8);
		camera.AddComponent<Camera>();
		camera.AddComponent<CamSmoothFollow>();
		camera.AddComponent<MouseLook>();

		// The cars stand at x = 0, 5 and 10. With body spheres of radius 1.5, neighbours are 5
		// apart, which is at least 1.5 + 1.5, so the engine's distance test gives no contact
		// between them. Only Basic is kept in a variable, because later panels read its
		// components. Prices are 0, 3000 and 5000.
		var basic = Car("Basic", 0, CarContainer.CarTypes.Basic, 0);
		gameplay.allVehicles = new[] { basic, Car("Medium", 5, CarContainer.CarTypes.Medium, 3000), Car("Advanced", 10, CarContainer.CarTypes.Advanced, 5000) };

		// Garage: the buttons and price texts that Gameplay and PUpgrades switch are its children
		var garage = Panel<PUpgrades>("Garage");
		var g = garage.transform;
		garage.startingCurrency = 6000;
		// The garage is handed the gun of the Basic car only, found under its Weapon child.
		garage.sentryGunScript = basic.GetComponentInChildren<SentryGunBehaviour>();
		garage.currencyText = Label(g, "Cash", "");
		garage.costOfVehicleText = Label(g, "CarPrice", "");
		// Built inactive. The wake pass after the build skips inactive objects, so anything on
		// this label wakes only when something later activates it.
		garage.costOfVehicleText.gameObject.SetActive(false);
		// Gameplay and the garage share this one label: Gameplay holds its GameObject, and the
		// garage holds the UILabel.
		gameplay.costOfVehicleText = garage.costOfVehicleText.gameObject;
		gameplay.costOfWeaponText = Label(g, "WeaponPrice", "$500").gameObject;
		// The V8 label and the V8Engine child below are both created and then deactivated, so they
		// start hidden and unwoken, like the price label above.
		garage.v8EngineLabel = Label(g, "V8Label", "V8 ENGINE!").gameObject;
		garage.v8EngineLabel.SetActive(false);
		garage.v8Engine = Obj("V8Engine", 0, 0, 0, g);
		garage.v8Engine.SetActive(false);
		garage.fuelBar = Slider(g, "FuelBar");
		garage.engineBar = Slider(g, "EngineBar");
		garage.transmissionBar = Slider(g, "TransmissionBar");
		garage.tyresBar = Slider(g, "TyresBar");
		garage.boostBar = Slider(g, "BoostBar");
		garage.ammoBar = Slider(g, "AmmoBar");
		// Builds one button per garage action, each object named after its method string. None of
		// these is kept in a field, unlike BuyCar and PurchaseWeapon below, which Gameplay holds.
		foreach (var method in new[] { "ToggleLeft", "ToggleRight", "PurchaseFuel", "SellFuel", "PurchaseEngine", "SellEngine",
			"PurchaseTransmission", "SellTransmission", "PurchaseTyres", "SellTyres", "PurchaseBoost", "SellBoost", "PurchaseAmmo", "SellAmmo" })
			Button(g, method);
		gameplay.buyButton = Button(g, "BuyCar");
		gameplay.buyWeapon = Button(g, "PurchaseWeapon");
		// StartGame gets a UISprite besides its Button, and the garage keeps that sprite, not the
		// button object.
		garage.startButton = Button(g, "StartGame").AddComponent<UISprite>();

		var hud = Panel<PHud>("HUD");
		hud.fuelLbl = Label(hud.transform, "Fuel", "");
		hud.boostLbl = Label(hud.transform, "Boost", "");
		hud.ammoLbl = Label(hud.transform, "Ammo", "");

		var stats = Panel<PPostGameStats>("PostGameStats");
		var s = stats.transform;
		// Reads the Distance of the Basic car only. Off created that Distance disabled, so after
		// the build it has had Awake but not Start.
		stats.distance = basic.GetComponent<Distance>();
		stats.daysPassedLbl = Label(s, "Day", "");
		stats.distanceTravelledLbl = Label(s, "Distance", "");
		stats.zombiesKilledLbl = Label(s, "Kills", "");
		stats.bonusPointsLbl = Label(s, "Bonus", "");
		stats.totalCashLbl = Label(s, "Cash", "");
		stats.distanceTravelledBar = Slider(s, "DistanceBar");
		stats.enemiesKilledBar = Slider(s, "KillsBar");
		Button(s, "LoadGarage");
		Button(s, "RetryLevel");

		var pause = Panel<PPauseMenu>("PauseMenu");
		Button(pause.transform, "ResumeGame");
		Button(pause.transform, "ShowOptions");
		Button(pause.transform, "ShowLink");
		// The Options panel is built only for its GoBack button; its POptions component is not
		// kept.
		Button(Panel<POptions>("Options").transform, "GoBack");
		Label(Panel<PHitscreenNotifications>("HitNotification").transform, "HitText", "HIT! +10");
		var comic = Panel<PComic>("Comic");
		comic.lastStrip = Label(comic.transform, "LastStrip", "...and the road ran out. THE END").gameObject;
		comic.lastStrip.SetActive(false);

		// The road runs along +z from the garage: checkpoints, spawn waves and the finish across it
		Obj("DistanceChecker", 0, 0, 0, null, "DistanceChecker");
		var holder = Obj("CheckPointHolder", 0, 0, 0);
		// Every checkpoint is given the CheckPointScript of the Basic car; the scripts of the
		// other two cars are given to none.
		var player = basic.GetComponent<CheckPointScript>();
		// Checkpoints sit at z = 50, 130 and 210, each with radius 12. They fall before and
		// between the spawn triggers at 80, 160 and 240, and all ahead of the finish at 320.
		foreach (var z in new[] { 50, 130, 210 })
		{
			var checkpoint = Trigger("CheckPoint" + z, 0, z, 12, holder.transform);
			var add = checkpoint.AddComponent<CheckPointScriptAdd>();
			// Disabled, so the script wakes but does not start or update until something enables
			// it. This engine still delivers OnTriggerEnter to it, because it sends contact
			// messages to every behaviour on the object.
			add.enabled = false;
			add.myCurrentPlayer = player;
		}
		Trigger("SpawnWave1", 0, 80, 12).AddComponent<SpawnWave1>().enemyCreator = creator;
		Trigger("SpawnWave2", 0, 160, 12).AddComponent<SpawnWave2>().enemyCreator = creator;
		Trigger("SpawnWave3", 0, 240, 12).AddComponent<SpawnWave3>().enemyCreator = creator;
		Trigger("Finish", 0, 320, 12).AddComponent<finishCode>();

		// A single template, shared by both zombie templates below.
		var blood = Prefab(Obj("BloodSplatter", 0, 0, 0));
		// The Walker's sphere is solid and the Crawler's is a trigger. In the engine's contact
		// test, a car touching a Walker clone gets OnCollisionEnter, and a car touching a Crawler
		// clone gets OnTriggerEnter. Both touch once the centres are under 1.5 + 0.6 = 2.1 units
		// apart.
		creator.zombiePrefabs = new[] { Zombie("Walker", EnemyContainer.EnemyType.Walker, false, blood), Zombie("CrawlingZombie", EnemyContainer.EnemyType.Crawler, true, blood) };
		// Each pair of spawn points lies 30 and 36 units along z past a wave trigger (80 gives 110
		// and 116), with the points 4 units off the centre line.
		creator.spawn2Points = new[] { Obj("Spawn2A", 0, 0, 110).transform, Obj("Spawn2B", 4, 0, 116).transform };
		creator.spawn4Points = new[] { Obj("Spawn4A", 0, 0, 190).transform, Obj("Spawn4B", -4, 0, 196).transform };
		creator.spawn3Points = new[] { Obj("Spawn3A", 0, 0, 270).transform, Obj("Spawn3B", 4, 0, 276).transform };

		// Crawler and Blocker are live scene enemies, not templates. Their bodies are kinematic,
		// so the engine's physics step skips them and only their NavMeshAgent moves them, at
		// speeds 2 and 1.5.
		var crawler = Enemy("Crawler", -25, 5, 2);
		var crawlerScript = crawler.AddComponent<CrawlerContainer>();
		crawlerScript.health = crawler.GetComponent<Health>();
		crawlerScript.Navmesh = crawler.GetComponent<NavMeshAgent>();
		crawlerScript.zombieAnimations = crawler.animation();
		// Like the zombies, each ragdoll is a template kept out of the scene.
		crawlerScript.enemyRagDoll = Prefab(Obj("CrawlerRagdoll", 0, 0, 0));
		var blocker = Enemy("Blocker", 0, 170, 1.5f);
		var blockerScript = blocker.AddComponent<BlockerContainer>();
		blockerScript.health = blocker.GetComponent<Health>();
		blockerScript.Navmesh = blocker.GetComponent<NavMeshAgent>();
		blockerScript.zombieAnimations = blocker.animation();
		blockerScript.enemyRagDoll = Prefab(Obj("BlockerRagdoll", 0, 0, 0));

		// Scenery
		Obj("ColouredRock", -15, 0, 20).AddComponent<Renderer>().gameObject.AddComponent<RandomColor>();
		Obj("Tree", 15, 0, 30).AddComponent<RandomSize>();
		Obj("Sign", 20, 0, 40).AddComponent<Rigidbody>().gameObject.AddComponent<RotatingSign>();
		Obj("Billboard", -20, 0, 60).AddComponent<Renderer>().gameObject.AddComponent<ScrollUV>();
		var water = Obj("Water", 40, 0, 100);
		water.AddComponent<PlanarReflection>();
		water.AddComponent<WaterBase>();
		Obj("WaterTile", 40, 0, 100, water.transform).AddComponent<Renderer>().gameObject.AddComponent<WaterTile>();
		// The bullet is a live scene object, not a template, at x = 30. That is 20 units from the
		// nearest car at x = 10, far beyond the 1.5 + 0.2 contact distance.
		var bullet = Obj("Bullet", 30, 0, 0, null, "Bullet");
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<SphereCollider>().radius = 0.2f;
		bullet.AddComponent<BulletBehaviour>();
	}

	/// <summary>
	/// Builds one live car tagged Player on the start line at x. It carries its control, a set of
	/// behaviours left disabled, upgrade costs and limits, a Weapon child, a camera target and a
	/// rear trigger. The price becomes m_costOfVehicle.
	/// </summary>
	static GameObject Car(string name, float x, CarContainer.CarTypes type, int price)
	{
		var car = Obj(name, x, 0, 0, null, "Player");
		car.AddComponent<Rigidbody>();
		car.AddComponent<SphereCollider>().radius = 1.5f;
		var control = car.AddComponent<CarControl>();
		control.airDrag = 8;
		// CarVisuals, CarContainer, the Fuel, Boost, Currency and Distance parts and the gun are
		// all created disabled. After the build they get Awake, but no OnEnable and no Start until
		// something enables them.
		Off(car.AddComponent<CarVisuals>());
		var container = Off(car.AddComponent<CarContainer>());
		container.carType = type;
		container.carControl = control;
		container.fuel = Off(car.AddComponent<Fuel>());
		container.boost = Off(car.AddComponent<Boost>());
		container.currency = Off(car.AddComponent<Currency>());
		container.distance = Off(car.AddComponent<Distance>());

		// Every car gets the same upgrade costs and limits; only m_costOfVehicle differs.
		var properties = car.AddComponent<CarProperties>();
		properties.m_costOfVehicle = price;
		properties.costOfFuel = 100;
		properties.m_maxFuelUpgrades = 10;
		properties.costOfEngine = 50;
		properties.m_maxEngineUpgrades = 22;
		properties.costOfTransmission = 100;
		properties.m_maxTransmissionUpgrades = 10;
		properties.costOfTyres = 75;
		properties.m_maxTyreUpgrades = 10;
		properties.costOfBoost = 100;
		properties.m_maxBoostUpgrades = 5;
		properties.m_costOfWeapon = 500;
		properties.m_maxWeaponUpgrades = 1;
		properties.m_costOfAmmo = 50;
		properties.m_maxAmmoUpgrades = 10;
		car.AddComponent<CheckPointScript>();
		car.AddComponent<MassEnabler>();
		car.AddComponent<resetCarPosition>();

		var weapon = Obj("Weapon", x, 1, 0, car.transform);
		var gun = Off(weapon.AddComponent<SentryGunBehaviour>());
		gun.fireRate = 0.5f;
		gun.gunshot = new AudioClip { name = "gunshot" };
		weapon.AddComponent<AudioSource>();
		// The same Weapon object is reachable from both CarProperties and CarContainer, and the
		// container also holds its gun as ammocheck.
		properties.weapon = container.inGameWeapon = weapon;
		container.ammocheck = gun;
		container.cameraTarget = Obj("CameraTarget", x, 3, -8, car.transform).transform;

		var rear = Trigger("RearTrigger", x, -2.5f, 0.5f, car.transform);
		rear.AddComponent<rearTriggerScript>();
		return car;
	}

	/// <summary>
	/// Builds an enemy template at the origin. The trigger argument chooses whether its body sphere
	/// is a trigger or solid.
	/// </summary>
	static GameObject Zombie(string name, EnemyContainer.EnemyType type, bool trigger, GameObject blood)
	{
		var zombie = Obj(name, 0, 0, 0, null, "Enemy");
		zombie.AddComponent<Health>();
		zombie.AddComponent<NavMeshAgent>().speed = 4;
		zombie.AddComponent<Animation>();
		var body = zombie.AddComponent<Rigidbody>();
		var collider = zombie.AddComponent<SphereCollider>();
		collider.radius = 0.6f;
		collider.isTrigger = trigger;
		var script = zombie.AddComponent<EnemyContainer>();
		script.enemyType = type;
		script.bloodSplatter = blood;
		script.mainRigidbody = body;
		var hips = Obj("Hips", 0, 1, 0, zombie.transform);
		// The hips body has detectCollisions off, so the engine leaves its 0.3 sphere out of
		// contact tests.
		hips.AddComponent<Rigidbody>().detectCollisions = false;
		hips.AddComponent<SphereCollider>().radius = 0.3f;
		// Done last, after Hips exists, because KeepOutOfScene removes the object and only the
		// children it has at that moment.
		return Prefab(zombie);
	}

	static GameObject Enemy(string name, float x, float z, float speed)
	{
		var enemy = Obj(name, x, 0, z, null, "Enemy");
		enemy.AddComponent<Health>();
		enemy.AddComponent<NavMeshAgent>().speed = speed;
		enemy.AddComponent<Animation>();
		enemy.AddComponent<CharacterController>().isTrigger = true;
		enemy.AddComponent<Rigidbody>().isKinematic = true;
		return enemy;
	}

	/// <summary>
	/// Used for the two scene enemies; it gives null where no Animation was added.
	/// </summary>
	static Animation animation(this GameObject go) { return go.GetComponent<Animation>(); }

	/// <summary>
	/// Every object in a level is made here, so all start active; the tag is Untagged unless one is
	/// given.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Trigger(string name, float x, float z, float radius, Transform parent = null)
	{
		var go = Obj(name, x, 0, z, parent);
		var trigger = go.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		trigger.radius = radius;
		return go;
	}

	/// <summary>
	/// KeepOutOfScene takes the object and its current children off the engine's object list. The
	/// wake pass after the build, Update and the physics step then never see them.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		Engine.KeepOutOfScene(go);
		return go;
	}

	/// <summary>
	/// Generic, so the caller keeps the concrete type for its field assignments. During a build,
	/// disabling a behaviour wakes nothing.
	/// </summary>
	static T Off<T>(T behaviour) where T : Behaviour
	{
		behaviour.enabled = false;
		return behaviour;
	}

	/// <summary>
	/// Makes a root UI object carrying UIPanel and T. Callers reach the panel's children through
	/// the transform of the returned component.
	/// </summary>
	static T Panel<T>(string name) where T : Component
	{
		var panel = Obj(name, 0, 0, 0);
		panel.AddComponent<UIPanel>();
		return panel.AddComponent<T>();
	}

	static UILabel Label(Transform panel, string name, string text)
	{
		var label = Obj(name, 0, 0, 0, panel).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISlider Slider(Transform panel, string name) { return Obj(name, 0, 0, 0, panel).AddComponent<UISlider>(); }

	/// <summary>
	/// Names the object after the method string and gives it a Button component.
	/// </summary>
	static GameObject Button(Transform panel, string method)
	{
		var button = Obj(method, 0, 0, 0, panel);
		button.AddComponent<Button>();
		return button;
	}
}
