/*
 * Runs the level-failed camera. It replaces the car camera and flies with iTween at speed 30 to a
 * point 20 units in front of the object tagged Bus. When the move completes, it zeroes the roll of
 * PickupBlue and of the first object tagged Opponent, keeping their pitch and yaw.
 */
using UnityEngine;

// Level Faild 
public class GamePlayFailCamera : MonoBehaviour
{

   public GameObject CarCamera;
	public GameObject Target;
	
    void Start()
    {
		CarCamera.GetComponent<Camera>().enabled = false;
		gameObject.transform.position = CarCamera.transform.position;
        Target = GameObject.FindGameObjectWithTag("Bus");
        StartMoving();
    }

   
    public void StartMoving()
	{
		// Uses world-space forward, so the point follows the bus's current heading.
		Vector3 ForwardOfBus = Target.transform.position + Target.transform.forward*20;

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", ForwardOfBus, "speed", 30, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "MoveDone", "onCompleteTarget", gameObject
		));
	}

	private void MoveDone()
	{
		
        GameObject MainCar = GameObject.Find("PickupBlue");
        Quaternion rot = MainCar.transform.rotation;
        MainCar.transform.rotation = Quaternion.Euler(rot.eulerAngles.x, rot.eulerAngles.y, 0);
        
        GameObject MainOpponentCar = GameObject.FindGameObjectWithTag("Opponent");
        rot = MainOpponentCar.transform.rotation;
        MainOpponentCar.transform.rotation = Quaternion.Euler(rot.eulerAngles.x, rot.eulerAngles.y, 0);
	}
}
