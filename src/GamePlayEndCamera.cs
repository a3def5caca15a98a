/*
 * Runs the end-of-race camera. Start hides the car camera, takes its position, finds OpponentCar,
 * starts an iTween flight and sends DoneWithGame to the object named MAIN. When the flight ends,
 * iTween calls MoveDone, which sets testDone. Update then calls TestDone every frame while that
 * flag stays set.
 */
using UnityEngine;

public class GamePlayEndCamera : MonoBehaviour
{

	public GameObject CarCamera;
	public GameObject Target;
    public bool testDone;
    public bool done;

    void Start()
    {
		CarCamera.GetComponent<Camera>().enabled = false;
		gameObject.transform.position = CarCamera.transform.position;
		Target = GameObject.Find("OpponentCar");
		GameObject MainGameScript = GameObject.Find("MAIN");
        StartMoving();
        MainGameScript.SendMessage("DoneWithGame");
    }

    public void StartMoving()
	{
		Vector3 ForwardOfOpponent = Target.transform.rotation*Vector3.forward;
		// The goal is 60 units ahead of the opponent along its facing, raised 20 units below.
		Vector3 NewPos = ForwardOfOpponent*60;

		NewPos = Target.transform.position + NewPos;
        NewPos.y = NewPos.y + 20;

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", NewPos, "speed", 2000, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "MoveDone", "onCompleteTarget", gameObject
		));
	}
    private void TestDone()
    {
        done = true;
        GameObject target = GameObject.Find("rigid_bike");

        Quaternion rot = target.transform.rotation;
		// Keeps pitch and yaw but zeroes roll, so the bike stands level.
		target.transform.rotation = Quaternion.Euler(rot.eulerAngles.x,rot.eulerAngles.y,0);  

		  GameObject FirstOpponent = GameObject.Find("OpponentCar");
        FirstOpponent.SendMessage("ScheduleGameCompleteDialog");
        FirstOpponent.SendMessage("ShowGameCompletedObjects");
        rot = FirstOpponent.transform.rotation;
		FirstOpponent.transform.rotation = Quaternion.Euler(rot.eulerAngles.x,rot.eulerAngles.y,0);  
	}
    private void MoveDone()
    {
        testDone = true;
    }
    void Update()
    {
        if (testDone)
        {
            TestDone();
        }
    }

}
