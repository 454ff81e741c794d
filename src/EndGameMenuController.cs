/*
 * Listens for level-complete and level-failed events and, on either one, freezes game time and
 * moves the home and restart buttons, the matching end message and a backing plane to visible
 * positions. Start parks every element at z -1001 and turns the button colliders off, so they stay
 * out of view and cannot be clicked until an event arrives. Both handlers also move the pause
 * button of the PauseMenu-tagged object to y 1001, keeping its x and z. Start has to run before
 * either event, because the handlers use the pause controller it looks up.
 */
using UnityEngine;

/// <summary>
/// Shows the end menu when LEVELCOMPLETE or LEVELFAILED arrives.
/// </summary>
public class EndGameMenuController : MonoBehaviour {
	public GameObject homeButton;
	public GameObject restartButton;
	public GameObject endMessageFailed;
	public GameObject endMessageCompleted;
	public GameObject plane;
	
	PauseMenuController pauseMenuController;
	
	// Use this for initialization
	void Start () {
		LeanTween.addListener(gameObject, (int)EventTypes.LEVELCOMPLETE, LevelCompleted);
		LeanTween.addListener(gameObject, (int)EventTypes.LEVELFAILED, LevelFailed);
		
		homeButton.collider.enabled = false;
		restartButton.collider.enabled = false;
		
		homeButton.transform.position = new Vector3(0.0f, 0.0f, -1001.0f);
		restartButton.transform.position = new Vector3(0.0f, 0.0f, -1001.0f);
		
		endMessageFailed.transform.position = new Vector3(0.0f, 0.0f, -1001.0f);
		endMessageCompleted.transform.position = new Vector3(0.0f, 0.0f, -1001.0f);
		
		plane.transform.position = new Vector3(0.0f, 0.0f, -1001.0f);
		
		// FindWithTag needs an object tagged PauseMenu that carries a PauseMenuController, because
		// both handlers read pauseButton through it.
		GameObject go = GameObject.FindWithTag("PauseMenu");
		pauseMenuController = go.GetComponent<PauseMenuController>();
	}
	
	public void LevelFailed(LTEvent e) {
		// A timeScale of zero freezes scaled time, so physics and anything moved by Time.deltaTime
		// stops while the menu is up.
		Time.timeScale = 0.0f;
		
		homeButton.collider.enabled = true;
		restartButton.collider.enabled = true;
		
		homeButton.transform.position = new Vector3(-2.0f, -0.7f, -40.0f);
		restartButton.transform.position = new Vector3(2.0f, -0.7f, -40.0f);	
		endMessageFailed.transform.position = new Vector3(0.0f, 1.3f, -40.0f);
		
		plane.transform.position = new Vector3(0.0f, 0.0f, 1.0f);
		
		pauseMenuController.pauseButton.transform.position = new Vector3(pauseMenuController.pauseButton.transform.position.x,1001.0f,pauseMenuController.pauseButton.transform.position.z);
	}
	
	public void LevelCompleted(LTEvent e) {
		Time.timeScale = 0.0f;
		
		homeButton.collider.enabled = true;
		restartButton.collider.enabled = true;
		
		homeButton.transform.position = new Vector3(-2.0f, -0.7f, -40.0f);
		restartButton.transform.position = new Vector3(2.0f, -0.7f, -40.0f);	
		endMessageCompleted.transform.position = new Vector3(0.0f, 1.3f, -40.0f);
		
		plane.transform.position = new Vector3(0.0f, 0.0f, 1.0f);
		
		pauseMenuController.pauseButton.transform.position = new Vector3(pauseMenuController.pauseButton.transform.position.x,1001.0f,pauseMenuController.pauseButton.transform.position.z);
	}
}
