/*
 * Handles the pause menu buttons. Pausing slows time almost to a stop, hides the car audio object
 * and stops any assigned sounds, while resume, main menu and restart each set the time scale back
 * to 1. Every click plays the root object's AudioSource.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseScript : MonoBehaviour
{
	public AudioSource sirenSoundToStop;
	public AudioSource hornSoundToStop;
	public AudioSource gamePlaySoundToStop;

	public GameObject CarAudioGO;
	

		// Use this for initialization
		void Start ()
		{
		}

		
		public void PauseButtonClick ()
		{

		ConsoliGSSUtills.showAd(ConsoliAds.INTERTITAL);

				transform.root.GetComponent<AudioSource>().Play();
				// At 0.000001, one game second lasts about a million real seconds, so scaled
				// motion effectively halts.
				Time.timeScale = 0.000001f;
		CarAudioGO.SetActive(false);
		Debug.Log("Time Scale is 0 4");
				this.gameObject.SetActive (true);


		if(PlayerPrefs.GetInt("Ads", 0) !=1){
		}
		if( sirenSoundToStop != null)
		{
			sirenSoundToStop.Stop ();
		}

		if( hornSoundToStop != null)
		{
			hornSoundToStop.Stop ();
		}

		if( gamePlaySoundToStop != null)
		{
			gamePlaySoundToStop.Stop ();
		}

		}


		public void ResumeButtonClick ()
		{
				transform.root.GetComponent<AudioSource>().Play();
				Time.timeScale = 1;
				this.gameObject.SetActive (false);
		CarAudioGO.SetActive(true);

		}

		public void MainMenuButtonClick ()
		{
				transform.root.GetComponent<AudioSource>().Play();
				// Time scale is global and persists across scene loads, so it is reset first or
				// the next scene would start nearly frozen.
				Time.timeScale = 1;
				GameConstants.sceneToLoad = "MainMenu";
				Application.LoadLevel ("Loading");


		}
	public void RestartButtonClick ()
	{
	
		transform.root.GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}

		
}
