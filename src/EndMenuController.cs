/*
 * Fades the end menu's three buttons, its background and three labels in over half a second, after
 * a quarter-second delay; the background only reaches alpha 20/255.
 */
using UnityEngine;

public class EndMenuController : MonoBehaviour {
	public UIButton menu;
	public UIButton reset;
	public UIButton next;
	public GameObject background;
	public UILabel end;
	public UILabel level;
	public UILabel bestTime;

	public void FadeIn (){
		LeanTween.alpha(menu.gameObject, 1f, 0.5f).setDelay(0.25f);
		LeanTween.alpha(reset.gameObject, 1f, 0.5f).setDelay(0.25f);
		LeanTween.alpha(next.gameObject, 1f, 0.5f).setDelay(0.25f);
		LeanTween.alpha(background, 20f/255f, 0.5f).setDelay(0.25f);

		TweenAlpha.Begin(end.gameObject, 0.5f, 1.0f).delay = 0.25f;
		TweenAlpha.Begin(level.gameObject, 0.5f, 1.0f).delay = 0.25f;
		TweenAlpha.Begin(bestTime.gameObject, 0.5f, 1.0f).delay = 0.25f;
	}
}
