/*
 * Moves this object horizontally so it sits xOffset units to the right of the object tagged
 * "BottomLeftPosition", keeping its own y and z.
 */
using UnityEngine;

public class LeftAlignController : MonoBehaviour
{
	Transform bottomLeftPosition;
	public float xOffset = 32;

	void Start()
	{
		GameObject tempObj = GameObject.FindWithTag("BottomLeftPosition");
		if (tempObj != null) 
		{
			bottomLeftPosition = tempObj.GetComponent<Transform>();
		}

		if (bottomLeftPosition == null)
		{
			Debug.Log("Cannot find 'Transform' script");
		}

		// With the anchor at local x −300 and xOffset 32, this object is placed at x −268.
		gameObject.transform.localPosition = new Vector3(bottomLeftPosition.localPosition.x + xOffset, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
	}

}
