using UnityEngine;

public class StartGameController : MonoBehaviour {

	public GameObject startButton;	// The UIText used to display the "start game" message
	public GameObject tapToBeginMessage;
	public GameObject instructionsMessage;
	public GameObject plane;	// The GameObject which holds all the other GameObjects.
	private PauseMenuController pauseMenuController;

	// Use this for initialization
	void Start () {
		// Freezes time, physics and the player's time-limit check until something restores
		// timeScale.
		Time.timeScale = 0;
		GameObject thePauseMenu = GameObject.FindWithTag("PauseMenu");

		pauseMenuController = thePauseMenu.GetComponent<PauseMenuController>();

		// Only z changes, to -1001. x and y stay as placed.
		pauseMenuController.pauseButton.transform.position = new Vector3(pauseMenuController.pauseButton.transform.position.x , pauseMenuController.pauseButton.transform.position.y, -1001);
	}
}
