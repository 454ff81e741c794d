/*
 * When an NGUI press goes down, plays a click and toggles the game's sound-effects setting.
 */
using UnityEngine;

public class SoundEffectsController : MonoBehaviour {
	void OnPress(bool isPressed) {
		if (isPressed) {
			SoundManager.PlaySFX("click");
			GameState.Instance.ToggleEffects();
		}
	}
}
