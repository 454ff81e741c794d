/*
 * Plays the example's level through GameController and checks what the player sees and what is
 * saved. Each test loads the level with GameTest.Level, which also runs the first second so the
 * ball lands. Play is then driven by the controller's public methods, key presses, and events sent
 * through LeanTween. Results are read from labels, menus, GameState, PlayerPrefs and the
 * achievement and review classes.
 */
using UnityEngine;
using Xunit;

// A level played through GameController.
public class LevelTests : GameTest
{
	/// <summary>
	/// Expected run with nothing saved. The labels show phase.level as "1.1", the best label is a
	/// single space, and the clock stays hidden until GameStart. The jump after 2 s finishes the
	/// level, so 2 is stored as a new best. The extra second lets the end labels fade in to alpha
	/// 1.
	/// </summary>
	[Fact]
	public void LevelPlaysToItsEnd()
	{
		GameController game = Level();
		Assert.Equal("1.1", game.startLevelLabel.text);
		Assert.Equal("1.1", game.pauseLevelLabel.text);
		Assert.Equal(" ", game.startBestLabel.text);
		Assert.False(game.timeLabel.gameObject.activeSelf);
		game.GameStart();
		Assert.False(game.startMenu.activeSelf);
		Assert.True(game.timeLabel.gameObject.activeSelf);
		Engine.Run(2f);
		Jump();
		// Stops after at most 120 steps, so a missed star fails the assertions instead of looping
		// forever.
		for (int i = 0; i < 120 && !game.endMenu.activeSelf; i++) Engine.Step();
		Engine.Run(1f);

		Assert.Equal(1f, game.endBestLabel.alpha);
		Assert.Equal("1.1", game.endLevelLabel.text);
		Assert.Contains("finish", SoundManager.effects);
		Assert.True(GameState.Instance.IsLevelComplete(1, 1, 1));
		Assert.Equal(2, GameState.Instance.GetLevelTime(1, 1, 1));
		Assert.Equal("New Best Time!", game.endLabel.text);
		Assert.Equal("Best Time:  2", game.endBestLabel.text);
		Assert.True(GameState.Instance.IsTimeAchievementComplete(1, 1, 1));
		Assert.True(game.timeComplete.activeSelf);
	}

	// A finish at 1 s; a saved 0 means no best time.
	[Theory]
	[InlineData(0, 1, "New Best Time!")]
	[InlineData(5, 1, "New Best Time!")]
	[InlineData(1, 1, "")]
	public void BestTimeIsReplacedOnlyByAFasterOne(int saved, int best, string endText)
	{
		// Traced cases. Saved 5 with a finish counted as 1 gives best 1 and the new-best text.
		// Saved 1 ties, so the best stays 1 and the end label is empty. Saved 0 shows a single
		// space at the start. The COIN event alone finishes the level.
		GameState.Instance.SetLevelTime(saved, 1, 1, 1);
		GameController game = Level();
		Assert.Equal(saved > 0 ? "Best Time:  " + saved : " ", game.startBestLabel.text);
		game.GameStart();
		Engine.Run(1.1f);
		Send(EventTypes.COIN);
		Assert.Equal(best, GameState.Instance.GetLevelTime(1, 1, 1));
		Assert.Equal(endText, game.endLabel.text);
		Assert.Equal("Best Time:  " + best, game.endBestLabel.text);
	}

	// A finish just past 1 s against a limit of 1.
	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void TimeLimitIncludesTheHandicap(int handicap, bool achieved)
	{
		// With no handicap the finish misses a limit of 1. A handicap of 1 lets the same finish
		// earn the achievement and show timeComplete.
		GameController game = Level();
		game.timeLimit = 1;
		game.timeHandicap = handicap;
		game.GameStart();
		Engine.Run(1.1f);
		Send(EventTypes.COIN);
		Assert.Equal(achieved, GameState.Instance.IsTimeAchievementComplete(1, 1, 1));
		Assert.Equal(achieved, game.timeComplete.activeSelf);
	}

	/// <summary>
	/// The clock counts whole seconds of play only: 1.5 s before GameStart leaves "0", and 1.5 s
	/// after it shows "1". Reaching the limit of 2 clears timeBG and sets the label's green to 1.
	/// The red put back afterwards stays at 3 s, so this happens once. A total of 1.5 + 1 + 1 + 57
	/// s shows "60", with no minutes.
	/// </summary>
	[Fact]
	public void ClockCountsPlayAndMarksThePassedLimitOnce()
	{
		GameController game = Level();
		game.timeLimit = 2;
		game.timeLabel.color = new Color(1f, 0f, 0f, 1f);
		Engine.Run(1.5f);
		Assert.Equal("0", game.timeLabel.text);
		game.GameStart();
		Engine.Run(1.5f);
		Assert.Equal("1", game.timeLabel.text);
		Assert.Equal(0f, game.timeLabel.color.g);
		Engine.Run(1f);
		Assert.Equal("2", game.timeLabel.text);
		Assert.Equal(0f, game.timeBG.GetComponent<TweenAlpha>().value);
		Assert.Equal(1f, game.timeLabel.color.g);

		game.timeLabel.color = new Color(1f, 0f, 0f, 1f);
		Engine.Run(1f);
		Assert.Equal("3", game.timeLabel.text);
		Assert.Equal(0f, game.timeLabel.color.g);
		Engine.Run(57f);
		Assert.Equal("60", game.timeLabel.text);
	}

	/// <summary>
	/// While paused, a jump and 2 s of running move neither the ball nor the clock. After
	/// GameResume the menu hides at once, but the clock returns only on the second step.
	/// </summary>
	[Fact]
	public void PauseStopsClockAndPhysicsAndResumeBringsThemBack()
	{
		GameController game = Level();
		game.GameStart();
		Engine.Run(1.1f);
		game.GamePauseDown();
		game.GamePauseUp();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(game.pauseMenu.activeSelf);
		Assert.False(game.timeLabel.gameObject.activeSelf);
		Jump();
		Vector3 ball = Scenes.player.transform.position;
		Engine.Run(2f);
		Assert.Equal("1", game.timeLabel.text);
		Assert.Equal(ball.y, Scenes.player.transform.position.y);

		game.GameResume();
		Assert.False(game.pauseMenu.activeSelf);
		Engine.Step();
		Assert.False(game.timeLabel.gameObject.activeSelf);
		Engine.Step();
		Assert.True(game.timeLabel.gameObject.activeSelf);
		Assert.False(GameState.Instance.isPaused);
		Assert.True(Scenes.player.transform.position.y > ball.y);
	}

	/// <summary>
	/// Reset, menu and Escape pause and send one RESET; GameNext sends none. At 0.9 s the old level
	/// is still loaded under a nearly opaque fader, and by 1.1 s the target is loaded.
	/// </summary>
	[Theory]
	[InlineData("GameReset", "Level1-1-1")]
	[InlineData("GameMenu", "MainMenu")]
	[InlineData("Escape", "MainMenu")]
	[InlineData("GameNext", "Level1-1-2")]
	public void LeavingResetsFadesThenLoads(string action, string scene)
	{
		// The stub LoadLevel only logs a name it doesn't know, so GameNext needs this scene
		// registered.
		Engine.AddScene("Level1-1-2", Scenes.Level);
		GameController game = Level();
		game.GameStart();
		int resets = 0;
		LeanTween.addListener(game.gameObject, (int)EventTypes.RESET, e => resets++);
		if (action == "Escape")
		{
			Engine.Press(KeyCode.Escape);
			Engine.Step();
			Engine.Release(KeyCode.Escape);
		}
		else game.gameObject.SendMessage(action);
		bool next = action == "GameNext";
		Assert.Equal(next ? 0 : 1, resets);
		Assert.Equal(!next, GameState.Instance.isPaused);

		Engine.Run(0.9f);
		Assert.Equal("Level1-1-1", Application.loadedLevelName);
		Assert.InRange(Alpha(Fader.Instance.gameObject), 0.8f, 1f);
		Engine.Run(0.2f);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(next ? 2 : 1, GameState.Instance.currentLevel);
	}

	/// <summary>
	/// GameJump before GameStart isn't counted. The first counted jump swaps tip 1 for tip 2 within
	/// 1.6 s. A GameJump made in flight after Jump() leaves tip 2 showing and tip 3 hidden.
	/// </summary>
	[Fact]
	public void JumpsCountOnlyOnAPlanetInPlayAndStepTheTips()
	{
		GameController game = Level();
		game.GameJump();
		Assert.False(GameState.Instance.didJump);
		game.GameStart();
		Engine.Run(0.6f);
		Assert.Equal(1f, game.help1Label.alpha);
		game.GameJump();
		Assert.True(GameState.Instance.didJump);
		Engine.Run(1.6f);
		Assert.Equal(0f, game.help1Label.alpha);
		Assert.Equal(1f, game.help2Label.alpha);

		Jump();
		game.GameJump();
		Engine.Run(1.6f);
		Assert.Equal(1f, game.help2Label.alpha);
		Assert.Equal(0f, game.help3Label.alpha);
	}

	/// <summary>
	/// With help2Label null, tip 1 fades but tip 3 never appears: the chain stops at the gap.
	/// </summary>
	[Fact]
	public void TipChainWithAMissingLabelStops()
	{
		GameController game = Level();
		game.help2Label = null;
		game.GameStart();
		game.GameJump();
		game.GameJump();
		game.GameJump();
		Engine.Run(1.6f);
		Assert.Equal(0f, game.help1Label.alpha);
		Assert.Equal(0f, game.help3Label.alpha);
	}

	/// <summary>
	/// Finishing 2.5 asks between 1.9 s and 2.1 s after the COIN, and only once. Finishing 4.15
	/// asks the second question. Pressing "OK" saves DidReview and opens a link, which the stub
	/// OpenURL prints.
	/// </summary>
	[Fact]
	public void ReviewIsAskedOnceAfterLevel25AndAgainAfterLevel415()
	{
		Level(2, 5);
		Send(EventTypes.COIN);
		Engine.Run(1.9f);
		Assert.Null(EtceteraAndroid.alertTitle);
		Engine.Run(0.2f);
		Assert.Equal("Are you having fun?", EtceteraAndroid.alertTitle);
		EtceteraAndroid.pressAlertButton("No Thanks");
		Assert.Equal(0, PlayerPrefs.GetInt("DidReview", 0));

		Level(2, 5);
		Send(EventTypes.COIN);
		Engine.Run(2.1f);
		Assert.Null(EtceteraAndroid.alertTitle);

		Level(4, 15);
		Send(EventTypes.COIN);
		Engine.Run(2.1f);
		Assert.Equal("Still having fun?", EtceteraAndroid.alertTitle);
		string output = Output(() => EtceteraAndroid.pressAlertButton("OK"));
		Assert.Equal(1, PlayerPrefs.GetInt("DidReview", 0));
		Assert.Contains("OpenURL", output);
	}

	// The second ask needs the first and no review.
	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 1)]
	public void SecondReviewIsNotAsked(int askedFirst, int didReview)
	{
		PlayerPrefs.SetInt("AskedForFirstReview", askedFirst);
		PlayerPrefs.SetInt("DidReview", didReview);
		Level(4, 15);
		Send(EventTypes.COIN);
		Engine.Run(2.1f);
		Assert.Null(EtceteraAndroid.alertTitle);
	}

	/// <summary>
	/// Four extra stars join the level's one. Four COINs, three wraps and the JUMP taking
	/// TotalJumps from 98 to 99 unlock nothing. The fifth COIN, more wraps and the JUMP reaching
	/// 100 unlock the three ids in that order.
	/// </summary>
	[Fact]
	public void AchievementsFollowStarChainsWrapsAndJumps()
	{
		PlayerPrefs.SetInt("TotalJumps", 98);
		Level(extra: () => {
			for (int i = 0; i < 4; i++) Sphere("Coin", new Vector3(6f, i, 0f));
		});
		Send(EventTypes.COIN);
		Send(EventTypes.COIN);
		Send(EventTypes.SCREENWRAP);
		Send(EventTypes.SCREENWRAP);
		Send(EventTypes.JUMP);
		Assert.Equal(99, PlayerPrefs.GetInt("TotalJumps", 0));
		Send(EventTypes.COIN);
		Send(EventTypes.COIN);
		Send(EventTypes.SCREENWRAP);
		Assert.Empty(PlayGameServices.unlocked);

		Send(EventTypes.COIN);
		Send(EventTypes.SCREENWRAP);
		Send(EventTypes.SCREENWRAP);
		Send(EventTypes.JUMP);
		Assert.Equal(new[] { "STAR_CHAIN", "SCREEN_WRAPS", "JUMPS_100" }, PlayGameServices.unlocked.FindAll(id => id != "PHASE_1"));
	}

	/// <summary>
	/// With the amazon flag, a 121.1 s finish with no jump sends three ids as 100 percent progress
	/// and nothing to PlayGameServices.
	/// </summary>
	[Fact]
	public void AmazonBuildReportsSlowOneJumpAndPhaseFinishesToGameCircle()
	{
		AchievementManager.Instance.amazon = true;
		GameController game = Level();
		game.GameStart();
		Engine.Run(121.1f);
		Send(EventTypes.COIN);
		// The third id is the slow finish.
		Assert.Equal(3, AGSAchievementsClient.progress.Count);
		Assert.All(AGSAchievementsClient.progress.Values, percent => Assert.Equal(100f, percent));
		Assert.Contains("ONE_JUMP", AGSAchievementsClient.progress.Keys);
		Assert.Contains("PHASE_1", AGSAchievementsClient.progress.Keys);
		Assert.Empty(PlayGameServices.unlocked);
	}

	/// <summary>
	/// Without the flag, the slow finish goes to PlayGameServices instead.
	/// </summary>
	[Fact]
	public void OtherBuildsReportTheSlowFinishToPlayGameServices()
	{
		GameController game = Level();
		game.GameStart();
		Engine.Run(121.1f);
		Send(EventTypes.COIN);
		Assert.Contains("YOUR_ACHIEVEMENT_ID", PlayGameServices.unlocked);
		Assert.Empty(AGSAchievementsClient.progress);
	}

	/// <summary>
	/// With Level1-1-2 registered, finishing 1-1-1 after a JUMP unlocks neither PHASE_1 nor
	/// ONE_JUMP. Completing 1-1-2 then gives PHASE_1 alone.
	/// </summary>
	[Fact]
	public void PhaseNeedsAllItsLevelsAndOneJumpNeedsNoLanding()
	{
		Engine.AddScene("Level1-1-2", Scenes.Level);
		Level();
		Send(EventTypes.JUMP);
		Send(EventTypes.COIN);
		Assert.Empty(PlayGameServices.unlocked);
		GameState.Instance.SetLevelComplete(true, 1, 1, 2);
		AchievementManager.Instance.CheckPhasesComplete();
		Assert.Equal(new[] { "PHASE_1" }, PlayGameServices.unlocked);

		// The landing count starts over with each level.
		Level();
		Send(EventTypes.COIN);
		Assert.Contains("ONE_JUMP", PlayGameServices.unlocked);
	}
}
