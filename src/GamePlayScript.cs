/*
 * Shows the objective text saved in PlayerPrefs by the level selection or objective screen, and
 * reports a Start progression event for the loaded scene index.
 */
using UnityEngine;
using UnityEngine.UI;


public class GamePlayScript : MonoBehaviour {
	public Text objText;

	// Use this for initialization
	void Start () {
		objText.text = PlayerPrefs.GetString("Objective");

		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "level" , ""+Application.loadedLevel,1);

	}

	void OnApplicationQuit ()
	{
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}
		
}
