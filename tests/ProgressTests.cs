/*
 * These tests drive the game through the GameTest harness: they send press messages, load scenes
 * and advance simulated time with Engine.Step and Engine.Run. They then read SoundManager's
 * recorded effects and mute flags, PlayerPrefs, GameState and the Scenes objects.
 * GameState.Instance, Fader.Instance and LevelManager.Instance are singletons, and
 * SoundManager.effects keeps growing within a test, so assertions count from what earlier steps
 * left. The fade tests pick each Run duration to land just before or just after a fade boundary.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// Sound settings, the progress store, the end screen, fades and the level order.
public class ProgressTests : GameTest
{
	[Fact]
	public void SoundButtonsClickAndToggleSavedMutes()
	{
		GameObject click = new GameObject("Click");
		click.AddComponent<ClickSoundController>();
		// Press and release together record a single "click", so the sound plays on only one of
		// the two phases.
		click.SendMessage("OnPress", true);
		click.SendMessage("OnPress", false);
		Assert.Equal(new[] { "click" }, SoundManager.effects);

		GameObject effects = new GameObject("Effects");
		effects.AddComponent<SoundEffectsController>();
		effects.SendMessage("OnPress", true);
		effects.SendMessage("OnPress", false);
		Assert.True(SoundManager.effectsMuted);
		// A default of 1 would be returned if the key were missing, so reading 0 proves the toggle
		// wrote the pref.
		Assert.Equal(0, PlayerPrefs.GetInt("PlayEffects", 1));
		click.SendMessage("OnPress", true);
		// A second entry is recorded even though effects are now muted, so the list counts
		// requests rather than audible sounds.
		Assert.Equal(2, SoundManager.effects.Count);

		GameState.Instance.ToggleMusic();
		Assert.True(SoundManager.musicMuted);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayMusic", 1));
		GameState.Instance.ToggleMusic();
		Assert.False(SoundManager.musicMuted);
		// The default is flipped to 0 here so that reading 1 can only come from a stored value.
		Assert.Equal(1, PlayerPrefs.GetInt("PlayMusic", 0));
	}

	[Fact]
	public void SavedOffMutesAtStart()
	{
		// The pref is written after the reset and before the scenes are registered and loaded, so
		// startup reads the saved value.
		Engine.Reset();
		PlayerPrefs.SetInt("PlayMusic", 0);
		Scenes.Register();
		Load("MainMenu");
		Assert.True(SoundManager.musicMuted);
		Assert.False(GameState.Instance.playMusic);
		Assert.False(SoundManager.effectsMuted);
		// Volume stays at 0.65 while music is muted, so muting is a separate flag and does not
		// zero the volume.
		Assert.Equal(0.65f, SoundManager.musicVolume);
	}

	[Fact]
	public void ProgressIsKeptPerLevelAndResetDataClearsItButTheSecret()
	{
		GameState state = GameState.Instance;
		state.SetLevelComplete(true, 2, 3, 4);
		state.SetTimeAchievementComplete(true, 2, 3, 4);
		state.SetLevelTime(17, 2, 3, 4);
		state.UnlockSecret();
		PlayerPrefs.SetInt("AskedForFirstReview", 1);
		PlayerPrefs.SetInt("DidReview", 1);
		PlayerPrefs.SetInt("TotalJumps", 40);
		Assert.True(state.IsLevelComplete(2, 3, 4));
		// The neighbouring level 2,3,5 stays incomplete, so progress is stored per exact triple.
		Assert.False(state.IsLevelComplete(2, 3, 5));
		Assert.True(state.IsTimeAchievementComplete(2, 3, 4));
		Assert.Equal(17, state.GetLevelTime(2, 3, 4));

		state.ResetData();
		Assert.False(state.IsLevelComplete(2, 3, 4));
		Assert.False(state.IsTimeAchievementComplete(2, 3, 4));
		Assert.Equal(0, state.GetLevelTime(2, 3, 4));
		// Each read uses a default of 1, so a 0 shows ResetData wrote or cleared the key.
		Assert.Equal(0, PlayerPrefs.GetInt("AskedForFirstReview", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("DidReview", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("TotalJumps", 1));
		Assert.True(state.IsSecretUnlocked());
	}

	[Fact]
	public void GameStateKeepsOneInstanceAcrossLoads()
	{
		GameState first = GameState.Instance;
		first.currentWorld = 3;
		Load("MainMenu");
		// The step lets the freshly loaded scene's objects start; the Single check then shows no
		// second GameState survives.
		Engine.Step();
		Assert.Same(first, GameState.Instance);
		Assert.Equal(3, GameState.Instance.currentWorld);
		Assert.Single(Engine.objects.FindAll(go => go.GetComponent<GameState>() != null));
	}

	[Theory]
	[InlineData(59, "")]
	[InlineData(60, "Thank you for playing!")]
	public void EndScreenFadesInTitleThenAchievementsAndTheEndLeads(int timeAchievements, string text)
	{
		// i/55 and i%55 spread the marks over levels 1..55 of phase 1 and then phase 2; for 60, i
		// = 55..59 gives phase 2 levels 1..5.
		for (int i = 0; i < timeAchievements; i++) GameState.Instance.SetTimeAchievementComplete(true, 1, 1 + i / 55, 1 + i % 55);
		Load("End");
		Engine.Run(1.95f);
		// The message appears with 60 marks and is empty with 59, so 60 is the threshold.
		Assert.Equal(text, Scenes.achievements.text);
		Assert.Equal(0f, Scenes.theEnd.alpha);
		Engine.Run(0.5f);
		// Between 1.95 s and 2.45 s the title starts fading in while the achievements text is
		// still fully transparent.
		Assert.InRange(Scenes.theEnd.alpha, 0.1f, 0.5f);
		Assert.Equal(0f, Scenes.achievements.alpha);
		Engine.Run(1f);
		Assert.InRange(Scenes.achievements.alpha, 0.1f, 0.5f);

		Scenes.theEndButton.SendMessage("OnPress", true);
		Assert.Equal(new[] { "click" }, SoundManager.effects);
		Engine.Run(0.95f);
		// The scene is still End 0.95 s after the press and has changed by 1.05 s, so the switch
		// is delayed about one second.
		Assert.Equal("End", Application.loadedLevelName);
		Engine.Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	/// <summary>
	/// Marks that the follow-up routine started; it sets the flag on its first step.
	/// </summary>
	static IEnumerator Mark(bool[] ran)
	{
		ran[0] = true;
		yield break;
	}

	[Fact]
	public void FaderFadesOutAtStartAndRunsTheNextStepOnceFadedIn()
	{
		GameObject overlay = Fader.Instance.gameObject;
		Assert.Equal(1f, Alpha(overlay));
		GameController game = Level();
		// Loading a level fades the opaque overlay to 0, compared to three decimal places.
		Assert.Equal(0f, Alpha(overlay), 3);

		bool[] ran = new bool[1];
		// FadeIn(0.5f) returns an object that queues Mark on game, to start only once the
		// half-second fade-in completes.
		Fader.Instance.FadeIn(0.5f).StartCoroutine(game, Mark(ran));
		Engine.Run(0.45f);
		Assert.False(ran[0]);
		Assert.InRange(Alpha(overlay), 0.8f, 1f);
		Engine.Run(0.1f);
		Assert.True(ran[0]);
		Assert.Equal(1f, Alpha(overlay));
	}

	[Fact]
	public void NextLevelCrossesToTheNextPhaseThenToTheEnd()
	{
		Engine.AddScene("Level1-1-2", Scenes.Level);
		Engine.AddScene("Level1-2-1", Scenes.Level);
		int[] wpl = new int[3];
		// wpl is filled in place with world, phase and level; 1-1-1 moves on to 1-1-2.
		LevelManager.Instance.GetNextLevel(1, 1, 1, ref wpl);
		Assert.Equal(new[] { 1, 1, 2 }, wpl);
		LevelManager.Instance.GetNextLevel(1, 1, 2, ref wpl);
		// With no Level1-1-3 registered, 1-1-2 rolls over to level 1 of phase 2.
		Assert.Equal(new[] { 1, 2, 1 }, wpl);

		LevelManager.Instance.LoadLevel(1, 2, 1);
		Engine.Step();
		Assert.Equal("Level1-2-1", Application.loadedLevelName);
		Assert.Equal(new[] { 1, 2, 1 }, new[] { GameState.Instance.currentWorld, GameState.Instance.currentPhase, GameState.Instance.currentLevel });
		LevelManager.Instance.LoadLevel(1, 3, 1);
		Engine.Step();
		// No Level1-3-1 scene exists, so loading it sends the game to End.
		Assert.Equal("End", Application.loadedLevelName);
	}
}
