/*
 * Runs an ordered coin sequence: coins must be hit in slot order. Each correct hit explodes that
 * coin and turns the next one green, and hitting the last one completes the run. Start packs the
 * assigned coin01 to coin10 slots into an array, then Reset numbers the coins by index and shows
 * the first as green and the rest as red. Hitting a coin ahead of the current step starts the
 * sequence over.
 */
using UnityEngine;

public class SequenceController : MonoBehaviour {
	public GameObject coin01;
	public GameObject coin02;
	public GameObject coin03;
	public GameObject coin04;
	public GameObject coin05;
	public GameObject coin06;
	public GameObject coin07;
	public GameObject coin08;
	public GameObject coin09;
	public GameObject coin10;
	
	private GameObject[] coins;
	
	private int currentCoin = 0;
	
	// Use this for initialization
	void Start () {
		// Counts the assigned slots so the array is sized exactly.
		int totalCoins = 0;
		if(coin01 != null) {
			totalCoins++;
		}
		if(coin02 != null) {
			totalCoins++;
		}
		if(coin03 != null) {
			totalCoins++;
		}
		if(coin04 != null) {
			totalCoins++;
		}
		if(coin05 != null) {
			totalCoins++;
		}
		if(coin06 != null) {
			totalCoins++;
		}
		if(coin07 != null) {
			totalCoins++;
		}
		if(coin08 != null) {
			totalCoins++;
		}
		if(coin09 != null) {
			totalCoins++;
		}
		if(coin10 != null) {
			totalCoins++;
		}
		
		coins = new GameObject[totalCoins];
		
		// Fills the array in the same slot order the count used, so gaps close up. With only slots
		// 01, 03 and 04 set, those coins land at indices 0, 1 and 2.
		int index = 0;
		if(coin01 != null) {
			coins[index] = coin01;
			index++;
		}
		if(coin02 != null) {
			coins[index] = coin02;
			index++;
		}
		if(coin03 != null) {
			coins[index] = coin03;
			index++;
		}
		if(coin04 != null) {
			coins[index] = coin04;
			index++;
		}
		if(coin05 != null) {
			coins[index] = coin05;
			index++;
		}
		if(coin06 != null) {
			coins[index] = coin06;
			index++;
		}
		if(coin07 != null) {
			coins[index] = coin07;
			index++;
		}
		if(coin08 != null) {
			coins[index] = coin08;
			index++;
		}
		if(coin09 != null) {
			coins[index] = coin09;
			index++;
		}
		if(coin10 != null) {
			coins[index] = coin10;
			index++;
		}
		
		Reset();
	}
	
	/// <summary>
	/// coinObject must carry a SequenceCoinController. A coin matching currentCoin advances the
	/// sequence. A coin further ahead resets it, unless the sequence has only one coin. A coin
	/// behind the current step is ignored.
	/// </summary>
	public void Hit(GameObject coinObject) {
		SequenceCoinController controller = coinObject.GetComponent<SequenceCoinController>();
		if (currentCoin == controller.position) {
			SoundManager.PlaySFX("greenstar");
			
			controller.Deactivate();
			
			// With three coins, hitting position 0 or 1 turns position+1 green. Hitting position 2
			// fails 2 < 2 and calls Finish.
			if(currentCoin < coins.Length-1) {
				SequenceCoinController nextController = coins[controller.position+1].GetComponent<SequenceCoinController>();
				nextController.ActivateGreen();
			}
			else if(currentCoin >= coins.Length-1) {
				Finish();
			}
			
			// After the last hit this equals coins.Length, so no position matches or exceeds it,
			// and further hits do nothing until Reset.
			currentCoin++;
			
		}
		else if(controller.position > currentCoin && coins.Length > 1) {
			Reset();
		}
	}
	
	/// <summary>
	/// Turns the completed run into COIN events, so the sequence counts toward a coin total only
	/// once it is finished in full.
	/// </summary>
	public void Finish() {
		for(int i=0; i<coins.Length; i++) {
			// Sends COIN once per coin, for example three times for a three-coin run.
			LeanTween.dispatchEvent((int)EventTypes.COIN);
		}
		Debug.Log("You got all the sequenced coins.");
	}
	
	/// <summary>
	/// Sets each coin's position from its array index, so the order comes from the slots and not
	/// from values stored on the coins. Coin 0 turns green and every other coin red, each with its
	/// flare.
	/// </summary>
	public void Reset() {
		currentCoin = 0;
		for(int i=0; i<coins.Length; i++) {
			SequenceCoinController controller = coins[i].GetComponent<SequenceCoinController>();
			controller.position = i;
			if(i == 0) {
				controller.ActivateGreen();
			}
			else {
				controller.ActivateRed();
			}
		}
	}
}
