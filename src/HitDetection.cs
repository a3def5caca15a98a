/*
 * Tracks this object's health and lowers it on each collision with an object tagged "Bus" by the
 * impact's relative speed, then shrinks a health bar along its z axis to match. Start must run
 * first, because it stores the bar's starting z scale and fills health, and SynchUI relies on
 * both. When health reaches zero, the object named "OpponentCar" is stopped, "DisbaleAI" is sent
 * to this object, and the end camera is turned on.
 */
using UnityEngine;


public class HitDetection : MonoBehaviour {

    public float InitialHealthBarScale;
    public GameObject HealthBar;
    public float TotalHealth;
    public float CurrentHealth;
    public GameObject gameCompleteDialog;
    public GameObject GameCompleteCamera;
    public GameObject gameCompleteDoneAnimations;
    public GameObject OpponentGameCompleteCameraPosition;
    // Use this for initialization
    void Start () {
        // Only z is stored, because SynchUI rescales only that axis.
        InitialHealthBarScale = HealthBar.transform.localScale.z;
        CurrentHealth = TotalHealth;
    }

    private void SynchUI()
    {
        // Example: TotalHealth 100, CurrentHealth 25 and a starting z scale of 2 give a z scale of
        // 0.5.
        HealthBar.transform.localScale = new Vector3(HealthBar.transform.localScale.x,
        HealthBar.transform.localScale.y, (CurrentHealth / TotalHealth) * InitialHealthBarScale);
    }

    void OnCollisionEnter(Collision collision)
    {

        // After health reaches zero, later hits are ignored, so the end sequence runs only once.
        if (CurrentHealth <= 0)
        {
            return;
        }

        if (collision.gameObject.CompareTag("Bus"))
        {
            Debug.Log("Colliding Car With " + collision.gameObject.name);

            foreach (ContactPoint contact in collision.contacts)
            {
                Debug.DrawRay(contact.point, contact.normal, Color.white);
            }

            // Example: 30 health hit at a relative speed of 40 drops to -10, and the step below
            // clamps it to 0.
            CurrentHealth -= collision.relativeVelocity.magnitude;

            print("current Health bar is " + CurrentHealth);


            if (CurrentHealth <= 0)
            {
                GameObject.Find("OpponentCar").GetComponent<SWS.splineMove>().ChangeSpeed(0f);
                // Clamped so the bar scales to zero rather than flipping negative.
                CurrentHealth = 0;
                gameObject.SendMessage("DisbaleAI");
                GameCompleteCamera.SetActive(true);
            }

            SynchUI();
        }
    }

    private void ShowGameCompletedObjects()
    {
        gameCompleteDoneAnimations.SetActive(true);
        GameObject gameCompleteCamera = GameObject.Find("GamePlayEndCamera");
       
        gameCompleteCamera.transform.position = OpponentGameCompleteCameraPosition.transform.position;
        // Pitch is fixed at 20 degrees, and yaw and roll come from the marker.
        gameCompleteCamera.transform.rotation = Quaternion.Euler(20, OpponentGameCompleteCameraPosition.transform.eulerAngles.y, OpponentGameCompleteCameraPosition.transform.eulerAngles.z);
    }
    private void ScheduleGameCompleteDialog()
    {
        // The method is called by name after 4 seconds, so renaming ShowGameCompleteDialog breaks
        // this call without a compile error.
        Invoke("ShowGameCompleteDialog", 4f);
    }

    private void ShowGameCompleteDialog()
    {
        gameCompleteDialog.SetActive(true);
    }

 
}
