using UnityEngine;

public class CoinRingController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
		// Fades out in 0.1s and is destroyed at 0.11s, before the 0.2s scale ends.
		LeanTween.alpha(gameObject, 0.0f, 0.1f);
		LeanTween.scale(gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.2f);
		Destroy(gameObject, 0.11f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
