/*
 * At start it scales the GUITexture's pixelInset, using Utils.getX for x and width and Utils.getY
 * for y and height.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {
	private GUITexture texture;

	void Start () {
		texture = transform.GetComponent<GUITexture> ();
		texture.pixelInset = new Rect(Utils.getX(texture.pixelInset.x),
		                              Utils.getY(texture.pixelInset.y),
		                              Utils.getX(texture.pixelInset.width),
		                              Utils.getY(texture.pixelInset.height));
	}

}
