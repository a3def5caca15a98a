/*
 * Drives gameplay components through scene setup and timed flows. These cover car and level choice
 * from saved preferences, the intro camera handing over to the car camera, the HUD and steering
 * switch, and ramming an opponent to the end camera and complete dialog. They also cover the
 * damage bar leading to the fail camera and game-over dialog, the fail and pause screens, and the
 * blinking map target. Static helpers build the object graphs the components use; tests then step
 * time with Host.Frame or Run and check activity, transforms, Time.timeScale, PlayerPrefs and Log.
 * AssertRestartReloads hooks Host.onLevelLoaded so a screen is rebuilt on every level load.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : EngineTest {

	/// <summary>
	/// Children get 1-based names, with child i at x = i*100, z = 10 and a yaw of i*30 degrees, all
	/// sharing one active state. Because the positions differ, the level test can tell which spawn
	/// was chosen.
	/// </summary>
	static Transform Group (string name, int count, bool active) {
		Transform group = Make(name).transform;
		for (int i = 0; i < count; i++) {
			Transform child = Make(name + " " + (i + 1), group).transform;
			child.localPosition = new Vector3(i * 100, 0, 10);
			child.eulerAngles = new Vector3(0, i * 30, 0);
			child.gameObject.SetActive(active);
		}
		return group;
	}

	/// <summary>
	/// The Selected Level and Selected Bus prefs are saved before the component is added. It gets
	/// three texture groups, ten level groups and ten spawn groups, with only the spawns active.
	/// The police car renderer, rider and lights sit under the car.
	/// </summary>
	static ShowSelectedBusScript Car (int level, int bus) {
		PlayerPrefs.SetInt("Selected Level", level);
		PlayerPrefs.SetInt("Selected Bus", bus);
		GameObject car = Make("PickupBlue");
		car.tag = "Bus";
		ShowSelectedBusScript show = car.AddComponent<ShowSelectedBusScript>();
		show.textures = Group("Texture", 3, false);
		show.levels = Group("Level", 10, false);
		show.spawns = Group("Spawn", 10, true);
		show.policeCar = Make("Police Car", car.transform).AddComponent<MeshRenderer>();
		show.rider = Make("Rider", car.transform);
		show.rider.SetActive(false);
		show.carLights = Make("Lights", car.transform);
		return show;
	}

	static bool Active (Transform group, int index) {
		return group.GetChild(index).gameObject.activeSelf;
	}

	static bool Near (Vector3 a, Vector3 b) {
		return Vector3.Distance(a, b) < 0.01f;
	}

	[Fact]
	public void LevelSetupPlacesTheCarShowsTheObjectiveAndHandsTheIntroViewToTheCarCamera () {
		// Level 2 and bus 2 select index 1 in each group, so the 1-based prefs map to 0-based
		// children. Spawn index 1 is (100,0,10) with a yaw of 30.
		ShowSelectedBusScript car = Car(2, 2);
		Make("OpponentCar").tag = "Opponent";
		Text objective = Make("Objective").AddComponent<Text>();
		Make("Canvas").AddComponent<GamePlayScript>().objText = objective;
		GameObject carCamera = Make("Car Camera");
		carCamera.AddComponent<Camera>();
		carCamera.transform.position = new Vector3(100, 4, 0);
		carCamera.transform.eulerAngles = new Vector3(10, 30, 0);
		GameObject intro = Make("Start Camera");
		Camera introView = intro.AddComponent<Camera>();
		GamePlayStartCamera start = intro.AddComponent<GamePlayStartCamera>();
		start.CarCamera = carCamera;
		start.LevelCamerasStartPositions = Enumerable.Range(0, 10).Select(i => Make("Start " + i).transform).ToArray();
		// Only the second start position (level 2) gets a distinct spot, so the intro camera
		// landing there proves which index was used.
		start.LevelCamerasStartPositions[1].position = new Vector3(50, 40, 300);
		intro.AddComponent<SmoothLookAt>();

		Host.Frame(0.1f);

		Assert.True(Near(new Vector3(100, 0, 10), car.transform.position));
		Assert.Equal(30, car.transform.eulerAngles.y, 3);
		Assert.True(Active(car.textures, 1) && !Active(car.textures, 0) && Active(car.levels, 1) && !Active(car.levels, 0));
		Assert.False(car.policeCar.enabled || car.carLights.activeSelf);
		Assert.Equal("Don't let the bank robbers escape", objective.text);
		Assert.Contains("GameAnalytics Start level", Log);
		Assert.True(Near(new Vector3(50, 40, 300), intro.transform.position));
		Assert.False(carCamera.GetComponent<Camera>().enabled);

		// After StartMoving and five seconds, the intro view must sit on the car camera's pose and
		// hand over. The car camera is then on and the intro camera off.
		start.StartMoving();
		Run(5);

		Assert.True(Near(carCamera.transform.position, intro.transform.position));
		Assert.True(Near(carCamera.transform.eulerAngles, intro.transform.eulerAngles));
		Assert.True(carCamera.GetComponent<Camera>().enabled);
		Assert.False(introView.enabled);
	}

	[Fact]
	public void CarFourIsThePoliceCar () {
		ShowSelectedBusScript car = Car(1, 4);

		Host.Frame(0.1f);

		// Bus 4 turns on the police car, rider and lights and leaves all three textures hidden.
		Assert.True(car.policeCar.enabled && car.rider.activeSelf && car.carLights.activeSelf);
		Assert.DoesNotContain(Enumerable.Range(0, 3), i => Active(car.textures, i));
	}

	[Fact]
	public void HudShowsSpeedGearAndNeedleAndSwitchesSteering () {
		GameObject canvas = Make("Canvas");
		GamePlayController hud = canvas.AddComponent<GamePlayController>();
		hud.RccInput = Make("Car").AddComponent<RCC_DashboardInputs>();
		hud.RccInput.KMH = 90;
		hud.RccInput.Gear = 3;
		hud.GameStartRadioClips = new[] { new AudioClip() };
		hud.speedText = Make("Speed").AddComponent<Text>();
		hud.greatText = Make("Gear").AddComponent<Text>();
		hud.speedNeedle = Make("Needle");
		hud.enviroment = Make("Environment");
		hud.enviroment.SetActive(false);

		// One frame turns on the environment, plays the first start clip and writes 90 and 3 into
		// the texts. The needle for 90 km/h reads 270 degrees on z.
		Host.Frame(0.1f);

		Assert.True(hud.enviroment.activeSelf);
		Assert.True(hud.Sound.isPlaying);
		Assert.Same(hud.GameStartRadioClips[0], hud.Sound.clip);
		Assert.Equal("90", hud.speedText.text);
		Assert.Equal("3", hud.greatText.text);
		Assert.Equal(270, hud.speedNeedle.transform.eulerAngles.z, 3);
		// Passing true selects arrow controls, which clears useSteeringWheelForSteering in the
		// shared settings; passing false sets it back.
		hud.SelectArrowControls(true);
		Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
		hud.SelectArrowControls(false);
		Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
	}

	/// <summary>
	/// Builds an opponent at z = 100 with 100 health, a health bar of z scale 2 and an end point at
	/// local (0,6,-15). The end animations, dialog and end camera start inactive.
	/// </summary>
	static HitDetection Opponent () {
		GameObject opponent = Make("OpponentCar");
		opponent.tag = "Opponent";
		opponent.transform.position = new Vector3(0, 0, 100);
		opponent.AddComponent<SWS.splineMove>().speed = 20;
		opponent.AddComponent<Rigidbody>();
		HitDetection hits = opponent.AddComponent<HitDetection>();
		hits.TotalHealth = 100;
		hits.HealthBar = Make("Health Bar", opponent.transform);
		hits.HealthBar.transform.localScale = new Vector3(1, 1, 2);
		hits.OpponentGameCompleteCameraPosition = Make("End Point", opponent.transform);
		hits.OpponentGameCompleteCameraPosition.transform.localPosition = new Vector3(0, 6, -15);
		hits.gameCompleteDoneAnimations = Make("Complete Objects");
		hits.gameCompleteDialog = Make("Complete Dialog");
		GameObject carCamera = Make("Car Camera");
		carCamera.AddComponent<Camera>();
		hits.GameCompleteCamera = Make("GamePlayEndCamera");
		hits.GameCompleteCamera.AddComponent<GamePlayEndCamera>().CarCamera = carCamera;
		foreach (GameObject go in new[] { hits.gameCompleteDoneAnimations, hits.gameCompleteDialog, hits.GameCompleteCamera }) {
			go.SetActive(false);
		}
		Make("MAIN");
		Make("rigid_bike");
		Host.Frame(0.1f);
		return hits;
	}

	/// <summary>
	/// Fakes a hit by sending OnCollisionEnter with a new Collision. Its other object carries the
	/// given tag and its relative velocity points along z with the given speed.
	/// </summary>
	static void Ram (HitDetection opponent, string tag, float speed) {
		GameObject car = Make("Car " + tag);
		car.tag = tag;
		opponent.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = car, relativeVelocity = new Vector3(0, 0, speed) });
	}

	[Fact]
	public void RamsTakeHealthUntilTheEndCameraAndCompleteDialog () {
		HitDetection opponent = Opponent();

		// A bus at speed 30 takes 30 health, so 100 becomes 70. The bar's z scale follows: 2 *
		// 70/100 = 1.4. An untagged car changes nothing.
		Ram(opponent, "Bus", 30);
		Assert.Equal(70, opponent.CurrentHealth);
		Assert.Equal(1.4f, opponent.HealthBar.transform.localScale.z, 4);
		Ram(opponent, "Untagged", 30);
		Assert.Equal(70, opponent.CurrentHealth);

		// Speed 80 against 70 health must end at 0, not -10. It also empties the bar, stops the
		// spline mover and turns on the end camera.
		Ram(opponent, "Bus", 80);
		Assert.Equal(0, opponent.CurrentHealth);
		Assert.Equal(0, opponent.HealthBar.transform.localScale.z);
		Assert.Equal(0, opponent.GetComponent<SWS.splineMove>().speed);
		Assert.True(opponent.GameCompleteCamera.activeSelf);

		GamePlayEndCamera end = opponent.GameCompleteCamera.GetComponent<GamePlayEndCamera>();
		// Waits up to 100 frames for the end camera's testDone flag. The camera then sits at
		// (0,20,160), 60 units past the opponent's z, and the done animations are still off.
		for (int i = 0; i < 100 && !end.testDone; i++) {
			Host.Frame(0.1f);
		}
		Assert.True(Near(new Vector3(0, 20, 160), end.transform.position));
		Assert.False(opponent.gameCompleteDoneAnimations.activeSelf);
		// The next frame turns on the done animations and moves the camera to the end point's
		// world position: (0,0,100) + (0,6,-15) = (0,6,85).
		Host.Frame(0.1f);
		Assert.True(opponent.gameCompleteDoneAnimations.activeSelf);
		Assert.True(Near(new Vector3(0, 6, 85), end.transform.position));
		// The complete dialog is still off after 3.8 s and on by 4.1 s.
		Run(3.8f);
		Assert.False(opponent.gameCompleteDialog.activeSelf);
		Run(0.3f);
		Assert.True(opponent.gameCompleteDialog.activeSelf);
	}

	[Fact]
	public void FullDamageBarStartsTheFailCameraAndGameOverDialog () {
		GameObject player = Make("Player");
		player.AddComponent<AudioSource>();
		PlayerHealthScript health = player.AddComponent<PlayerHealthScript>();
		health.healthBar = Make("Damage Bar").transform;
		health.healthBar.localScale = new Vector3(0.5f, 1, 1);
		health.HealthDecrementer = player.AddComponent<ParticleEmitter>();
		health.gameOverDialog = Make("Game Over");
		health.gameOverDialog.SetActive(false);
		GameObject bus = Make("PickupBlue");
		bus.tag = "Bus";
		bus.transform.position = new Vector3(100, 0, 50);
		Make("OpponentCar").tag = "Opponent";
		Make("Canvas");
		Make("Police-2").AddComponent<Rigidbody>();
		GameObject carCamera = Make("Car Camera");
		carCamera.AddComponent<Camera>();
		health.GamePlayFailCamera = Make("Fail Camera");
		health.GamePlayFailCamera.AddComponent<GamePlayFailCamera>().CarCamera = carCamera;
		health.GamePlayFailCamera.SetActive(false);
		Host.Frame(0.1f);

		health.ReduceHealth();
		// The damage bar grows on its x scale: one hit takes it from 0.5 to 0.51 and sets the
		// emitter's minSize to 1.53. The fail camera does not start yet.
		Assert.Equal(0.51f, health.healthBar.localScale.x, 4);
		Assert.Equal(1.53f, health.HealthDecrementer.minSize, 4);
		Assert.False(health.GamePlayFailCamera.activeSelf);

		// From 0.995 one hit would pass 1, but the assert expects exactly 1. Reaching full starts
		// the fail camera and makes Police-2's rigidbody kinematic.
		health.healthBar.localScale = new Vector3(0.995f, 1, 1);
		health.ReduceHealth();
		Assert.Equal(1, health.healthBar.localScale.x);
		Assert.True(health.GamePlayFailCamera.activeSelf);
		Assert.True(GameObject.Find("Police-2").GetComponent<Rigidbody>().isKinematic);
		// One frame later the car camera is off. The game-over dialog appears between 2.8 and 3.0
		// s of Run. After 1.2 s more, the fail camera is at x 100, z 70, which is the bus's x and
		// its z plus 20.
		Host.Frame(0.1f);
		Assert.False(carCamera.GetComponent<Camera>().enabled);
		Run(2.8f);
		Assert.False(health.gameOverDialog.activeSelf);
		Run(0.2f);
		Assert.True(health.gameOverDialog.activeSelf);
		Run(1.2f);
		Assert.Equal(100, health.GamePlayFailCamera.transform.position.x, 3);
		Assert.Equal(70, health.GamePlayFailCamera.transform.position.z, 3);
	}

	/// <summary>
	/// Three sources are already playing, so the screens can be seen stopping them.
	/// </summary>
	static AudioSource[] Sounds () {
		return new[] { "Siren", "Horn", "Music" }.Select(name => {
			AudioSource sound = Make(name).AddComponent<AudioSource>();
			sound.Play();
			return sound;
		}).ToArray();
	}

	/// <summary>
	/// Puts the panel under a UI parent that has an AudioSource, and creates the Car Audio object
	/// that callers find by name.
	/// </summary>
	static T Panel<T> () where T : MonoBehaviour, new() {
		GameObject ui = Make("UI");
		ui.AddComponent<AudioSource>();
		T screen = Make("Panel", ui.transform).AddComponent<T>();
		Make("Car Audio");
		return screen;
	}

	static GameFailScript FailScreen () {
		AudioSource[] sounds = Sounds();
		GameFailScript fail = Panel<GameFailScript>();
		fail.sirenSoundToStop = sounds[0];
		fail.hornSoundToStop = sounds[1];
		fail.gamePlaySoundToStop = sounds[2];
		fail.CarAudioGO = GameObject.Find("Car Audio");
		return fail;
	}

	static PauseScript PauseScreen () {
		AudioSource[] sounds = Sounds();
		PauseScript pause = Panel<PauseScript>();
		pause.sirenSoundToStop = sounds[0];
		pause.hornSoundToStop = sounds[1];
		pause.gamePlaySoundToStop = sounds[2];
		pause.CarAudioGO = GameObject.Find("Car Audio");
		return pause;
	}

	/// <summary>Loads Level2 with the screen, clicks restart, and sees Level2 built again.</summary>
	static void AssertRestartReloads<T> (Func<T> build, Action<T> restart) {
		// screen is filled in by the load hook, so restart receives the screen built by the latest
		// load.
		T screen = default(T);
		int builds = 0;
		// Every level load rebuilds the screen and counts it; the reload must bring the count to
		// 2.
		Host.onLevelLoaded = level => { screen = build(); builds++; };
		Application.LoadLevel("Level2");
		Host.Frame(0.1f);
		Host.Frame(0.1f);

		restart(screen);
		Host.Frame(0.1f);

		// Restart must restore a timeScale of 1 as well as reload Level2.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, builds);
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void FailScreenFreezesTheGameAndLeadsToTheMainMenu () {
		GameFailScript fail = FailScreen();

		// One frame stops all three sounds, hides Car Audio and nearly freezes time at 0.00001. It
		// also logs the fail event and ad, and sets ChartBoastPart to 1, the flag the main menu
		// tests use for their interstitial.
		Host.Frame(0.1f);

		Assert.False(fail.sirenSoundToStop.isPlaying || fail.hornSoundToStop.isPlaying || fail.gamePlaySoundToStop.isPlaying);
		Assert.False(fail.CarAudioGO.activeSelf);
		Assert.Equal(0.00001f, Time.timeScale);
		Assert.Contains("GameAnalytics Fail level", Log);
		Assert.Contains("ConsoliAds showAd 2", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("ChartBoastPart"));

		// Leaving for the main menu restores time to 1 and goes through the Loading scene with
		// sceneToLoad set to MainMenu.
		fail.MainMenuButtonClick();
		Host.Frame(0.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("MainMenu", GameConstants.sceneToLoad);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void FailScreenRestartReloadsTheLevel () {
		AssertRestartReloads(FailScreen, fail => fail.RestartButtonClick());
	}

	[Fact]
	public void PauseFreezesResumeGoesOnAndMainMenuLeaves () {
		PauseScript pause = PauseScreen();
		Host.Frame(0.1f);

		// Pause freezes time at 0.000001, a smaller value than the fail screen's 0.00001.
		pause.PauseButtonClick();
		Assert.False(pause.sirenSoundToStop.isPlaying || pause.hornSoundToStop.isPlaying || pause.gamePlaySoundToStop.isPlaying);
		Assert.False(pause.CarAudioGO.activeSelf);
		Assert.Equal(0.000001f, Time.timeScale);

		// Resume restores time, hides the pause panel itself and turns Car Audio back on.
		pause.ResumeButtonClick();
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.gameObject.activeSelf);
		Assert.True(pause.CarAudioGO.activeSelf);

		pause.MainMenuButtonClick();
		Host.Frame(0.1f);
		Assert.Equal("MainMenu", GameConstants.sceneToLoad);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void PauseRestartReloadsTheLevel () {
		// Restart is pressed after pausing, so it runs from the paused state.
		AssertRestartReloads(PauseScreen, pause => { pause.PauseButtonClick(); pause.RestartButtonClick(); });
	}

	[Fact]
	public void MapTargetShowsAndHidesEveryTwoSeconds () {
		GameObject target = Make("Target");
		target.SetActive(false);
		Make("Map").AddComponent<HideSeekTagetOnMap>().target = target;

		// The target flips state every 2 s: off at 1.9 s, on at 2.1 s, still on at 3.9 s and off
		// again at 4.1 s.
		Run(1.9f);
		Assert.False(target.activeSelf);
		Run(0.2f);
		Assert.True(target.activeSelf);
		Run(1.8f);
		Assert.True(target.activeSelf);
		Run(0.2f);
		Assert.False(target.activeSelf);
	}
}
