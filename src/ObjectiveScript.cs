/*
 * Objective screen. It reads the selected level, shows that level's text from its own table, and
 * writes Objective, Bus Stops Count and Passengers Count to PlayerPrefs, replacing the values
 * LevelSelectionScript saved; it does not touch Level Time. It then hides every objective dialog
 * except the one for this level. Start goes through Loading to the scene named "Level" plus the
 * level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveScript : MonoBehaviour {
	int selectedLevel;
	public Transform objectiveDialogs;
	
	/// <summary>
	/// The three tables run in parallel with ten entries each, read at selectedLevel - 1, so the
	/// level must be from 1 to 10.
	/// </summary>
	string [] missionObjectives = {"Pick 10 Policemen", 
	                               "Find Gold Chest",
	                               "Kill 4 Hunters", 
	                               "Kill 6 Fishermen",
	                               "Find 3 Gold Chest",
	                               "Destroy 3 Boats",
	                               "Destroy 6 Boats", 
	                               "Destroy 6 Jet Skis", 
	                               "Destroy 9 Jet Skis", 
	                               "Kill 15 Fishermen" };
	
	int [] busStops = {1, 
		1, 
		4,
		6, 
		3,
		3, 
		6, 
		6, 
		9,
		15};
	
	int [] passengers = {1, 
		0, 
		0,
		0, 
		0,
		0, 
		0, 
		0, 
		0,
		0};
	
	
	void Start () {		
		Text txt = transform.Find ("Objective Text").GetComponent <Text> ();
		selectedLevel = PlayerPrefs.GetInt ("Selected Level", 1);		
		txt.text = missionObjectives [selectedLevel - 1];
		PlayerPrefs.SetString ("Objective", missionObjectives [selectedLevel - 1]);
		PlayerPrefs.SetInt ("Bus Stops Count", busStops [selectedLevel - 1]);
		PlayerPrefs.SetInt ("Passengers Count", passengers [selectedLevel - 1]);		
		ShowObjDialog();
	}
	
	public void ShowObjDialog()
	{
		// Leaves child selectedLevel - 1 active; for level 3 that is child 2. It only hides the
		// other children and never turns any back on.
		for (int i=0; i < objectiveDialogs.childCount; i++) {
			if(selectedLevel-1 != i)
				objectiveDialogs.GetChild(i).gameObject.SetActive(false);			
		}
	}
	
	public void StartButtonClick () {
		GetComponent<AudioSource>().Play();
		Destroy(GameObject.Find("Music"));
		// Builds the scene name from the level number, so level 3 loads "Level3".
		// LevelSelectionScript uses just "Level".
		GameConstants.sceneToLoad = "Level" + selectedLevel ;
		Application.LoadLevel("Loading");
	}
	
	public void BackButtonClick () {
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("LevelSelectionScene");
	}
	
	void OnApplicationQuit ()
	{
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}
}
