using UnityEngine;

/// <summary>
/// Kept across scene loads. Level scenes are named "Level{world}-{phase}-{level}", for example
/// "Level1-2-5".
/// </summary>
public class LevelManager : MonoBehaviour {
	public static LevelManager Instance{ get; private set; }

	void Awake () {
		if (Instance != null && Instance != this){
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static string GetLevelName (int world, int phase, int level){
		return "Level" + world + "-" + phase + "-" + level;
	}

	/// <summary>
	/// Fills wpl with the next level of the phase, or with level 1 of the next phase when the phase
	/// has no such scene.
	/// </summary>
	public void GetNextLevel (int world, int phase, int level, ref int[] wpl){
		wpl[0] = world;
		if (Application.CanStreamedLevelBeLoaded(GetLevelName(world, phase, level + 1))){
			wpl[1] = phase;
			wpl[2] = level + 1;
		} else {
			wpl[1] = phase + 1;
			wpl[2] = 1;
		}
	}

	/// <summary>
	/// Sets the current level and loads it; past the last level the game is finished and the End
	/// scene loads.
	/// </summary>
	public void LoadLevel (int world, int phase, int level){
		GameState.Instance.currentWorld = world;
		GameState.Instance.currentPhase = phase;
		GameState.Instance.currentLevel = level;

		string levelName = GetLevelName(world, phase, level);
		if (Application.CanStreamedLevelBeLoaded(levelName)){
			Application.LoadLevel(levelName);
		} else {
			Application.LoadLevel("End");
		}
	}
}
