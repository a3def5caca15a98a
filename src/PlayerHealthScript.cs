/*
 * Counts damage by growing the health bar's x scale by 0.01 per hit, so from 0 about 100 hits fill
 * it. At 1 the fail camera shows, the police object is stopped, and the game over dialog appears 3
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealthScript : MonoBehaviour {

	public Transform healthBar;
	public GameObject gameOverDialog;
	private float scaleReduceVal;
	public ParticleEmitter HealthDecrementer;

	public GameObject GamePlayFailCamera;

	// Use this for initialization
	void Start () 
	{
		scaleReduceVal = 0.01f;
	}
	
	public void ReduceHealth()
	{
		
		GetComponent<AudioSource>().Play();
		Vector3 tempScale = healthBar.localScale;
		tempScale.x += scaleReduceVal;
		healthBar.localScale = tempScale;

		// The int form of Range excludes 100 and gives 0 to 99, so a radio voice plays on about
		// 20% of hits.
		int chance = Random.Range (0, 100);

		if (chance < 20) {
			GameObject canvas = GameObject.Find("Canvas");
			canvas.SendMessage("PlayRandomRadioVoice");
		}
	
		if(healthBar.localScale.x >= 1)
		{
			tempScale.x = 1.0f;
			healthBar.localScale = tempScale;

			GamePlayFailCamera.SetActive(true);

			GameObject police = GameObject.Find("Police-2");
			police.SendMessage("DoneWithGame");
			police.GetComponent<Rigidbody>().isKinematic = true;

			StartCoroutine(ShowGameOverDialog(3));
		}
		if (tempScale.x > 0.3) {
			// Particle size follows damage: at 0.5 the sizes run from 1.5 to 3.
			HealthDecrementer.minSize = 3*tempScale.x;
			HealthDecrementer.maxSize = 6 * tempScale.x;
			print(":D");
		}
	}


	IEnumerator ShowGameOverDialog(float delay)
	{
		yield return new WaitForSeconds(delay);
		gameOverDialog.SetActive(true);
	}
}
