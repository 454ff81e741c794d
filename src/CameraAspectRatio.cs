/*
 * Sets the orthographic size once at start, scaled by 1.775 over the screen's width-to-height
 * ratio.
 */
using UnityEngine;

public class CameraAspectRatio : MonoBehaviour {
	public float defaultSize = 1.0F;

	// Use this for initialization
	void Start (){
		gameObject.camera.orthographicSize = defaultSize * (1.775f/((float)Screen.width / (float)Screen.height));
	}
}
