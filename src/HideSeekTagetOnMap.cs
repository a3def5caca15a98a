/*
 * Blinks the target on the map: every two seconds the coroutine flips it between active and
 * inactive, then starts a fresh copy of itself, so the cycle never stops.
 */
using UnityEngine;
using System.Collections;

public class HideSeekTagetOnMap : MonoBehaviour {
    public GameObject target;
    bool hide = false;
	// Use this for initialization
	void Start () {
        hide = false;
        StartCoroutine("showTargetOnMap");
	}
	
	IEnumerator showTargetOnMap()
    {
        yield return new WaitForSeconds(2.0f);

        if (!hide)
        {
            target.SetActive(true);
            hide = true;
        }
        else
        {
            target.SetActive(false);
            hide = false;
        }
        StartCoroutine("showTargetOnMap");
    }

}
