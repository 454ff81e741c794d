/*
 * Moves this object one unit for each arrow-key press and, every frame, places the background at
 * 0.8 of its x and y, so the background trails behind it as a parallax layer.
 */
using UnityEngine;

public class ParallaxCamera : MonoBehaviour {
	
	public GameObject background;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		Vector3 position = gameObject.transform.position;
		
		// GetKeyDown is true only on the frame a key goes down, and the else-if chain applies at
		// most one arrow per frame.
		if(Input.GetKeyDown(KeyCode.UpArrow)) {
			position.y = position.y + 1.0f;
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow)) {
			position.y = position.y - 1.0f;
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			position.x = position.x - 1.0f;
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow)) {
			position.x = position.x + 1.0f;
		}
		
		gameObject.transform.position = position;
		
		// The background stays at z 5; with this object at x 10, y -5 it is placed at x 8, y -4.
		Vector3 backgroundPosition = new Vector3(0.0f, 0.0f, 5.0f);
		backgroundPosition.x = position.x * 0.8f;
		backgroundPosition.y = position.y * 0.8f;
		
		background.transform.position = backgroundPosition;
	}
}
