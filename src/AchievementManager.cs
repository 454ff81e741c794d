using UnityEngine;

/// <summary>
/// Kept across scene loads. Unlocks achievements on GameCircle for the Amazon build, else on Play
/// Game Services.
/// </summary>
public class AchievementManager : MonoBehaviour {
	public static AchievementManager Instance{ get; private set; }

	public bool amazon;

	// Landings after the first fall, in this level.
	private int levelLandings;

	void Awake () {
		if (Instance != null && Instance != this){
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public bool isAmazon (){
		return amazon;
	}

	public void ResetData (){
		levelLandings = 0;
	}

	public void StarHit (int chain){
		if (chain == 3){
			UnlockAchievement("STAR_CHAIN");
		}
	}

	/// <summary>
	/// Counts a landing; TotalJumps is kept in PlayerPrefs, and GameState.ResetData clears it.
	/// </summary>
	public void JumpEnded (int chain){
		levelLandings ++;
		int totalJumps = PlayerPrefs.GetInt("TotalJumps", 0) + 1;
		PlayerPrefs.SetInt("TotalJumps", totalJumps);
		if (totalJumps == 100){
			UnlockAchievement("JUMPS_100");
		}
	}

	public void ScreenWrapped (int wraps){
		if (wraps == 3){
			UnlockAchievement("SCREEN_WRAPS");
		}
	}

	/// <summary>
	/// A phase of the current world with level scenes, all of them complete, unlocks its achievement.
	/// </summary>
	public void CheckPhasesComplete (){
		int world = GameState.Instance.currentWorld;
		for (int phase = 1; phase <= 6; phase++){
			bool complete = Application.CanStreamedLevelBeLoaded(LevelManager.GetLevelName(world, phase, 1));
			for (int level = 1; complete && Application.CanStreamedLevelBeLoaded(LevelManager.GetLevelName(world, phase, level)); level++){
				complete = GameState.Instance.IsLevelComplete(world, phase, level);
			}

			if (complete){
				UnlockAchievement("PHASE_" + phase);
			}
		}
	}

	/// <summary>
	/// Finishing with no landing after the first jump.
	/// </summary>
	public void CheckBonusComplete (){
		if (levelLandings == 0){
			UnlockAchievement("ONE_JUMP");
		}
	}

	void UnlockAchievement (string achievementId){
		if (isAmazon()){
			AGSAchievementsClient.UpdateAchievementProgress(achievementId, 100f, 0);
		} else {
			PlayGameServices.unlockAchievement(achievementId, true);
		}
	}
}
