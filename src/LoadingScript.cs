/*
 * Loading screen. It converts the inspector rectangle values with Utils, then starts an
 * asynchronous load of the scene named in GameConstants.sceneToLoad, which the menus set just
 * before they load "Loading". It also holds a coroutine that loads the main menu after 1.5 s and
 * one that pulses three child blocks in turn.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {
	int blockNum;
	public Texture2D emptyProgressBar; // Set this in inspector.
	public Texture2D fullProgressBar;

	public float x, y, width, height;


	private float val = 0.1f;	
	private AsyncOperation async;
	
	void Start () {
		// x and width go through getX, and y and height through getY, so each value is scaled
		// along its own axis.
		x=Utils.getX(x);
		y=Utils.getY(y);
		width=Utils.getX(width);
		height=Utils.getY(height);

		SyncLoadLevel(GameConstants.sceneToLoad);
	}

	void OnGUI () {
	}

	public void SyncLoadLevel ( string levelName ){
			// LoadLevelAsync starts loading right away and returns the operation, which is kept in
			// async.
			async = Application.LoadLevelAsync(levelName);
			Load();
	}
	
	IEnumerator Load (){
			yield return async;
	}
	
	IEnumerator replaceScene(){
		yield return new WaitForSeconds(1.5f);
		print("Replace Scene");
		Application.LoadLevel("MainMenu");

	}
	
	/// <summary>
	/// Scales child blockNum up to 1.4 and back to 1, moves blockNum on 0→1→2→0, waits 0.5 s and
	/// then starts itself again by name, so it repeats until it is stopped. This needs at least
	/// three children.
	/// </summary>
	IEnumerator animateLoadingBlocks()
	{
		float time = 1;
		Transform child = transform.GetChild (blockNum);
		iTween.ScaleTo(child.gameObject, iTween.Hash("x" , 1.4 , "y" , 1.4 , 
		                                             "time" , time , 
		                                             "easetype" , iTween.EaseType.easeInOutBack));
		iTween.ScaleTo(child.gameObject, iTween.Hash("x" , 1f , "y" , 1f, 
		                                             "time" , time , "delay" , time/2 , 
		                                             "easetype" , iTween.EaseType.easeInOutBack));
		if(blockNum == 2)					                         
			blockNum = 0;
		else
			blockNum++;
		iTween.ScaleTo(child.gameObject, iTween.Hash("x" , 1f , "y" , 1f, 
		                                             "time" , time , "delay" , time / 2 , 
		                                             "easetype" , iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds (time/2);
		StartCoroutine("animateLoadingBlocks");
	}
	
	
}
