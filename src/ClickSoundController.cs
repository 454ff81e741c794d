/*
 * Plays the click sound when the object is pressed, not when it is released.
 */
using UnityEngine;

public class ClickSoundController : MonoBehaviour {

	void OnPress(bool isPressed){
		if (isPressed){
			SoundManager.PlaySFX("click");
		}
	}
}
