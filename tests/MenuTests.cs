/*
 * Exercises the main menu, level selection, objective and loading screens against PlayerPrefs,
 * scene names and log lines. The MainMenu and LevelSelection helpers build the named objects those
 * scripts work with. Tests then step time and check ad calls counted in Log, camera switching,
 * button visibility, the prefs saved for the chosen level and the scene reached through Loading.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest {

	int Count (string line) {
		// Counts only log lines that equal line exactly. Regex.Escape keeps dots and other symbols
		// literal, Multiline anchors ^ and $ at each line, and \r? allows CRLF endings. A longer
		// line that merely contains the text does not count.
		return Regex.Matches(Log, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
	}

	static bool CameraOn (string name) {
		return GameObject.Find(name).GetComponent<Camera>().enabled;
	}

	/// <summary>
	/// Creates the nine named cameras, a disabled spline mover on Police-2 and the menu buttons.
	/// Play, More Apps, Rate Us and Cars start hidden so the test can see the menu show them;
	/// Remove Ads starts visible.
	/// </summary>
	MainMenuScript MainMenu () {
		foreach (string name in new[] { "Main Camera", "Police Camera 1", "Police Camera 2", "Crim Back Cam",
		                                "Crim Smooth Follow", "Crim Cam 1", "Crim Cam 2", "Crim Back Tire 1", "Crim Back Tire 2" }) {
			Make(name).AddComponent<Camera>();
		}
		Make("Police-2").AddComponent<SWS.splineMove>().enabled = false;
		MainMenuScript menu = Make("Menu").AddComponent<MainMenuScript>();
		menu.play = Make("Play");
		menu.moreapps = Make("More Apps");
		menu.rateUs = Make("Rate Us");
		menu.cars = Make("Cars");
		menu.removeAdsButton = Make("Remove Ads");
		foreach (GameObject button in new[] { menu.play, menu.moreapps, menu.rateUs, menu.cars }) {
			button.SetActive(false);
		}
		return menu;
	}

	[Fact]
	public void MainMenuShowsOneInterstitialButtonsAndShowcase () {
		// ChartBoastPart 1 asks for one interstitial on the main menu. The menu clears it to 0 and
		// records MM_Ad_Call as 1.
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		MainMenuScript menu = MainMenu();

		Host.Frame(0.1f);

		Assert.Equal(1, Count("ConsoliAds showAd 1"));
		Assert.Equal(1, Count("ConsoliAds showBanner"));
		Assert.Equal(1, PlayerPrefs.GetInt("MM_Ad_Call"));
		Assert.Equal(0, PlayerPrefs.GetInt("ChartBoastPart"));
		Assert.True(menu.play.activeSelf && menu.moreapps.activeSelf && menu.rateUs.activeSelf && menu.cars.activeSelf);
		Assert.True(CameraOn("Crim Smooth Follow") && !CameraOn("Crim Cam 1") && !CameraOn("Main Camera"));
		// After 0.1 + 3.3 = 3.4 s the smooth-follow camera is still on; by 3.6 s the view has
		// moved to Crim Cam 1.
		Run(3.3f);
		Assert.True(CameraOn("Crim Smooth Follow"));
		Run(0.2f);
		Assert.True(!CameraOn("Crim Smooth Follow") && CameraOn("Crim Cam 1"));

		// A trigger exit with a plain collider starts the Police-2 spline mover.
		menu.gameObject.SendMessage("OnTriggerExit", Make("Car").AddComponent<Collider>());
		Assert.True(GameObject.Find("Police-2").GetComponent<SWS.splineMove>().enabled);

		menu.playButton();
		Host.Frame(0.1f);
		Assert.Equal("BusSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuWithoutTheFlagShowsNoInterstitial () {
		MainMenu();

		Host.Frame(0.1f);

		// Without the flag, no interstitial is shown and MM_Ad_Call stays 0.
		Assert.Equal(0, Count("ConsoliAds showAd 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("MM_Ad_Call"));
	}

	[Fact]
	public void EscapeShowsTheExitAdOnceUntilAllowAgain () {
		MainMenu();
		Host.Frame(0.1f);

		// Two quick presses show the exit ad only once; 1.5 s later a third press shows it again.
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.Equal(1, Count("ConsoliAds showExitAd"));

		Run(1.5f);
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.Equal(2, Count("ConsoliAds showExitAd"));
	}

	[Fact]
	public void RemoveAdsStaysUntilAPurchaseSucceeds () {
		MainMenuScript menu = MainMenu();
		Host.Frame(0.1f);

		// Clicking Remove Ads by itself changes nothing. Only the successful purchase callback
		// hides the button and saves Adds as 1.
		menu.RemoveAdsButton();
		Assert.True(menu.removeAdsButton.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Adds"));

		((IGSSInAppPurchases)menu).PurchaseSuccessful("com.solrator.mafia.city.us.police.bike.motorbike.driving.games.removead");
		Assert.False(menu.removeAdsButton.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Adds"));
	}

	/// <summary>
	/// Each of the ten levels gets a Lock child. The unlocked count is saved before the screen's
	/// first frame runs.
	/// </summary>
	LevelSelectionScript LevelSelection (int unlocked) {
		PlayerPrefs.SetInt("Levels Unlocked", unlocked);
		Transform levels = Make("Levels").transform;
		for (int i = 1; i <= 10; i++) {
			Make("Lock", Make("Level " + i, levels).transform);
		}
		GameObject screen = Make("Level Selection");
		screen.AddComponent<AudioSource>();
		LevelSelectionScript selection = screen.AddComponent<LevelSelectionScript>();
		Host.Frame(0.1f);
		return selection;
	}

	[Fact]
	public void LevelSelectionLocksLevelsAboveTheUnlockedOnesAndLoadsAnUnlockedLevel () {
		LevelSelectionScript selection = LevelSelection(3);
		Transform levels = GameObject.Find("Levels").transform;
		// With 3 levels unlocked, the locks of levels 1 to 3 are hidden and those of 4 to 10 are
		// shown.
		Assert.Equal(new[] { false, false, false, true, true, true, true, true, true, true },
			Enumerable.Range(0, 10).Select(i => levels.GetChild(i).GetChild(0).gameObject.activeSelf));

		// Level 2 is unlocked, so the click sound plays and its objective, 1 stop, 2 passengers
		// and 300 s are saved. The Loading scene follows with Level as the target.
		selection.LevelButtonClick(2);

		Assert.True(selection.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Don't let the bank robbers escape", PlayerPrefs.GetString("Objective"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bus Stops Count"));
		Assert.Equal(2, PlayerPrefs.GetInt("Passengers Count"));
		Assert.Equal(300, PlayerPrefs.GetInt("Level Time"));
		Assert.Equal("Level", GameConstants.sceneToLoad);
		Host.Frame(0.1f);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void LockedLevelOnlyPlaysTheClick () {
		LevelSelectionScript selection = LevelSelection(3);
		// sceneToLoad is cleared first, so a null afterwards proves the locked click did not set
		// it.
		GameConstants.sceneToLoad = null;

		selection.LevelButtonClick(5);
		Host.Frame(0.1f);

		Assert.True(selection.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("", PlayerPrefs.GetString("Objective"));
		Assert.Equal(0, PlayerPrefs.GetInt("Selected Level"));
		Assert.Null(GameConstants.sceneToLoad);
		Assert.NotNull(GameObject.Find("Level Selection"));
	}

	[Fact]
	public void ObjectiveScreenShowsTheLevelsObjectiveAndStartsIt () {
		PlayerPrefs.SetInt("Selected Level", 3);
		GameObject screen = Make("Objective Screen");
		screen.AddComponent<AudioSource>();
		Text text = Make("Objective Text", screen.transform).AddComponent<Text>();
		ObjectiveScript objective = screen.AddComponent<ObjectiveScript>();
		objective.objectiveDialogs = Make("Dialogs").transform;
		for (int i = 1; i <= 10; i++) {
			Make("Dialog " + i, objective.objectiveDialogs);
		}

		// Level 3 shows its objective text, saves it with 4 stops and shows only the third dialog,
		// index 2.
		Host.Frame(0.1f);

		Assert.Equal("Kill 4 Hunters", text.text);
		Assert.Equal("Kill 4 Hunters", PlayerPrefs.GetString("Objective"));
		Assert.Equal(4, PlayerPrefs.GetInt("Bus Stops Count"));
		Assert.Equal(Enumerable.Range(0, 10).Select(i => i == 2),
			Enumerable.Range(0, 10).Select(i => objective.objectiveDialogs.GetChild(i).gameObject.activeSelf));

		objective.StartButtonClick();
		Host.Frame(0.1f);
		Assert.Equal("Level3", GameConstants.sceneToLoad);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingLoadsTheNamedLevel () {
		string built = null;
		// Records which level gets built. The Loading object must be gone once Level3 has loaded.
		Host.onLevelLoaded = level => built = level;
		GameConstants.sceneToLoad = "Level3";
		Make("Loading").AddComponent<LoadingScript>();

		Host.Frame(0.1f);

		Assert.Equal("Level3", built);
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Loading"));
	}
}
