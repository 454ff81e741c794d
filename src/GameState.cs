/*
 * Keeps one persistent game-state object that holds the current world, phase, level and version,
 * plus pause, planet and jump flags. It stores sound settings and per-level progress in
 * PlayerPrefs. Awake keeps the first instance alive across scene loads and restores the saved
 * music and effects settings through SoundManager. Per-level values use keys built as prefix,
 * world, phase and level joined by colons.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake by the first instance to wake; any later copy destroys itself, so callers
	/// reach the state through this property.
	/// </summary>
	public static GameState Instance{ get; private set; }
	
	public bool onPlanet;
	public bool didJump;
	
	public int currentWorld;
	public int currentPhase;
	public int currentLevel;
	public int currentVersion;

	public bool isPaused = true;

	public bool playMusic = true;
	public bool playEffects = true;

	void Awake()
	{
		// A second GameState, such as one placed in a scene that is loaded again, removes its own
		// GameObject and returns before it can overwrite Instance.
		if(Instance != null && Instance != this) 
		{
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);
		
		// A missing key reads as 1, so a fresh install plays music; MuteMusic is called only when
		// a 0 was stored.
		if (PlayerPrefs.GetInt("PlayMusic", 1) == 1) 
		{
			playMusic = true;
		}
		else
		{
			playMusic = false;
			SoundManager.MuteMusic();
		}
		
		if (PlayerPrefs.GetInt("PlayEffects", 1) == 1) 
		{
			playEffects = true;
		}
		else
		{
			playEffects = false;
			SoundManager.MuteSFX();
		}

		// The music volume is set to 0.65 on every startup, whatever the mute settings are.
		SoundManager.SetVolumeMusic(.65f);
	}

	/// <summary>
	/// Clears only the pause, planet and jump flags; the world, phase, level and sound flags keep
	/// their values.
	/// </summary>
	public void ResetGameState()
	{
		isPaused = true;
		onPlanet = false;
		didJump = false;
	}

	public void ToggleMusic()
	{
		// MuteMusic is called on every toggle in both directions; the flag and the stored 0 or 1
		// are then flipped to match.
		SoundManager.MuteMusic();

		if(playMusic)
		{
			playMusic = false;
			PlayerPrefs.SetInt("PlayMusic", 0);
		}
		else
		{
			playMusic = true;
			PlayerPrefs.SetInt("PlayMusic", 1);
		}
	}

	public void ToggleEffects()
	{

		SoundManager.MuteSFX();

		if(playEffects)
		{
			playEffects = false;
			PlayerPrefs.SetInt("PlayEffects", 0);
		}
		else
		{
			playEffects = true;
			PlayerPrefs.SetInt("PlayEffects", 1);
		}
	}

	public bool IsLevelComplete(int _world, int _phase, int _level)
	{
		// For world 2, phase 3, level 7 the key is "LevelComplete:2:3:7"; a key never written
		// reads 0, meaning not complete.
		return (PlayerPrefs.GetInt("LevelComplete:" + _world + ":" + _phase + ":" + _level, 0) == 1) ? true : false;
	}
	
	public bool IsTimeAchievementComplete(int _world, int _phase, int _level)
	{
		return (PlayerPrefs.GetInt("TimeAchievement:" + _world + ":" + _phase + ":" + _level, 0) == 1) ? true : false;
	}
	
	public bool IsJumpAchievementComplete(int _world, int _phase, int _level)
	{
		return false;
	}
	
	public void	SetLevelComplete(bool isComplete, int _world, int _phase, int _level)
	{
		PlayerPrefs.SetInt("LevelComplete:" + _world + ":" + _phase + ":" + _level, (isComplete) ? 1 : 0);
	}
	
	public void SetTimeAchievementComplete(bool isComplete, int _world, int _phase, int _level)
	{
		PlayerPrefs.SetInt("TimeAchievement:" + _world + ":" + _phase + ":" + _level, (isComplete) ? 1 : 0);
	}

	public void SetJumpAchievementComplete(bool isComplete, int _world, int _phase, int _level)
	{
		PlayerPrefs.SetInt("JumpAchievement:" + _world + ":" + _phase + ":" + _level, (isComplete) ? 1 : 0);
	}

	public int GetLevelTime(int _world, int _phase, int _level)
	{
		// Returns 0 when no best time has been saved for that level.
		return PlayerPrefs.GetInt("BestTime:" + _world + ":" + _phase + ":" + _level, 0);
	}

	public void	SetLevelTime(int bestTime, int _world, int _phase, int _level)
	{
		PlayerPrefs.SetInt("BestTime:" + _world + ":" + _phase + ":" + _level, bestTime);
	}

	public void ResetData()
	{
		PlayerPrefs.SetInt("TotalJumps", 0);
		PlayerPrefs.SetInt("AskedForFirstReview", 0);
		PlayerPrefs.SetInt("AskedForSecondReview", 0);
		PlayerPrefs.SetInt("DidReview", 0);
		PlayerPrefs.SetInt("EndShown", 0);

		// Covers worlds 0 to 4, phases 1 to 6 and levels 1 to 55, which is 5 × 6 × 55 = 1650
		// levels with four writes each. SecretUnlocked and the sound settings are left as they
		// are.
		for(int w = 0; w <= 4; w++)
			for(int p = 1; p <= 6; p++)
				for(int l = 1; l <= 55; l++)
				{
					SetLevelComplete(false, w, p, l);
					SetTimeAchievementComplete(false, w, p, l);
					SetJumpAchievementComplete(false, w, p, l);
					SetLevelTime(0, w, p, l);
				}
	}

	public bool IsSecretUnlocked()
	{
		return  (PlayerPrefs.GetInt("SecretUnlocked", 0) == 1) ? true : false;
	}

	public void UnlockSecret()
	{
		PlayerPrefs.SetInt("SecretUnlocked", 1);

	}
}
