using UnityEngine;

/// <summary>
/// Only stores a bus transform assigned in the inspector. Start does nothing.
/// </summary>
public class MapCameraScript : MonoBehaviour {
	public Transform bus;

	// Use this for initialization
	void Start () {
	
	}

}
