/*
 * At start, spins the planet about Z at spinVelocity times direction, moves it onto z = 0, and
 * puts it and its direct children on one of three layers chosen at random.
 */
using UnityEngine;

public class BluePlanetController : MonoBehaviour {
	public float spinVelocity = 4f;
	public int direction = 1;

	// Use this for initialization
	void Start () {
		rigidbody.angularVelocity = new Vector3(0, 0, spinVelocity*direction);
		Vector3 position = gameObject.transform.position;
		position.z = 0;
		gameObject.transform.position = position;

		// Integer Random.Range excludes its upper bound, so randomLayer is 0, 1 or 2 and the
		// switch covers every case.
		int randomLayer = Random.Range(0, 3);
		switch (randomLayer){
		case 0:
			gameObject.layer = LayerMask.NameToLayer("Blue");
			break;
		case 1:
			gameObject.layer = LayerMask.NameToLayer("Blue2");
			break;
		case 2:
			gameObject.layer = LayerMask.NameToLayer("Blue3");
			break;
		}

		foreach (Transform child in transform){
			child.gameObject.layer = gameObject.layer;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate (){
		
	}

	void OnTriggerEnter(Collider other){
	}
}
