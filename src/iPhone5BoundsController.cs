using UnityEngine;

public class iPhone5BoundsController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The object is disabled as soon as play starts.
		gameObject.SetActive(false);
	}
	
	void OnDestroy () {
		gameObject.SetActive(true);
	}
}
