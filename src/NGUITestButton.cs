/*
 * Writes a console line for each press, release, hover-in, hover-out and double-click message that
 * NGUI sends to this object.
 */
using UnityEngine;

public class NGUITestButton : MonoBehaviour {
	void OnPress(bool pressed){
		if(pressed){
			Debug.Log("NGUI Test Button -- PRESSED");
		}
		else{
			Debug.Log("NGUI Test Button -- RELEASED");
		}
	}
	
	void OnHover(bool isOver){
		if(isOver){
			Debug.Log("NGUI Test Button -- OVER");
		}
		else{
			Debug.Log("NGUI Test Button -- OUT");
		}
	}
	
	void OnDoubleClick(){
		Debug.Log("NGUI Test Button -- DOUBLE CLICK");
	}
}
