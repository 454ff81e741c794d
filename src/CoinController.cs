/*
 * At start, gives each coin two randomly turned burst children that spin in opposite directions,
 * and a slightly random size. When a collider enters its trigger, it spawns explosion and cloud
 * effects at the coin's spot, dispatches a COIN event and deactivates the coin.
 */
using UnityEngine;

public class CoinController : MonoBehaviour {
	public GameObject coinExplosion;
	public GameObject coinCloud;
	public GameObject coinBurst1;
	public GameObject coinBurst2;

	private GameObject burst1;
	private GameObject burst2;
	private float burst1Speed;
	private float burst2Speed;

	// Use this for initialization
	void Start () {
		Vector3 position = gameObject.transform.position;
		position.z = 0;
		gameObject.transform.position = position;

		SphereCollider sphereCollider = transform.GetComponent<SphereCollider>();
		sphereCollider.radius = 0.155f;

		burst1 = Instantiate(coinBurst1) as GameObject;
		burst1.transform.parent = gameObject.transform;
		burst1.transform.localRotation = Quaternion.identity;
		burst1.transform.localPosition = Vector3.zero;
		burst1.transform.localScale = Vector3.one;
		burst1.transform.Rotate(0, 0, Random.Range(0.0f, 180.0f));
		// burst1 spins at +15 to +35 degrees per second about Z and burst2 at -5 to -10, so the
		// two turn opposite ways.
		burst1Speed = Random.Range(15.0f, 35.0f);

		burst2 = Instantiate(coinBurst2) as GameObject;
		burst2.transform.parent = gameObject.transform;
		burst2.transform.localRotation = Quaternion.identity;
		burst2.transform.localPosition = Vector3.zero;
		burst2.transform.localScale = Vector3.one;
		burst2.transform.Rotate(0, 0, Random.Range(0.0f, 180.0f));
		burst2Speed = -1.0f * Random.Range(5.0f, 10.0f);

		Vector3 origScale = gameObject.transform.localScale;
		// The uniform scale is taken from the original x scale up to 15% above it; with x = 1 it
		// falls between 1 and 1.15, and y and z get the same value.
		float newXYZ = Random.Range(1*origScale.x, 1.15f*origScale.x);
		gameObject.transform.localScale = new Vector3(newXYZ,newXYZ,newXYZ); 
	}

	void OnTriggerEnter(Collider other){
		// The collider is turned off before anything else, so the coin stops taking trigger
		// contacts once it is captured.
		collider.enabled = false;
		collider.isTrigger = false;

		GameObject coinExplode = Instantiate(coinExplosion) as GameObject;
		Vector3 explosionPosition = gameObject.transform.position;
		// The effects sit at z = 10, while Start keeps the coin itself at z = 0.
		explosionPosition.z = 10;
		coinExplode.transform.position = explosionPosition;

		GameObject coinClouds = Instantiate(coinCloud) as GameObject;
		Vector3 coinPosition = gameObject.transform.position;
		coinPosition.z = 10;
		coinClouds.transform.position = coinPosition;

		LeanTween.dispatchEvent((int)EventTypes.COIN);

		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Multiplying by deltaTime makes the random speeds degrees per second, whatever the frame
		// rate.
		burst1.transform.Rotate(0, 0, burst1Speed * Time.deltaTime);
		burst2.transform.Rotate(0, 0, burst2Speed * Time.deltaTime);
	}
}
