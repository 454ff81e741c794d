/*
 * Logs presses and drags, and on each drag moves this object up or down by the drag delta.
 */
using UnityEngine;

public class NGUITestMenuCamera : MonoBehaviour {
	void OnPress(bool pressed){
		Debug.Log("Pressed...");
	}
	
	void OnDrag(Vector2 delta){
		Debug.Log("Dragging...");
		
		Vector3 position = gameObject.transform.position;
		// Only the delta's y is applied, so sideways drags do not move the object.
		position.y = position.y + delta.y;
		gameObject.transform.position = position;
	}
}
