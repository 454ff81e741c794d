/*
 * Rotates this object about z at spinDelta degrees per second. The other callbacks are empty.
 */
using UnityEngine;

public class SpinController : MonoBehaviour {
	
	public float spinDelta = 4.0f;
	
	// Use this for initialization
	void Start () {
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
	/// </summary>
	void FixedUpdate () {
		gameObject.transform.Rotate(0, 0, spinDelta * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider other) {
	}
}
