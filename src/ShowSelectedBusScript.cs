/*
 * Sets up the scene on Awake from saved PlayerPrefs. The selected bus picks a texture child or the
 * police car with its rider and lights. The selected level picks the spawn pose and the level
 * child to enable.
 */
using UnityEngine;

public class ShowSelectedBusScript : MonoBehaviour 
{
	public Transform textures;
	public Transform levels;
	public Transform spawns;
	public MeshRenderer policeCar;
	public GameObject rider;
	public GameObject carLights;

	private int selectedBus;

	void Awake() 
	{
		LevelSelectionScript levelSelection = new LevelSelectionScript();
		
		levelSelection.GetLevelData();
		
		selectedBus	= PlayerPrefs.GetInt("Selected Bus", 1);
		
		Debug.Log(selectedBus);
		
		// Bus values 1 to 3 enable texture children 0 to 2; any higher value switches to the
		// police car setup.
		if(selectedBus <= 3)
		{
			policeCar.enabled	= false;
			
			carLights.SetActive(false);
			
			textures.GetChild(selectedBus - 1).gameObject.SetActive(true);
		}
		else
		{
			policeCar.enabled	= true;
			
			rider.SetActive(true);
			
			carLights.SetActive(true);
		}
		
		// Level numbers start at 1, so level 2 maps to child index 1 in both spawns and levels.
		Transform theSpawn	= spawns.GetChild(PlayerPrefs.GetInt("Selected Level", 1) - 1);
		
        transform.position 	= theSpawn.position;
		
        transform.eulerAngles 	= theSpawn.eulerAngles;

		levels.GetChild(PlayerPrefs.GetInt("Selected Level", 1) - 1).gameObject.SetActive(true);	
	}
	
   void OnApplicationPause(bool pause) 
   {
   }
	
    void OnApplicationResume() 
    {	   
   }
   
   void OnApplicationQuit()
   {
   	  Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
   }
}
