using UnityEngine;

/// <summary>
/// Holds jump and time counts and their limits, with no behaviour of its own.
/// </summary>
public class CounterMessageController : MonoBehaviour {
	public int jumps;
	public float timer;
	string counterMessage;
	
	public int limitedJumps;
	public float limitedTime;
}
