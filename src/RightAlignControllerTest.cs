/*
 * Places this object at start relative to the transform tagged TopRightPosition, stepping in by
 * the offsets.
 */
using UnityEngine;

public class RightAlignControllerTest : MonoBehaviour {
	private Transform topRightPosition;
	public float xOffset = 32;
	public float yOffset = 32;
	
	// Use this for initialization
	void Start () 
	{
		
		GameObject topRightPositionObject = GameObject.FindWithTag("TopRightPosition");
		if(topRightPositionObject != null)
		{
			topRightPosition = topRightPositionObject.GetComponent<Transform>();
		}
		if(topRightPosition == null)
		{
			Debug.Log ("Cannot find 'Transform' script");
		}
		
		// The y result is negated: with top-right at (480,320) and offsets of 32, the position
		// becomes (448,-288), keeping z.
		this.gameObject.transform.localPosition = new Vector3(topRightPosition.localPosition.x - xOffset, -1 * (topRightPosition.localPosition.y - yOffset), this.gameObject.transform.localPosition.z);
		
	}
}
