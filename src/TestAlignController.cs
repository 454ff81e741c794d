/*
 * At start, moves this object to upperLeft's local position plus the offsets, keeping z; it stays
 * put when upperLeft is unset.
 */
using UnityEngine;

public class TestAlignController : MonoBehaviour {
	public GameObject upperLeft;
	public float xOffset;
	public float yOffset;


	// Use this for initialization
	void Start () {
		if(upperLeft != null)
		{
			this.gameObject.transform.localPosition = new Vector3(upperLeft.transform.localPosition.x + xOffset, upperLeft.transform.localPosition.y + yOffset, this.gameObject.transform.localPosition.z);
		}
	}
	
}
