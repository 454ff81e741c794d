using UnityEngine;

public class RedPlanetController : MonoBehaviour {
	/// <summary>
	/// Multiplies spinVelocity. 0 gives no spin, and a negative value reverses it.
	/// </summary>
	public int direction = 0;	// spin clockwise or counter clockwise
	public float spinVelocity = 4f;

	// Use this for initialization
	void Start () {
		// Set the angular velocity of the red planet so that it has a slowly spinning effect.
		this.rigidbody.angularVelocity = new Vector3(0f, 0f, spinVelocity * direction);


		// Keeps the planet on the z = 0 play plane.
		Vector3 newPosition = this.gameObject.transform.position;
		newPosition.z = 0;
		this.gameObject.transform.position = newPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate()
	{	

	}

	/// <summary>
	/// Any trigger entering this hazard ends the game.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		LeanTween.dispatchEvent(EventKey.GAME_OVER);
	}

}
