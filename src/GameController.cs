/*
 * Runs one level. Start counts the tagged coins and shows the start menu. While GameState is
 * unpaused, Update adds up play time in steps of about one second. Taking the counted number of
 * coins calls GameOver, which stores completion, best time and time achievement, shows the end
 * menu and may ask for a review. The escape key, menu and reset paths reset GameState and dispatch
 * RESET before a fade and scene load.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	public Camera gameCamera;
	public GameObject startMenu;
	public GameObject pauseMenu;
	public GameObject endMenu;
	/// <summary>
	/// Only its children are switched on and off, hiding the in-game controls while a menu is open.
	/// </summary>
	public GameObject gameMenu;

	public UILabel timeLabel;
	public GameObject timeBG;
	public GameObject timeComplete;
	public UILabel jumpLabel;
	public GameObject jumpBG;
	public GameObject jumpComplete;

	public int timeHandicap = 0;
	/// <summary>
	/// Elapsed time goes into currentTime only after more than this many seconds have built up, so
	/// the timer label changes about once a second.
	/// </summary>
	private float deltaMax = 1.0f;

	public UILabel startLevelLabel;
	public UILabel pauseLevelLabel;
	public UILabel endLevelLabel;

	/// <summary>
	/// 0 means no help is showing; 1 to 3 is the help label now visible.
	/// </summary>
	private int currentHelp;
	public UILabel help1Label;
	public UILabel help2Label;
	public UILabel help3Label;

	public UILabel endLabel;
	public UILabel startBestLabel;
	public UILabel endBestLabel;

	private int numPlanets;
	private int numCoins;
	private int coinsCaptured;

	/// <summary>
	/// Coins captured since the last landing; JumpLanded clears it, and it is passed to the
	/// achievement checks.
	/// </summary>
	private int starsCapturedChain;
	private int numScreenWraps;
	private float currentTime;
	private float deltaTotal;
	/// <summary>
	/// Set once currentTime passes the limit during play, so the styling for a missed time runs
	/// only once.
	/// </summary>
	private bool  timeAchievement;
	public int timeLimit = 12;

	public int jumpLimit = 3;
	private int currentJumps;

	/// <summary>
	/// Makes JumpLanded skip the achievement report for the first landing event only.
	/// </summary>
	private bool isFirstFall = true;
	private bool isAlertOpen;

	// Use this for initialization
	void Start () {
		// Integer Random.Range leaves out the top value, so one of Song1, Song2 or Song3 is
		// played.
		SoundManager.PlayConnection("Song" + Random.Range(1, 4).ToString(), false, 0);

		LeanTween.addListener(gameObject, (int)EventTypes.COIN, CaptureCoin);
		LeanTween.addListener(gameObject, (int)EventTypes.JUMP, JumpLanded);
		LeanTween.addListener(gameObject, (int)EventTypes.SCREENWRAP, ScreenWrapped);

		GameObject[] planets = GameObject.FindGameObjectsWithTag("Planet");
		for (int i = 0; i < planets.Length; i++){
			numPlanets ++;
		}

		// Coins and sequence coins together set how many captures end the level; objects spawned
		// after Start are not counted.
		GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
		for (int i = 0; i < coins.Length; i++){
			numCoins ++;
		}

		GameObject[] sequenceCoins = GameObject.FindGameObjectsWithTag("SequenceCoin");
		for (int i = 0; i < sequenceCoins.Length; i++){
			numCoins ++;
		}

		// Restores timeScale, because the pause path sets it to 0.
		Time.timeScale = 1.0f;
		Fader.Instance.FadeOut(1.0f);

		// Play stays paused until GameStart, so the timer does not run while the start menu is
		// showing.
		GameState.Instance.isPaused = true;
		timeLabel.text = currentTime.ToString("#0");

		int bestTime = GameState.Instance.GetLevelTime(GameState.Instance.currentWorld, GameState.Instance.currentPhase, GameState.Instance.currentLevel);
		// A stored time of 0 counts as no record, so the label is left as a single space.
		if (bestTime > 0){
			startBestLabel.text = "Best Time:  " + bestTime.ToString("#");
		} else {
			startBestLabel.text = " ";
		}

		startLevelLabel.text = GameState.Instance.currentPhase.ToString() + "." + GameState.Instance.currentLevel.ToString();
		pauseLevelLabel.text = GameState.Instance.currentPhase.ToString() + "." + GameState.Instance.currentLevel.ToString();
		endLevelLabel.text = GameState.Instance.currentPhase.ToString() + "." + GameState.Instance.currentLevel.ToString();

		startMenu.SetActive(true);
		pauseMenu.SetActive(false);
		endMenu.SetActive(false);
		NGUITools.SetActiveChildren(gameMenu, false);

		AchievementManager.Instance.ResetData();
	}

	void OnDestroy(){
	}

	// Update is called once per frame
	void Update () {
		// Escape takes the same steps as GameMenu.
		if (Input.GetKeyDown(KeyCode.Escape)){
			GameState.Instance.ResetGameState();
			LeanTween.dispatchEvent((int)EventTypes.RESET);
			Time.timeScale = 1.0f;

			Fader.Instance.FadeIn(1.0f).StartCoroutine(this, LoadLevelByName("MainMenu"));
		}

		if (!GameState.Instance.isPaused){
			deltaTotal += Time.deltaTime;

			// At 60 fps each frame adds about 0.0167 s, so after about 61 frames deltaTotal passes
			// 1.0 and is moved into currentTime. The remainder not yet moved is never part of
			// currentTime.
			if (deltaTotal > deltaMax){
				currentTime = currentTime + deltaTotal;
				deltaTotal = 0; 

				UpdateTimerText();
			}

			// With timeLimit 12 and timeHandicap 0, the time background fades out and the label
			// turns white once currentTime reaches 12; the flag keeps this from repeating every
			// frame.
			if (!timeAchievement){
				if (currentTime >= (timeLimit + timeHandicap)){
					TweenAlpha.Begin(timeBG, 0.1f, 0f);
					TweenColor.Begin(timeLabel.gameObject, 0.1f, new Color(1, 1, 1, 1));
					timeAchievement = true;
				}
			}	
		}
	}

	void UpdateTimerText(){
		timeLabel.text = currentTime.ToString("#0");
	}

	void UpdateJumpText(){
	}

	/// <summary>
	/// Called on each jump: the current help label fades out and the next one fades in one second
	/// later. When there is no next label, currentHelp goes back to 0 and later jumps change
	/// nothing.
	/// </summary>
	void UpdateHelpText(){
		switch (currentHelp){
			case 1:{
				if (help1Label != null){
					TweenAlpha.Begin(help1Label.gameObject, 0.5f, 0f);
					if (help2Label != null){
						TweenAlpha.Begin(help2Label.gameObject, 0.5f, 1f).delay = 1f;
						currentHelp ++;
					} else {
						currentHelp = 0;
					}
				}
				break;
			}
			case 2:{
				if (help2Label != null){
					TweenAlpha.Begin(help2Label.gameObject, 0.5f, 0f).delay = 0f;
					if (help3Label != null){
						TweenAlpha.Begin(help3Label.gameObject, 0.5f, 1f).delay = 1f;
						currentHelp ++;
					} else {
						currentHelp = 0;
					}
				}
				break;
			}
			case 3:{
				if (help3Label != null){
					TweenAlpha.Begin(help3Label.gameObject, 0.5f, 0f).delay = 0f;
				}
				currentHelp = 0;
				break;
			}
			default:{
				break;
			}
		}
	}

	/// <summary>
	/// Called from the start menu. Unpausing here is what lets Update start counting time, and help
	/// is shown only if the first help label is set.
	/// </summary>
	public void GameStart(){
		startMenu.SetActive(false);
		NGUITools.SetActiveChildren(gameMenu, true);

		GameState.Instance.isPaused = false;

		if (help1Label != null){
			currentHelp = 1;
			TweenAlpha.Begin(help1Label.gameObject, 0.5f, 1f);
		}

		LeanTween.dispatchEvent((int)EventTypes.START);
	}
	
	/// <summary>
	/// Pausing is split across press and release: the press stops time and play, and the release
	/// swaps the game controls for the pause menu.
	/// </summary>
	public void GamePauseDown(){
		Time.timeScale = 0;
		GameState.Instance.isPaused = true;
	}
	
	public void GamePauseUp(){
		NGUITools.SetActiveChildren(gameMenu, false);
		pauseMenu.SetActive(true);
	}
	
	public void GameMenu(){
		GameState.Instance.ResetGameState();
		LeanTween.dispatchEvent((int)EventTypes.RESET);
		Time.timeScale = 1.0f;
		Fader.Instance.FadeIn(1.0f).StartCoroutine(this, LoadLevelByName("MainMenu"));
	}
	
	public void GameReset(){
		GameState.Instance.ResetGameState();
		LeanTween.dispatchEvent((int)EventTypes.RESET);
		Time.timeScale = 1.0f;
		Fader.Instance.FadeIn(1.0f).StartCoroutine(this, LoadLevelByName(Application.loadedLevelName));
	}
	
	/// <summary>
	/// timeScale is restored first because WaitForSeconds uses scaled time and would never finish
	/// at 0. isPaused clears only after EnableGameMenu's 0.025 s wait.
	/// </summary>
	public void GameResume(){
		Time.timeScale = 1.0f;
		pauseMenu.SetActive(false);
		StartCoroutine(EnableGameMenu(gameMenu));
	}
	public IEnumerator EnableGameMenu(GameObject gameMenu){
		yield return new WaitForSeconds(0.025f);
		NGUITools.SetActiveChildren(gameMenu, true);
		GameState.Instance.isPaused = false;
	}
	
	/// <summary>
	/// newWPL is passed by ref and read back as the next world, phase and level. Unlike GameMenu
	/// and GameReset, this does not reset GameState.
	/// </summary>
	public void GameNext(){
		int[] newWPL = new int[3];
		LevelManager.Instance.GetNextLevel(GameState.Instance.currentWorld, GameState.Instance.currentPhase, GameState.Instance.currentLevel, ref newWPL);
		Fader.Instance.FadeIn(1.0f).StartCoroutine(this, LoadLevel(newWPL[0], newWPL[1], newWPL[2]));
	}	
	
	/// <summary>
	/// Jumps count only while on a planet and unpaused; each counted jump also moves the help
	/// labels on one step.
	/// </summary>
	public void GameJump(){
		if (GameState.Instance.onPlanet && !GameState.Instance.isPaused){
			GameState.Instance.didJump = true;
			currentJumps ++;
			UpdateJumpText();
			UpdateHelpText();
		}
	}

	/// <summary>
	/// Called only from CaptureCoin, once the counted number of coins has been taken.
	/// </summary>
	void GameOver(){
		// A finish time of 120 seconds or more unlocks a separate achievement, through one of two
		// services depending on isAmazon.
		if (currentTime >= 120f){
			if (AchievementManager.Instance.isAmazon()){
				AGSAchievementsClient.UpdateAchievementProgress("ORBB_04", 100f, 0);
			} else {
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID", true);
			}
		}

		GameState.Instance.isPaused = true;
		// Listeners such as CameraController.UpdatePosition also run on this RESET.
		LeanTween.dispatchEvent((int)EventTypes.RESET);

		NGUITools.SetActiveChildren(gameMenu, false);
		endMenu.SetActive(true);

		EndMenuController endMenuController = endMenu.GetComponent<EndMenuController>();
		endMenuController.FadeIn();

		SoundManager.PlaySFX("finish", false);

		GameState.Instance.SetLevelComplete(true, GameState.Instance.currentWorld, GameState.Instance.currentPhase, GameState.Instance.currentLevel);

		AchievementManager.Instance.CheckPhasesComplete();
		bool timeAchieved = false;
		// currentTime leaves out the deltaTotal not yet moved into it, so the time compared here
		// can lag behind real play time by up to about a second.
		if (currentTime <= (timeLimit + timeHandicap)){
			timeAchieved = true;
			Debug.Log("TIME ACHIEVEMENT!!!");
			StartCoroutine(PlayAchievement(1.0f));
			GameState.Instance.SetTimeAchievementComplete(true, GameState.Instance.currentWorld, GameState.Instance.currentPhase, GameState.Instance.currentLevel);
			timeComplete.SetActive(true);
			TweenAlpha.Begin(timeComplete, 0.5f, 1.0f).delay = 1.0f;
		}

		int bestTime = GameState.Instance.GetLevelTime(GameState.Instance.currentWorld, GameState.Instance.currentPhase, GameState.Instance.currentLevel);
		// Best times are stored as truncated whole seconds, and 0 means no record. For example,
		// 13.8 s is stored as 13 and beats a stored 14, and any first finish is saved.
		if ((int)currentTime < bestTime || bestTime == 0){
			GameState.Instance.SetLevelTime((int)currentTime, GameState.Instance.currentWorld, GameState.Instance.currentPhase, GameState.Instance.currentLevel);
			bestTime = (int)currentTime;
			TweenColor.Begin(endLabel.gameObject, 0.5f, new Color(1, 1, 0, 1)).delay = 0.25f;
			endLabel.text = "New Best Time!";
		}
		endBestLabel.text = "Best Time:  " + bestTime.ToString("#");

		AchievementManager.Instance.CheckBonusComplete();
		// PlayerPrefs flags make each review prompt appear at most once. The first follows world
		// 1, phase 2, level 5; the second follows world 1, phase 4, level 15, and only if the
		// first was asked and no review was made.
		int askedForReview = PlayerPrefs.GetInt("AskedForFirstReview", 0);
		int askedForSecondReview = PlayerPrefs.GetInt("AskedForSecondReview", 0);
		int didReview = PlayerPrefs.GetInt("DidReview", 0);
		if (askedForReview == 0 && GameState.Instance.currentWorld == 1 && 
			GameState.Instance.currentPhase == 2 && GameState.Instance.currentLevel == 5){
			StartCoroutine(OpenFirstReview());
			PlayerPrefs.SetInt("AskedForFirstReview", 1);
		}

		//IF WE HAVEN'T EVEN ASKED FOR A REVIEW, DON'T ASK FOR A SECOND ONE EITHER
		if (askedForReview == 1 && askedForSecondReview == 0 && didReview == 0 && GameState.Instance.currentWorld == 1 && 
			GameState.Instance.currentPhase == 4 && GameState.Instance.currentLevel == 15){
			StartCoroutine(OpenSecondReview());
			PlayerPrefs.SetInt("AskedForSecondReview", 1);
		}
	}

	/// <summary>
	/// Handles COIN events from CoinController. The chain count goes to StarHit before the total is
	/// checked.
	/// </summary>
	public void CaptureCoin(LTEvent e){
		starsCapturedChain ++;
		AchievementManager.Instance.StarHit(starsCapturedChain);

		SoundManager.PlaySFX("coin");

		coinsCaptured ++;
		// For example, with 8 counted coins the eighth capture calls GameOver.
		if (coinsCaptured >= numCoins){
			GameOver();
		}
	}

	/// <summary>
	/// The scene load is requested on the first step; the yield after it only gives the method the
	/// IEnumerator shape a coroutine needs.
	/// </summary>
	public IEnumerator LoadLevelByName(string levelName){
		Application.LoadLevel(levelName);
		yield return new WaitForSeconds(0.0f);
	}
	public IEnumerator LoadLevel(int world, int phase, int level){
		LevelManager.Instance.LoadLevel(world, phase, level);
		yield return new WaitForSeconds(0.0f);
	}

	/// <summary>
	/// Waits two seconds after GameOver before showing the alert.
	/// </summary>
	public IEnumerator OpenFirstReview(){
		yield return new WaitForSeconds(2.0f);

		// isAlertOpen blocks a second alert while one is open; alertButtonClicked clears it.
		if (!isAlertOpen){
			isAlertOpen = true;
			EtceteraAndroid.showAlert("Are you having fun?", "Hi! If you are enjoying Orbb, please consider helping us out and submit a review! Thanks! -Ixvatec and Jalmetec", "No Thanks", "OK");
		}
	}

	public IEnumerator OpenSecondReview(){
		yield return new WaitForSeconds(2.0f);

		if (!isAlertOpen){
			isAlertOpen = true;
			EtceteraAndroid.showAlert("Still having fun?", "Hi! If you are still enjoying Orbb, please consider helping us out and submit a review! Thanks! -Ixvatec and Jalmetec", "Don't Ask Again", "OK");
		}
	}

	/// <summary>
	/// On each landing after the first, reports the chain of coins taken during that jump. It then
	/// clears the chain and wrap counts so each jump is scored on its own.
	/// </summary>
	public void JumpLanded (LTEvent e)
	{
		if (!isFirstFall){
			AchievementManager.Instance.JumpEnded(starsCapturedChain);
		} else {
			isFirstFall = false;
		}

		starsCapturedChain = 0;
		numScreenWraps = 0;
	}

	/// <summary>
	/// Counts wraps within the current jump and passes the running count to AchievementManager each
	/// time.
	/// </summary>
	public void ScreenWrapped (LTEvent e)
	{
		numScreenWraps ++;
		AchievementManager.Instance.ScreenWrapped(numScreenWraps);
	}

	/// <summary>
	/// Subscribed in OnEnable and removed in OnDisable, so the static event only calls this
	/// controller while it is enabled.
	/// </summary>
	void OnEnable(){
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
	}
	
	
	void OnDisable(){
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
	}

	/// <summary>
	/// Any button clears isAlertOpen. Only "OK" sets DidReview, which stops the second prompt, and
	/// opens the review page.
	/// </summary>
	void alertButtonClicked(string text){
		isAlertOpen = false;
		if (text.Equals("OK")){
			PlayerPrefs.SetInt("DidReview", 1);
			EtceteraAndroid.openReviewPageInPlayStore(AchievementManager.Instance.isAmazon());
		}
	}

	/// <summary>
	/// GameOver starts this with 1.0 s, which matches the delay on the time-complete fade.
	/// </summary>
	public IEnumerator PlayAchievement(float delay){
		yield return new WaitForSeconds(delay);
		SoundManager.PlaySFX("achievement", false);
	}
}
