using UnityEngine;

public class GameControllerGDC : MonoBehaviour {
	public GameObject planet;
	public GameObject player;
	public GameObject coin;
	public Camera gameCamera;
	
	private int numPlanets = 0;
	private int numCoins = 0;
	private int coinsCaptured = 0;
	
	// Use this for initialization
	void Start () {
		LeanTween.addListener(gameObject, (int)EventTypes.COIN, CaptureCoin);

		// These loops only count objects; both "Coin" and "SequenceCoin" tagged objects add to
		// numCoins.
		GameObject[] planets = GameObject.FindGameObjectsWithTag("Planet");
		for(int i=0; i<planets.Length; i++) {
			numPlanets++;
		}
			
		GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
		for(int i=0; i<coins.Length; i++) {
			numCoins++;
		}
		
		GameObject[] sCoins = GameObject.FindGameObjectsWithTag("SequenceCoin");
		for(int i=0; i<sCoins.Length; i++) {
			numCoins++;
		}
		
	}
	
	public void CaptureCoin(LTEvent e) {
		coinsCaptured++;
		
		// Because the test is >=, every capture past the total sends LEVELCOMPLETE again, and with
		// zero coins the first capture sends it.
		if(coinsCaptured >= numCoins) {
			LeanTween.dispatchEvent((int)EventTypes.LEVELCOMPLETE);
		}
	}
}
