using UnityEngine;

/// <summary>
/// Holds jump and time counts and their limits. Each EDIT_LIMITED_JUMPS adds a jump, and each
/// UPDATE_COUNTER_MESSAGE takes the frame's time off the timer, which starts at limitedTime.
/// </summary>
public class CounterMessageController : MonoBehaviour {
	public int jumps;
	public float timer;
	string counterMessage;
	
	public int limitedJumps;
	public float limitedTime;

	void Start () {
		timer = limitedTime;
		LeanTween.addListener(gameObject, EventKey.EDIT_LIMITED_JUMPS, AddJump);
		LeanTween.addListener(gameObject, EventKey.UPDATE_COUNTER_MESSAGE, UpdateTimer);
	}

	void AddJump (LTEvent e) {
		jumps++;
	}

	void UpdateTimer (LTEvent e) {
		timer -= Time.deltaTime;
	}
}
