/*
 * Runs the level-start camera. Start hides the banner and the car camera, then places this camera
 * at the spawn transform for the saved level. StartMoving tweens it to the car camera's position
 * and angles. MoveDone then switches rendering back to the car camera.
 */
using UnityEngine;

// Start of the level  when car is started moving towards the target
public class GamePlayStartCamera : MonoBehaviour
{

    public Transform[] LevelCamerasStartPositions;
    public GameObject CarCamera;

    void Start()
    {
     
		
		ConsoliPELDERIXUtills.hideBanner();

        CarCamera.GetComponent<Camera>().enabled = false;
        Debug.Log("Selected Level is " + PlayerPrefs.GetInt("Selected Level", 1));
        // The saved level is 1-based and defaults to 1, so level 1 uses element 0; the array needs
        // one entry per level.
        gameObject.transform.position = LevelCamerasStartPositions[PlayerPrefs.GetInt("Selected Level", 1) - 1].position;

    }

    public void StartMoving()
    {

        // The destination is localPosition, which equals the world position only when the car
        // camera's parent adds no offset.
        iTween.MoveTo(gameObject, iTween.Hash(
            "position", CarCamera.transform.localPosition, "speed", 200, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "MoveDone", "onCompleteTarget", gameObject
        ));
        iTween.RotateTo(gameObject, iTween.Hash(
            "rotation", CarCamera.transform.eulerAngles, "speed", 200, "easetype", iTween.EaseType.easeInOutSine
        ));
        gameObject.GetComponent<SmoothLookAt>().enabled = false;
    }

    private void MoveDone()
    {
        gameObject.GetComponent<Camera>().enabled = false;
        CarCamera.GetComponent<Camera>().enabled = true;
    }
}
