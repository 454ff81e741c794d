/*
 * Fades the end scene in and counts completed time achievements for worlds 0-4, phases 1-6 and
 * levels 1-55. It then shows the end label after 2 seconds and the achievements label after 3.
 */
using UnityEngine;
using System.Collections;

public class EndController : MonoBehaviour {
	public UILabel theEnd;
	public UILabel achievements;

	// Use this for initialization
	void Start () {
		Fader.Instance.FadeOut(1.0f);
		StartCoroutine(FadeInEnd(2.0f));

		int numTimeAchievementsComplete = 0;
		for (int world = 0; world <= 4; world++){
			for (int phase = 1; phase <= 6; phase++){
				for (int level = 1; level <= 55; level++){
					if (GameState.Instance.IsTimeAchievementComplete(world, phase, level)){
						numTimeAchievementsComplete ++;
					}
				}
			}
		}

		// At 60 or more, the achievements label text is replaced; below that, it keeps whatever
		// text it already has.
		if (numTimeAchievementsComplete >= 60){
			achievements.text = "Thank you for playing!";
		}

		StartCoroutine(FadeInAchievements(3.0f));
	}

	IEnumerator FadeInEnd(float waitTime){
		yield return new WaitForSeconds(waitTime);
		TweenAlpha.Begin(theEnd.gameObject, 2f, 1f);
	}

	IEnumerator FadeInAchievements(float waitTime){
		yield return new WaitForSeconds(waitTime);
		TweenAlpha.Begin(achievements.gameObject, 2f, 1f);
	}
}
