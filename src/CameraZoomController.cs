/*
 * Plays the attached UIPlayTween forward whenever a ZOOM event is dispatched through LeanTween.
 */
using UnityEngine;

public class CameraZoomController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		LeanTween.addListener(gameObject, (int)EventTypes.ZOOM, PortalZoom);
	}
	
	public void PortalZoom (LTEvent e){
		UIPlayTween playTween = gameObject.GetComponent<UIPlayTween>();
		playTween.Play(true);
	}
}
