/*
 * When pressed, plays a click and opens a fixed external web page.
 */
using UnityEngine;

public class TwitterController : MonoBehaviour {
	public void OnPress(bool isDown) {
		if (isDown) {
			SoundManager.PlaySFX("click");
			Application.OpenURL("http://www.twitter.com/bririvex");
		}
	}
}
