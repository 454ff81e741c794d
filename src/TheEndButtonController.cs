/*
 * When pressed, plays a click, starts a one-second fade through Fader, and hands it the LoadLevel
 * coroutine, which loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class TheEndButtonController : MonoBehaviour {
	
    public void OnPress(bool isDown) {
        if (isDown) {
            SoundManager.PlaySFX("click");
            Fader.Instance.FadeIn(1.0f).StartCoroutine(this, LoadLevel());
        }
    }
    
    public static IEnumerator LoadLevel(){
        // A zero-second wait still yields, so the scene load runs on a later frame and not inside
        // the press handler.
        yield return new WaitForSeconds(0.0f);
        Application.LoadLevel("MainMenu");
    }
}
