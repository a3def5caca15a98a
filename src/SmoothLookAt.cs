using UnityEngine;

public class SmoothLookAt : MonoBehaviour {

    public GameObject Target;  

	// Use this for initialization
    void Start()
    {
        // Only searches when nothing was assigned; without an Opponent-tagged object, Update does
        // nothing.
        if (Target == null)
        {
            Target = GameObject.FindGameObjectWithTag("Opponent");
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (Target)
        {
            gameObject.transform.LookAt(Target.transform.position);
        }
    }

}
