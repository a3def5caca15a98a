/*
 * Closes out a failed level. On start it sets the ChartBoastPart preference, silences the assigned
 * sounds, slows the game almost to a stop, reports a Fail progression event for the loaded scene
 * index, shows an ad and turns off the car audio object. Both buttons put the time scale back to 1
 * before they change scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFailScript : MonoBehaviour {

	public Text objText;
	public AudioSource sirenSoundToStop;
	public AudioSource hornSoundToStop;
	public AudioSource gamePlaySoundToStop;
	public GameObject CarAudioGO;
	private bool displayAdsOnce;

	// Use this for initialization
	void Start () {
		// A value of 1 makes MainMenuScript.Start show one ad on the next menu visit; that method
		// then sets it back to 0.
		PlayerPrefs.SetInt("ChartBoastPart", 1);


		if(sirenSoundToStop != null) { sirenSoundToStop.Stop(); }
		if(hornSoundToStop != null) { hornSoundToStop.Stop(); }
		if(gamePlaySoundToStop != null) { gamePlaySoundToStop.Stop(); }

		Debug.Log("Time Scale is 0 3");
		// Time.timeScale is global and carries over to the next scene, so both buttons set it back
		// to 1 before loading one.
		Time.timeScale = 0.00001f;

		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "level", "" + Application.loadedLevel, 1);
		ConsoliGSSUtills.showAd(2);
		CarAudioGO.SetActive(false);
	}

	public void MainMenuButtonClick () {
		Time.timeScale = 1;
		transform.root.GetComponent<AudioSource>().Play();
		// LoadingScript.Start reads GameConstants.sceneToLoad, so it has to be set before the
		// "Loading" scene is loaded.
		GameConstants.sceneToLoad="MainMenu";
		Application.LoadLevel("Loading");

		if(Application.platform == RuntimePlatform.Android){
			print("Comment of Vellavo");
		}
	}

	public void RestartButtonClick () {
		Time.timeScale = 1;
		transform.root.GetComponent<AudioSource>().Play();
		// Reloads the current scene by its build index, which starts the level over.
		Application.LoadLevel(Application.loadedLevel);
	}
}
