/*
 * Drives the level selection screen. Start reads how many levels are unlocked and turns the lock
 * overlay on each of ten level buttons on or off. A click on an unlocked level saves its number,
 * copies that level's objective, bus stop count, passenger count and time from the tables into
 * PlayerPrefs for the level scene, and then goes through the Loading scene. The app pause and quit
 * callbacks show ads.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {
	int totalUnlockedLevels;
	public GameObject watchAdsButton;
	public Transform objectiveDialogs;
	int selectedLevel;
	
	/// <summary>
	/// The four tables run in parallel with ten entries each, and entry i belongs to level i+1.
	/// GetLevelData reads them at selectedLevel - 1, so the level number must be from 1 to 10.
	/// </summary>
	string [] missionObjectives = {"Racing stunts are dangerous. Stop them", 
		"Don't let the bank robbers escape", 
		"Clean the city from crime", 
		"Signal violation is a crime. Catch Him",
		"Security of the city is your duty. Chase the criminal", 
		"A drunk person is driving a car and causing accidents. Catch him before he kills someone",
		"Chase and hunt the criminal's car",
		"A car is been snatched. Catch the thief",
		"Over speeding is fatal for life. Stop him", 
		"Chase down a Criminal and arrest him to secure the city"};
	
	int [] busStops = {1, 
		1, 
		2, 
		1, 
		1, 
		3, 
		1, 
		4,
		2,
		5};
	
	int [] passengers = {1, 
		2, 
		4, 
		3, 
		1, 
		6, 
		3,
		7,
		5,
		11};
	
	int [] time = {300,
		300,
		320,
		320,
		280,
		205,
		220,
		220,
		210,
		280};
	
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		// Defaults to 1, so on a fresh install only level 1 is open.
		totalUnlockedLevels = PlayerPrefs.GetInt ("Levels Unlocked", 1);
		
        CheckUnlockedLevels ();
    }
	
	private void CheckUnlockedLevels ()
	{
		Transform horizontalContainers = GameObject.Find ("Levels").transform;
		if(horizontalContainers!=null)
		{
			// Expects "Levels" to have at least ten children, each with its lock overlay as child
			// 0. With 3 levels unlocked, children 0-2 hide the overlay and children 3-9 show it.
			for(int i=0; i<10; i++)
			{
					if(i < totalUnlockedLevels) {                                                                                

						Debug.Log("testing Child number" + i);
                       Transform child = horizontalContainers.GetChild(i);
                       child.GetChild(0).gameObject.SetActive(false);                 
   
                            
									}
					else {
						 Transform child = horizontalContainers.GetChild(i);
						child.GetChild(0).gameObject.SetActive(true);
						Debug.Log("Locked " + totalUnlockedLevels + " Asd " + i);
					}
				
			}
		}
		else
        {
			Debug.Log("No Levels Tag");
		}
	}
	
	/// <summary>
	/// Sets each button's local y by its index and tweens it there over 0.4 s: indices 0-3 go to
	/// 144, 4-7 go to -23, and 8-9 go to -185.
	/// </summary>
	private void ButtonsAnimation() {
		Transform horizontalContainers = transform.Find("Levels");
		
		for(int i=0; i < 10; i++) {
			// animate all buttons according to their container
			float y = 144f;
			if(i<=3)
			{
				 y = 144f;
			}
			else if(i<=7)
			{
				y = -23f;
			}
			else
			{
				y = -185f;
			}
			
			
			
			iTween.MoveTo(horizontalContainers.GetChild(i).gameObject, iTween.Hash("y" , y , "time" , 0.4f , "islocal" , true));
		}
		
	}
	
	public void WatchAdButtonClick() {
		ConsoliGSSUtills.showAd(4);

		ConsoliAds.Instance.RewardedVideoStarted();
	}
	
	public void BackButtonClick () {
		GetComponent<AudioSource>().Play();
		ConsoliGSSUtills.showAd(1);
		Application.LoadLevel("MainMenu");
	}
	
	public void LevelButtonClick(int levelNum) {
		GetComponent<AudioSource>().Play();
		// levelNum starts at 1. With 3 levels unlocked, a click on level 4 plays the click sound
		// and then does nothing.
		if (levelNum > totalUnlockedLevels) {
			return;
		}

		selectedLevel = levelNum;
		PlayerPrefs.SetInt("Selected Level", levelNum);
		// GetLevelData reads back the value saved just above, so the tables are indexed with
		// levelNum - 1.
		GetLevelData ();
		
		// Removes the object tagged "Music" before leaving the menu scenes.
		Destroy(GameObject.FindGameObjectWithTag("Music"));

		GameConstants.sceneToLoad="Level";
		Application.LoadLevel("Loading");
	}
	
	public void GetLevelData () {
		// Falls back to level 1 when no selection has been saved.
		selectedLevel = PlayerPrefs.GetInt("Selected Level", 1);
		PlayerPrefs.SetInt ("Selected Level", selectedLevel);
		
		PlayerPrefs.SetString ("Objective", missionObjectives [selectedLevel - 1]);
		PlayerPrefs.SetInt ("Bus Stops Count", busStops [selectedLevel - 1]);
		PlayerPrefs.SetInt ("Passengers Count", passengers [selectedLevel - 1]);
		PlayerPrefs.SetInt ("Level Time", time [selectedLevel - 1]);

	}
	
	public void incentivizeUsers(){
	}
	
	
	void OnApplicationPause ( bool pause  )
	{
		// Each of the pause, resume and quit callbacks shows an ad with its own number.
		ConsoliGSSUtills.showAd(3);
	}
	
	void OnApplicationResume ()
	{
		ConsoliGSSUtills.showAd(1);
	}
	
	void OnApplicationQuit ()
	{
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
		ConsoliGSSUtills.showExitAd();
	}
	
	
}
