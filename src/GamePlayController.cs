/*
 * Drives the driving HUD and the radio voice lines. Each frame, Update copies speed and gear from
 * RccInput into the two texts and turns the needle. With a 1-in-10000 roll it also asks
 * PlayRandomRadioVoice for a clip, which only plays once LastPlayedTime passes five seconds. Start
 * turns on the environment, adds the AudioSource and plays one random start clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{

    public GameObject ArrowControls;
    public GameObject SteeringControls;
    public GameObject RccController;

    public RCC_DashboardInputs RccInput;


     public AudioClip[] GameStartRadioClips;
     public float LastPlayedTime;
   public AudioSource Sound;


   public Text speedText;
   public Text greatText;
   public GameObject speedNeedle;



    public GameObject enviroment;

    void Start()
    {
        enviroment.SetActive(true);
        Sound = gameObject.AddComponent<AudioSource>(); 
      PlayRandomRadioVoice();
        int RandomIndex = Random.Range(0, GameStartRadioClips.Length);
        Sound.clip = GameStartRadioClips[RandomIndex];
        Sound.Play();

    }

    public void Update()
    {
        Application.targetFrameRate =300;
        speedText.text = RccInput.KMH.ToString();
        greatText.text = RccInput.Gear.ToString();
        // Negative Z turns the needle clockwise one degree per km/h, so 90 km/h gives -90 degrees.
        speedNeedle.transform.rotation = Quaternion.Euler(0,0,-RccInput.KMH);
        LastPlayedTime += Time.deltaTime;
        // The integer Range excludes its maximum, so chance runs 0 to 9999.
        int chance = Random.Range(0,10000);
        if (chance == 10)
        {
            Debug.Log("I Am On Lucky Guy");
            PlayRandomRadioVoice();
        }
    }
    public void PlayRandomRadioVoice()
    {
        if (LastPlayedTime > 5.0f)
        {
            LastPlayedTime = 0;
            int RandomIndex = Random.Range(0, GameStartRadioClips.Length);
            Sound.clip = GameStartRadioClips[RandomIndex];
            Sound.Play();
        }

    }
    /// <summary>
    /// Passing true selects arrow controls by turning off steering-wheel steering; false turns it
    /// back on.
    /// </summary>
    public void SelectArrowControls(bool value)
    {
        if(value)
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        
        if(!value)
        RCC_Settings.instance.useSteeringWheelForSteering = true;
       
    }

   
}
