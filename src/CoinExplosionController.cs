using UnityEngine;

public class CoinExplosionController : MonoBehaviour {
	public AudioSource hitSound;
	
	// Use this for initialization
	void Start () {
		hitSound.Play ();
		
		LeanTween.alpha(gameObject, 0.0f, 0.2f);
		LeanTween.scale(gameObject, new Vector3(0.5f, 3.0f, 1.0f), 0.2f);
		// Destroy uses the same 0.2 s as the tweens, so the object is removed as the fade ends.
		Destroy(gameObject, 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
