/*
 * Makes a randomly rotated sprite grow from nothing to endScale while it fades from startAlpha to
 * clear over growthTime, repeating this forever after an initial delay.
 */
using UnityEngine;
using System.Collections;

public class GravityController : MonoBehaviour
{
	public float delay = 0;
	public float startAlpha = .6f;
	public float endScale = .45f;
	public float growthTime = 4.8f;

	void Start() 
	{
		gameObject.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 180f));

		StartCoroutine( StartAnim(endScale, growthTime, delay) );

		// The coroutine suspends at its first wait, so this reset sets zero scale and startAlpha
		// before any tween starts.
		ResetObject();   
	}

	void Update() 
	{

	}

	public void ResetObject()
	{
		gameObject.transform.localScale = new Vector3(0, 0, 0);
		LeanTween.alpha(gameObject, startAlpha, .01f);
	}

	IEnumerator StartAnim(float endScale, float growthTime, float delay)
	{
		yield return new WaitForSeconds(delay);

		// Each cycle's completion calls ResetObject, snapping scale and alpha back before the
		// repeat.
		LeanTween.scale(gameObject, new Vector3(endScale, endScale, endScale), growthTime).setOnComplete(ResetObject).setRepeat(-1);

		LeanTween.alpha(gameObject, 0, growthTime).setOnComplete(ResetObject).setRepeat(-1);
	}

	
}
