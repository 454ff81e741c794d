using UnityEngine;
using System.Collections;

/// <summary>
/// Black overlay kept across scene loads: it fades out as a scene starts and in before the next
/// one loads.
/// </summary>
public class Fader : MonoBehaviour {
	public static Fader Instance{ get; private set; }

	private LTDescr fade;

	void Awake () {
		// A second copy, from loading MainMenu again, destroys itself as GameState's does.
		if (Instance != null && Instance != this){
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void FadeOut (float time){
		fade = LeanTween.alpha(gameObject, 0f, time);
	}

	public Fader FadeIn (float time){
		fade = LeanTween.alpha(gameObject, 1f, time);
		return this;
	}

	/// <summary>
	/// Starts routine on owner once the last fade has ended.
	/// </summary>
	public void StartCoroutine (MonoBehaviour owner, IEnumerator routine){
		fade.setOnComplete(() => owner.StartCoroutine(routine));
	}
}
