/*
 * Main menu. Start puts the time scale back to 1, sets 60 fps, runs a one-off intro camera
 * sequence, shows the banner, and shows an ad if the ChartBoastPart flag is set. The buttons open
 * the bus selection scene, a store page, or the rate-us link, or start the remove-ads purchase;
 * this object implements IGSSInAppPurchases, so it receives the purchase result. Escape shows the
 * exit ad at most once per second. Any trigger entry starts the looping camera cycle over.
 */
using UnityEngine;
using System.Collections;
using SWS;

public class MainMenuScript : MonoBehaviour, IGSSInAppPurchases {
	public GameObject play;
	public GameObject moreapps;
	public GameObject rateUs;
	public GameObject cars;
	public GameObject removeAdsButton;
	bool firstSpeedster;
	bool once;
	
	// Use this for initialization
	void Start () {		
		// WaitForSeconds uses scaled time, so the camera coroutines below would barely advance if
		// an earlier scene had left the time scale near zero.
		Time.timeScale = 1;
		Application.targetFrameRate = 60;
		// The coroutine's first step runs inside StartCoroutine, so Main Camera is already off
		// before the next line turns it off again.
		StartCoroutine(cameraChanger());
		GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = false;
		ConsoliGSSUtills.showBanner();
		// The fail and level selection screens set this flag to 1. Both branches show the same ad
		// and differ only in the log and the MM_Ad_Call toggle. Clearing the flag afterwards
		// limits it to one ad per setting.
		if(PlayerPrefs.GetInt("ChartBoastPart") == 1){
			if(PlayerPrefs.GetInt("MM_Ad_Call") == 0 ){
				ConsoliGSSUtills.showAd(1);
				Debug.Log("MM AD HZ");
				PlayerPrefs.SetInt("MM_Ad_Call",1);
			}else{
				ConsoliGSSUtills.showAd(1);
				Debug.Log("MM AD Unity");
				PlayerPrefs.SetInt("MM_Ad_Call",0);
			}
			PlayerPrefs.SetInt("ChartBoastPart",0);
		}
		
		//Showing Buttons here
		play.SetActive(true);
		moreapps.SetActive(true);
		rateUs.SetActive(true);
		cars.SetActive(true);
	}
	
	void Update(){
		// once blocks repeats: a second Escape within 1 s is ignored until allowAgain clears it.
		if (Input.GetKeyDown (KeyCode.Escape) && !once) {
			once = true;
			ConsoliGSSUtills.showExitAd();
			StartCoroutine("allowAgain");

		}
	}

	IEnumerator allowAgain()
	{
		// Uses scaled time, so the lockout lasts 1 s only when the time scale is 1.
		yield return new WaitForSeconds (1f);
		once = false;
	}
	
	public void playButton(){
		Application.LoadLevel ("BusSelectionScene");

	}
	
	public void moreAppsButton(){
			Application.OpenURL("https://play.google.com/store/apps/developer?id=JalviVex+Games");
	}
	
	public void rateUsButton(){
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
	}
	
	public void carsSelectionButton(){
		Application.LoadLevel ("BusSelectionScene");
	}
	
	
	/// <summary>
	/// Accepts any Id. It saves "Adds" = 1 and hides the remove-ads button.
	/// </summary>
	public void PurchaseSuccessful (string Id){
		PlayerPrefs.SetInt("Adds", 1);
		removeAdsButton.SetActive (false);
	}
	
	public void PurchaseFailed  (string Id){
		
	}
	
	public void inviteFreinds(){
	}
	
	public void RemoveAdsButton(){
		handlerIAPItem("com.solrator.mafia.city.us.police.bike.motorbike.driving.games.removead");
	}
	
	public void handlerIAPItem (string id){
		// Passes this object, which implements IGSSInAppPurchases, so that PurchaseSuccessful or
		// PurchaseFailed receive the result.
		GSSInAppPurchases.PurchaseItem (id , this);
	}

	#region Trigger Scripts
	
	/// <summary>
	/// Any collider entering starts the looping camera cycle over, so only one loop runs.
	/// </summary>
	void  OnTriggerEnter ( Collider col  ){
		// StopCoroutine with a string only stops coroutines that were started with that same
		// string, which is why both calls use the name.
		StopCoroutine("officalCamera");
		StartCoroutine("officalCamera");
	}
	
	void  OnTriggerExit ( Collider col  ){
		// Needs an active "Police-2" object with a splineMove component.
		GameObject.Find ("Police-2").GetComponent<splineMove>().enabled=true;
	}

	/// <summary>
	/// Runs once. Every 3.5 s it switches to the next view: Crim Smooth Follow, Crim Cam 1, Crim
	/// Cam 2, Crim Back Tire 1, then Crim Back Tire 2, for 17.5 s in all.
	/// </summary>
	IEnumerator cameraChanger()
	{	
		GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = false;
		GameObject.Find ("Police Camera 1").GetComponent<Camera> ().enabled = false;
		GameObject.Find ("Police Camera 2").GetComponent<Camera> ().enabled = false;
		GameObject.Find ("Crim Back Cam").GetComponent<Camera> ().enabled = false;
		GameObject.Find ("Crim Smooth Follow").GetComponent<Camera> ().enabled = true;
		GameObject.Find ("Crim Cam 1").GetComponent<Camera> ().enabled = false;
		GameObject.Find ("Crim Cam 2").GetComponent<Camera> ().enabled = false;
		yield return new WaitForSeconds (3.5f);
		GameObject.Find ("Crim Smooth Follow").GetComponent<Camera> ().enabled = false;		
		GameObject.Find ("Crim Cam 1").GetComponent<Camera> ().enabled = true;
		GameObject.Find ("Crim Cam 2").GetComponent<Camera> ().enabled = false;
		yield return new WaitForSeconds (3.5f);
		GameObject.Find ("Crim Smooth Follow").GetComponent<Camera> ().enabled = false;		
		GameObject.Find ("Crim Cam 1").GetComponent<Camera> ().enabled = false;
		GameObject.Find ("Crim Cam 2").GetComponent<Camera> ().enabled = true;
		yield return new WaitForSeconds (3.5f);
		GameObject.Find ("Crim Back Tire 2").GetComponent<Camera> ().enabled = false;
		GameObject.Find ("Crim Back Tire 1").GetComponent<Camera> ().enabled = true;
		yield return new WaitForSeconds (3.5f);
		GameObject.Find ("Crim Back Tire 2").GetComponent<Camera> ().enabled = true;
		GameObject.Find ("Crim Back Tire 1").GetComponent<Camera> ().enabled = false;
		yield return new WaitForSeconds (3.5f);
	}
	
	/// <summary>
	/// Endless cycle of 7.5 + 5 + 5 + 5 + 5 + 5 = 32.5 s per pass. It stops only when this object
	/// is disabled or destroyed, or when a trigger entry starts it over.
	/// </summary>
	IEnumerator officalCamera()
	{	
		while (true) 
		{
			// GameObject.Find only returns active objects, so every camera named here must stay on
			// an active GameObject; otherwise this step throws.
			GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = true;
			GameObject.Find ("Police Camera 1").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Police Camera 2").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Crim Back Cam").GetComponent<Camera> ().enabled = false;
			yield return new WaitForSeconds (7.5f);
			GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Police Camera 1").GetComponent<Camera> ().enabled = true;
			GameObject.Find ("Police Camera 2").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Crim Back Cam").GetComponent<Camera> ().enabled = false;
			yield return new WaitForSeconds (5f);
			GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Police Camera 1").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Police Camera 2").GetComponent<Camera> ().enabled = true;
			GameObject.Find ("Crim Back Cam").GetComponent<Camera> ().enabled = false;
			yield return new WaitForSeconds (5f);
			GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Police Camera 1").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Police Camera 2").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Crim Back Cam").GetComponent<Camera> ().enabled = true;
			yield return new WaitForSeconds (5f);
			GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Police Camera 1").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Police Camera 2").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Crim Back Cam").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Crim Back Tire 2").GetComponent<Camera> ().enabled = true;
			GameObject.Find ("Crim Back Tire 1").GetComponent<Camera> ().enabled = false;
			yield return new WaitForSeconds (5f);
			// The last step turns Crim Back Tire 2 off again, and step five already turned Crim
			// Back Tire 1 off, so neither tire camera is on when the loop goes back to Main
			// Camera.
			GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Police Camera 1").GetComponent<Camera> ().enabled = true;
			GameObject.Find ("Police Camera 2").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Crim Back Cam").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Crim Back Tire 2").GetComponent<Camera> ().enabled = false;
			yield return new WaitForSeconds (5f);
		}
	}
	
			#endregion
}
