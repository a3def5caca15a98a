// The start: plays the host's part for the gameplay level. It saves the level and car that the
// level selection and car screens would have saved, loads the level Level and builds the objects
// its scene holds, then starts the intro camera, rams the opponent once per given impact speed and
// runs frames until the level complete dialog shows.
//
//     dotnet run --project example [level (1)] [car (1)] [ram speeds (40 70)...]
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// One frame is a thirtieth of a second, so the 1800-frame cap on each waiting loop allows 60 s
	/// of game time while Time.timeScale stays 1, since Host scales each frame's time by it.
	/// </summary>
	const float FrameTime = 1 / 30f;
	const int FrameLimit = 1800;

	/// <summary>
	/// BuildLevel sets these when the level loads, and Main reads them afterwards; they stay null
	/// until the first Host.Frame below has run that load.
	/// </summary>
	static ShowSelectedBusScript car;
	static GamePlayController hud;
	static GamePlayScript gamePlay;
	static GamePlayStartCamera introCamera;
	static Camera carCamera;
	static HitDetection opponent;
	static GamePlayEndCamera endCamera;

	public static void Main (string[] args) {
		// Arguments are positional, and int.Parse and float.Parse throw on text that is not a
		// number. For example, "2 1 55" picks level 2, car 1 and a single ram at 55.
		int level = args.Length > 0 ? int.Parse(args[0]) : 1;
		int bus = args.Length > 1 ? int.Parse(args[1]) : 1;
		float[] speeds = args.Length > 2 ? args.Skip(2).Select(float.Parse).ToArray() : new float[] { 40, 70 };

		PlayerPrefs.SetInt("Selected Level", level);
		PlayerPrefs.SetInt("Selected Bus", bus);
		// The callback must be in place before the frame that performs the load, because
		// Host.Frame calls it right after destroying the previous objects.
		Host.onLevelLoaded = BuildLevel;
		// This only queues the load; Host.Frame below performs it.
		Application.LoadLevel("Level");
		// The first frame has no objects to run and ends by loading Level, which calls BuildLevel.
		// The second runs Awake and Start of each newly built enabled behaviour, then Update and
		// OnGUI, so the readings printed next come after the scripts' setup.
		Host.Frame(FrameTime);
		Host.Frame(FrameTime);

		// This is the first active child of the texture group, or null when none is active.
		Transform look = Enumerable.Range(0, car.textures.childCount).Select(car.textures.GetChild)
			.FirstOrDefault(t => t.gameObject.activeSelf);
		Console.WriteLine("Car " + bus + " stands at " + car.transform.position + ", angles " + car.transform.eulerAngles
			+ ", look: " + (car.policeCar.enabled ? "police car" : look.gameObject.name));
		Console.WriteLine("Objective: " + gamePlay.objText.text);
		Console.WriteLine("HUD: speed " + hud.speedText.text + " km/h, gear " + hud.greatText.text);

		introCamera.StartMoving();
		int frames = 0;
		// Only frames run while the car camera is disabled are counted. The condition is checked
		// before each frame, so an already enabled camera skips the loop, and at most 1800 frames
		// run.
		while (!carCamera.enabled && frames++ < FrameLimit) {
			Host.Frame(FrameTime);
		}
		Console.WriteLine("Intro camera at " + introCamera.transform.position + "; car camera has the view: " + carCamera.enabled);

		foreach (float speed in speeds) {
			// The message goes straight to each MonoBehaviour on the opponent, as a physics hit
			// would. The velocity follows the car's heading: with angles (0, 0, 0) forward is (0,
			// 0, 1), so a speed of 40 gives (0, 0, 40); with a yaw of 90 it is about (40, 0, 0).
			opponent.gameObject.SendMessage("OnCollisionEnter",
				new Collision { gameObject = car.gameObject, relativeVelocity = car.transform.forward * speed });
			Console.WriteLine("Ram at " + speed + ": opponent health " + opponent.CurrentHealth);
			// One frame between hits lets Update, coroutines and Invokes started by a hit move on
			// before the next hit.
			Host.Frame(FrameTime);
		}

		bool moved = false, shown = false;
		// The loop stops as soon as the dialog is active or after 1800 frames; the two flags make
		// each message below print once.
		for (frames = 0; !opponent.gameCompleteDialog.activeSelf && frames < FrameLimit; frames++) {
			Host.Frame(FrameTime);
			if (endCamera.testDone && !moved) {
				moved = true;
				Console.WriteLine("End camera flew to " + endCamera.transform.position + " at " + Time.time.ToString("F2") + " s");
			}
			if (opponent.gameCompleteDoneAnimations.activeSelf && !shown) {
				shown = true;
				Console.WriteLine("Complete objects show; end camera at " + endCamera.transform.position);
			}
		}
		Console.WriteLine(opponent.gameCompleteDialog.activeSelf
			? "Level complete dialog shows at " + Time.time.ToString("F2") + " s"
			: "The opponent keeps " + opponent.CurrentHealth + " health; no complete dialog shows");
	}

	/// <summary>
	/// With a null parent the local position is the world position; otherwise it is an offset from
	/// the parent's position.
	/// </summary>
	static GameObject Make (string name, Transform parent, Vector3 position) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// This makes a parent at the origin named name, with count children named name 1 to name
	/// count, each at position(i) and with the given active state. Because the parent sits at the
	/// origin, local and world positions match until the parent is moved or reparented.
	/// </summary>
	static Transform Group (string name, int count, bool active, Func<int, Vector3> position) {
		Transform group = Make(name, null, Vector3.zero).transform;
		for (int i = 0; i < count; i++) {
			Make(name + " " + (i + 1), group, position(i)).SetActive(active);
		}
		return group;
	}

	/// <summary>The objects of the gameplay level's scene, with their fields set.</summary>
	static void BuildLevel (string name) {
		// Level n uses index n - 1, and index i lies at x = 200 i, z = 100, so level 3 spawns at
		// (400, 0, 100). With no saved level, the default 1 gives (0, 0, 100).
		Func<int, Vector3> spawnAt = i => new Vector3(i * 200, 0, 100);
		Vector3 spawn = spawnAt(PlayerPrefs.GetInt("Selected Level", 1) - 1);

		GameObject carObject = Make("PickupBlue", null, Vector3.zero);
		carObject.tag = "Bus";
		RCC_DashboardInputs dashboard = carObject.AddComponent<RCC_DashboardInputs>();
		dashboard.KMH = 80;
		dashboard.Gear = 3;
		car = carObject.AddComponent<ShowSelectedBusScript>();
		// Reparenting after Group makes the textures follow the car. The car is still at the
		// origin here, so their positions do not change.
		car.textures = Group("Texture", 3, false, i => Vector3.zero);
		car.textures.SetParent(carObject.transform);
		car.levels = Group("Level Objects", 10, false, spawnAt);
		car.spawns = Group("Spawn", 10, true, spawnAt);
		for (int i = 0; i < 10; i++) {
			// Spawn point i faces a yaw of 30 i degrees, so spawn 4 faces 90.
			car.spawns.GetChild(i).eulerAngles = new Vector3(0, i * 30, 0);
		}
		car.policeCar = Make("Police Car", carObject.transform, Vector3.zero).AddComponent<MeshRenderer>();
		car.rider = Make("Rider", carObject.transform, Vector3.zero);
		car.rider.SetActive(false);
		car.carLights = Make("Lights", carObject.transform, Vector3.zero);

		// The car camera sits behind and above the selected spawn; level 1 puts it at (0, 4, 90).
		GameObject carCameraObject = Make("Car Camera", null, spawn + new Vector3(0, 4, -10));
		carCamera = carCameraObject.AddComponent<Camera>();

		GameObject canvas = Make("Canvas", null, Vector3.zero);
		hud = canvas.AddComponent<GamePlayController>();
		hud.RccInput = dashboard;
		hud.GameStartRadioClips = new[] { new AudioClip { name = "Radio 1" } };
		hud.speedText = Make("Speed", canvas.transform, Vector3.zero).AddComponent<Text>();
		hud.greatText = Make("Gear", canvas.transform, Vector3.zero).AddComponent<Text>();
		hud.speedNeedle = Make("Needle", canvas.transform, Vector3.zero);
		hud.enviroment = Make("Environment", null, Vector3.zero);
		hud.enviroment.SetActive(false);
		gamePlay = canvas.AddComponent<GamePlayScript>();
		gamePlay.objText = Make("Objective", canvas.transform, Vector3.zero).AddComponent<Text>();

		GameObject intro = Make("Start Camera", null, Vector3.zero);
		intro.AddComponent<Camera>();
		introCamera = intro.AddComponent<GamePlayStartCamera>();
		introCamera.CarCamera = carCameraObject;
		// There is one start point per level, 40 above and 150 past that level's spawn along z;
		// level 1's is (0, 40, 250).
		introCamera.LevelCamerasStartPositions = Enumerable.Range(0, 10)
			.Select(i => Make("Start Point " + (i + 1), null, spawnAt(i) + new Vector3(0, 40, 150)).transform).ToArray();
		intro.AddComponent<SmoothLookAt>();

		// The opponent starts 40 units ahead of the spawn along z, for example (0, 0, 140) for
		// level 1.
		GameObject opponentObject = Make("OpponentCar", null, spawn + new Vector3(0, 0, 40));
		opponentObject.tag = "Opponent";
		opponentObject.AddComponent<SWS.splineMove>().speed = 20;
		opponentObject.AddComponent<Rigidbody>();
		opponent = opponentObject.AddComponent<HitDetection>();
		opponent.TotalHealth = 100;
		opponent.HealthBar = Make("Health Bar", opponentObject.transform, new Vector3(0, 3, 0));
		opponent.HealthBar.transform.localScale = new Vector3(1, 0.2f, 2);
		// As a child offset, this point moves with the opponent; for level 1 it starts at (0, 6,
		// 125) in world space.
		opponent.OpponentGameCompleteCameraPosition = Make("End Camera Point", opponentObject.transform, new Vector3(0, 6, -15));
		opponent.gameCompleteDoneAnimations = Make("Complete Objects", null, Vector3.zero);
		// Both objects start inactive. Main's last loop ends when the dialog becomes active and
		// logs when the complete objects do.
		opponent.gameCompleteDoneAnimations.SetActive(false);
		opponent.gameCompleteDialog = Make("Complete Dialog", null, Vector3.zero);
		opponent.gameCompleteDialog.SetActive(false);

		opponent.GameCompleteCamera = Make("GamePlayEndCamera", null, Vector3.zero);
		opponent.GameCompleteCamera.AddComponent<Camera>();
		endCamera = opponent.GameCompleteCamera.AddComponent<GamePlayEndCamera>();
		endCamera.CarCamera = carCameraObject;
		// The end camera is inactive, so Host gives its behaviours no Awake, Start or Update until
		// it is activated.
		opponent.GameCompleteCamera.SetActive(false);

		Make("MAIN", null, Vector3.zero);
		Make("rigid_bike", null, Vector3.zero);
	}
}
