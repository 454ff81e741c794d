/*
 * Drives one coin of an ordered sequence. At start it flattens itself to z 0, sets its collider
 * radius to 0.155, hides its own sprite, and builds a green and a red child coin, each with two
 * spinning burst children. ActivateGreen and ActivateRed show one colour and hide the other, then
 * after a random delay of up to 0.25 s play a sound and spawn a flare that shrinks and fades over
 * 0.15 s. Deactivate hides both colours and spawns an explosion and a cloud at z 10. Update spins
 * the four bursts, so the Init methods must have run before the first frame.
 */
using UnityEngine;
using System.Collections;

public class SequenceCoinController : MonoBehaviour {
	public  GameObject greenPrefab;
	public  GameObject redPrefab;
	public  GameObject greenBurst1Prefab;
	public  GameObject redBurst1Prefab;
	public  GameObject whiteBurst2Prefab;
	
	public GameObject greenFlarePrefab;
	public GameObject redFlarePrefab;
	
	public GameObject coinExplosion;
	public GameObject coinCloud;
	
	private GameObject greenCoin;
	private GameObject greenBurst1;
	private GameObject greenBurst2;
	private float greenBurst1Speed;
	private float greenBurst2Speed;
	
	private GameObject redCoin;
	private GameObject redBurst1;
	private GameObject redBurst2;
	private float redBurst1Speed;
	private float redBurst2Speed;
	
	/// <summary>
	/// The coin's index in the sequence. SequenceController.Reset overwrites it with the coin's
	/// array slot, and Hit compares it with the current step.
	/// </summary>
	public int position;
	
	// Use this for initialization
	void Start () {
		Vector3 newPosition = gameObject.transform.position;
		newPosition.z = 0.0f;
		gameObject.transform.position = newPosition;
		
		// Needs a SphereCollider and a SpriteRenderer on this object. With the sprite hidden, what
		// shows on screen is the coloured children built below.
		SphereCollider collider = transform.GetComponent<SphereCollider>();
		collider.radius = 0.155f;
		
		SpriteRenderer spriteRenderer = transform.GetComponent<SpriteRenderer>();
		spriteRenderer.enabled = false;
		
		InitGreen();
		InitRed();
	}
	
	/// <summary>
	/// The null check makes this body run only once, so ActivateGreen and ActivateRed can call it
	/// every time without stacking duplicate children. Identity rotation, zero local position and
	/// unit scale place the child exactly on this object.
	/// </summary>
	private void InitGreen() {
		if(greenCoin == null) {
			greenCoin = Instantiate(greenPrefab) as GameObject;
			greenCoin.transform.parent = gameObject.transform;
			greenCoin.transform.localRotation = Quaternion.identity;
			greenCoin.transform.localPosition = Vector3.zero;
			greenCoin.transform.localScale = Vector3.one;
			
			greenBurst1 = Instantiate(greenBurst1Prefab) as GameObject;
			greenBurst1.transform.parent = greenCoin.transform;
			greenBurst1.transform.localRotation = Quaternion.identity;
			greenBurst1.transform.localPosition = Vector3.zero;
			greenBurst1.transform.localScale = Vector3.one;
			// Each burst starts at a random angle from 0 to 180 degrees. The first spins forward
			// at 15 to 35 degrees per second and the white second one backward at 5 to 10, so the
			// two layers turn against each other.
			greenBurst1.transform.Rotate(0, 0, Random.Range(0f, 180f));
			greenBurst1Speed = Random.Range(15f,35f);
			
			greenBurst2 = Instantiate(whiteBurst2Prefab) as GameObject;
			greenBurst2.transform.parent = greenCoin.transform;
			greenBurst2.transform.localRotation = Quaternion.identity;
			greenBurst2.transform.localPosition = Vector3.zero;
			greenBurst2.transform.localScale = Vector3.one;
			greenBurst2.transform.Rotate(0, 0, Random.Range(0f, 180f));
			greenBurst2Speed = -1.0f * Random.Range(5f,10f);
		}
	}
	
	/// <summary>
	/// Mirrors InitGreen for the red coin and reuses the white burst prefab for its second layer.
	/// </summary>
	private void InitRed() {
		if(redCoin == null) {
			redCoin = Instantiate(redPrefab) as GameObject;
			redCoin.transform.parent = gameObject.transform;
			redCoin.transform.localRotation = Quaternion.identity;
			redCoin.transform.localPosition = Vector3.zero;
			redCoin.transform.localScale = Vector3.one;
			
			redBurst1 = Instantiate(redBurst1Prefab) as GameObject;
			redBurst1.transform.parent = redCoin.transform;
			redBurst1.transform.localRotation = Quaternion.identity;
			redBurst1.transform.localPosition = Vector3.zero;
			redBurst1.transform.localScale = Vector3.one;
			redBurst1.transform.Rotate(0, 0, Random.Range(0f, 180f));
			redBurst1Speed = Random.Range(15f,35f);
			
			redBurst2 = Instantiate(whiteBurst2Prefab) as GameObject;
			redBurst2.transform.parent = redCoin.transform;
			redBurst2.transform.localRotation = Quaternion.identity;
			redBurst2.transform.localPosition = Vector3.zero;
			redBurst2.transform.localScale = Vector3.one;
			redBurst2.transform.Rotate(0, 0, Random.Range(0f, 180f));
			redBurst2Speed = -1.0f * Random.Range(5f,10f);
		}
	}
	
	/// <summary>
	/// Calling both Init methods first covers a call that arrives before this object's Start has
	/// run, for example one made from another object's Start.
	/// </summary>
	public void ActivateGreen() {
		InitGreen();
		InitRed();
		
		greenCoin.SetActive(true);
		redCoin.SetActive(false);
		// The random delay of 0 to 0.25 s spreads out the flares of coins activated together, as
		// in a reset, over up to a quarter second.
		StartCoroutine(ShowGreenFlare(Random.Range(0.0f, 0.25f)));
	}
	
	public void ActivateRed() {
		InitGreen();
		InitRed();
		
		greenCoin.SetActive(false);
		redCoin.SetActive(true);
		StartCoroutine(ShowRedFlare(Random.Range(0.0f, 0.25f)));
	}
	
	/// <summary>
	/// Reads the coin fields directly, so the Init methods must have run. Both effects are placed
	/// at z 10, behind the coin at z 0.
	/// </summary>
	public void Deactivate() {
		greenCoin.SetActive(false);
		redCoin.SetActive(false);
		
		GameObject effect = Instantiate(coinExplosion) as GameObject;
		
		Vector3 explosionPosition = gameObject.transform.position;
		explosionPosition.z = 10.0f;
		effect.transform.position = explosionPosition;
		
		GameObject cloud = Instantiate(coinCloud) as GameObject;
		
		Vector3 cloudPosition = gameObject.transform.position;
		cloudPosition.z = 10.0f;
		cloud.transform.position = cloudPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Multiplying by deltaTime turns the speeds into degrees per second. With timeScale at 0,
		// deltaTime is 0 and the bursts stop.
		greenBurst1.transform.Rotate(0, 0, greenBurst1Speed * Time.deltaTime);
		greenBurst2.transform.Rotate(0, 0, greenBurst2Speed * Time.deltaTime);
		redBurst1.transform.Rotate(0, 0, redBurst1Speed * Time.deltaTime);
		redBurst2.transform.Rotate(0, 0, redBurst2Speed * Time.deltaTime);
	}
	
	/// <summary>
	/// Waits the given delay and plays the redstar sound. It then spawns a flare at this coin's x
	/// and y with z -5, in front of the coin, and tweens it to a quarter of its scale and zero
	/// alpha over 0.15 s.
	/// </summary>
	IEnumerator ShowRedFlare(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		SoundManager.PlaySFX("redstar");
		
		GameObject redFlare = Instantiate(redFlarePrefab) as GameObject;
		Vector3 redFlarePos = gameObject.transform.position;
		redFlarePos.z = -5.0f;
		redFlare.transform.position = redFlarePos;
		LeanTween.scale(redFlare, new Vector3(0.25f, 0.25f, 0.25f), 0.15f);
		LeanTween.alpha(redFlare, 0.0f, 0.15f);
	}
	
	/// <summary>
	/// Works like ShowRedFlare but uses the greenstar sound and the green flare prefab.
	/// </summary>
	IEnumerator ShowGreenFlare(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		SoundManager.PlaySFX("greenstar");
		
		GameObject greenFlare = Instantiate(greenFlarePrefab) as GameObject;
		Vector3 greenFlarePos = gameObject.transform.position;
		greenFlarePos.z = -5.0f;
		greenFlare.transform.position = greenFlarePos;
		LeanTween.scale(greenFlare, new Vector3(0.25f, 0.25f, 0.25f), 0.15f);
		LeanTween.alpha(greenFlare, 0.0f, 0.15f);
	}
}
