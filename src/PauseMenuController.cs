/*
 * Hides the pause menu at start by turning off the home, restart and resume button colliders and
 * parking those buttons, the pause message and the plane at z -1001. The pause and jump buttons
 * are held but not moved here, and the end-of-game menu reads pauseButton through this component.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour {
	public GameObject homeButton;
	public GameObject pauseButton;
	public GameObject jumpButton;
	public GameObject restartButton;
	public GameObject resumeButton;
	public GameObject pauseMessage;
	public GameObject plane;
	
	// Use this for initialization
	void Start () {
		homeButton.collider.enabled = false;
		restartButton.collider.enabled = false;
		resumeButton.collider.enabled = false;
		
		// The x values -3, 0 and 3 keep the three parked buttons apart.
		homeButton.transform.position = new Vector3(-3.0f, 0.0f, -1001.0f);
		restartButton.transform.position = new Vector3(0.0f, 0.0f, -1001.0f);
		resumeButton.transform.position = new Vector3(3.0f, 0.0f, -1001.0f);
		
		pauseMessage.transform.position = new Vector3(0.0f, 0.0f, -1001.0f);
		
		plane.transform.position = new Vector3(0.0f, 0.0f, -1001.0f);
	}
}
