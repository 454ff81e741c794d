/*
 * Each frame, places the starfield and nebula backgrounds at fixed fractions of the camera's x and
 * y, so they trail it. On a RESET event in world 1, it replays the camera's position tween with
 * zero duration.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public GameObject starfield;
	public GameObject nebula;
	public float starfieldFactor = 0.8f;
	public float nebulaFactor = 0.5f;

	// Use this for initialization
	void Start (){
		LeanTween.addListener(gameObject, (int)EventTypes.RESET, UpdatePosition);
	}
	
	public void UpdatePosition (LTEvent e){
		if (GameState.Instance.currentWorld == 1){
			TweenPosition tween = gameObject.GetComponent<TweenPosition>();
			// Duration is set to 0 only for this replay and set back to 1 afterwards, so later
			// plays of the tween still animate.
			tween.duration = 0; 
			UIPlayTween playTween = gameObject.GetComponent<UIPlayTween>();
			playTween.Play(true);
			tween.duration = 1;
		} else if (GameState.Instance.currentWorld == 0){}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 cameraPosition = gameObject.transform.position;

		if (starfield != null){
			Vector3 sfPosition = starfield.transform.position;
			// With starfieldFactor 0.8, a camera at x = 10 puts the starfield at x = 8; each layer
			// keeps its own z.
			sfPosition.x = (cameraPosition.x * starfieldFactor);
			sfPosition.y = (cameraPosition.y * starfieldFactor);
			starfield.transform.position = sfPosition;
		}

		if (nebula != null){
			Vector3 nePosition = nebula.transform.position;
			nePosition.x = (cameraPosition.x * nebulaFactor);
			nePosition.y = (cameraPosition.y * nebulaFactor);
			nebula.transform.position = nePosition;
		}
	}
}
