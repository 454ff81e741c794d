using UnityEngine;

/// <summary>
/// A planet for one landing: once the ball jumps off, it shrinks away and turns inactive.
/// </summary>
public class PurplePlanetController : MonoBehaviour {
	public void Shrink (){
		LeanTween.scale(gameObject, Vector3.zero, 0.5f).setOnComplete(Hide);
	}

	void Hide (){
		gameObject.SetActive(false);
	}
}
