// The start: does the engine's part that Unity would (loads scenes, steps frames, passes input).
// Engine scenes are not written; the scenes that the game loads by name are built here in code, as
// the scene would hold them. Prefabs and art are blank placeholders.
using System;
using UnityEngine;

public static class Scenes
{
	public static GameController game;
	public static PlayerControllerGDC player;
	public static UILabel theEnd, achievements;
	public static GameObject theEndButton;

	public static void Register()
	{
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Level1-1-1", Level);
		Engine.AddScene("End", End);
	}

	// The objects kept across loads.
	public static void MainMenu()
	{
		new GameObject("GameState").AddComponent<GameState>();
		new GameObject("AchievementManager").AddComponent<AchievementManager>();
		new GameObject("LevelManager").AddComponent<LevelManager>();
		GameObject fader = new GameObject("Fader");
		fader.AddComponent<MeshRenderer>().material.color = new Color(0f, 0f, 0f, 1f);
		fader.AddComponent<Fader>();
	}

	// A planet with the ball above it and a star on the path of a straight jump up from it.
	public static void Level()
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraAspectRatio>().defaultSize = 5f;

		GameObject counter = new GameObject("CounterMessage") { tag = "CounterMessage" };
		counter.AddComponent<CounterMessageController>();

		GameObject planet = new GameObject("BluePlanet") { tag = "BluePlanet" };
		planet.transform.position = new Vector3(0f, -2f, 0f);
		planet.transform.localScale = new Vector3(2f, 2f, 2f);
		planet.AddComponent<SphereCollider>();
		planet.AddComponent<Rigidbody>().useGravity = false;
		planet.AddComponent<BluePlanetController>();

		GameObject ball = new GameObject("Player");
		ball.AddComponent<SphereCollider>().radius = 0.25f;
		ball.collider.isTrigger = true;
		ball.AddComponent<Rigidbody>();
		player = ball.AddComponent<PlayerControllerGDC>();
		player.tailColor = new Material();
		player.planetExplosion = Prefab("PlanetExplosion");

		GameObject star = new GameObject("Star") { tag = "Coin" };
		star.transform.position = new Vector3(0f, 1.2f, 0f);
		star.AddComponent<SphereCollider>().isTrigger = true;
		CoinController coin = star.AddComponent<CoinController>();
		coin.coinExplosion = Prefab("CoinExplosion");
		coin.coinExplosion.AddComponent<CoinExplosionController>().hitSound = coin.coinExplosion.AddComponent<AudioSource>();
		coin.coinCloud = Prefab("CoinCloud");
		coin.coinCloud.AddComponent<CoinRingController>();
		coin.coinBurst1 = Prefab("CoinBurst1");
		coin.coinBurst2 = Prefab("CoinBurst2");

		game = new GameObject("GameController").AddComponent<GameController>();
		game.gameCamera = cam.camera;

		game.startMenu = new GameObject("StartMenu");
		game.startLevelLabel = Label("Level", game.startMenu);
		game.startBestLabel = Label("Best", game.startMenu);

		game.pauseMenu = new GameObject("PauseMenu");
		game.pauseLevelLabel = Label("Level", game.pauseMenu);

		game.endMenu = new GameObject("EndMenu");
		EndMenuController end = game.endMenu.AddComponent<EndMenuController>();
		end.menu = Child("Menu", game.endMenu).AddComponent<UIButton>();
		end.reset = Child("Reset", game.endMenu).AddComponent<UIButton>();
		end.next = Child("Next", game.endMenu).AddComponent<UIButton>();
		end.background = Child("Background", game.endMenu);
		end.background.AddComponent<MeshRenderer>();
		game.endLabel = end.end = Label("End", game.endMenu, 0f);
		game.endLevelLabel = end.level = Label("Level", game.endMenu, 0f);
		game.endBestLabel = end.bestTime = Label("BestTime", game.endMenu, 0f);
		game.timeComplete = Child("TimeComplete", game.endMenu);
		game.timeComplete.SetActive(false);

		game.gameMenu = new GameObject("GameMenu");
		game.timeLabel = Label("Time", game.gameMenu);
		game.timeBG = Child("TimeBG", game.gameMenu);
		Child("Pause", game.gameMenu).AddComponent<UIButton>();
		Child("Jump", game.gameMenu).AddComponent<UIButton>();

		GameObject help = new GameObject("Help");
		game.help1Label = Label("Help1", help, 0f);
		game.help2Label = Label("Help2", help, 0f);
		game.help3Label = Label("Help3", help, 0f);
	}

	public static void End()
	{
		EndController end = new GameObject("End").AddComponent<EndController>();
		end.theEnd = theEnd = Label("TheEnd", end.gameObject, 0f);
		end.theEnd.text = "The End";
		end.achievements = achievements = Label("Achievements", end.gameObject, 0f);
		theEndButton = new GameObject("TheEndButton");
		theEndButton.AddComponent<UIButton>();
		theEndButton.AddComponent<TheEndButtonController>();
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static UILabel Label(string name, GameObject parent, float alpha = 1f)
	{
		UILabel label = Child(name, parent).AddComponent<UILabel>();
		label.alpha = alpha;
		return label;
	}

	// Kept out of the scene, as a prefab asset is; Instantiate makes an active copy.
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<MeshRenderer>();
		go.SetActive(false);
		return go;
	}
}

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		Engine.Step();

		// As the level button does.
		LevelManager.Instance.LoadLevel(1, 1, 1);
		Engine.Step();
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		Engine.Run(1f);
		GameController game = Scenes.game;
		Console.WriteLine("Ball on a planet: " + GameState.Instance.onPlanet + " at " + Scenes.player.transform.position);
		Console.WriteLine("Start menu: level " + game.startLevelLabel.text + ", best time '" + game.startBestLabel.text + "'");

		game.GameStart();
		Engine.Run(2f);
		Engine.Press(KeyCode.Space);
		Engine.Step();
		Engine.Release(KeyCode.Space);
		Console.WriteLine("Ball on a planet after Space: " + GameState.Instance.onPlanet);
		for (int i = 0; i < 600 && !game.endMenu.activeSelf; i++) Engine.Step();
		Engine.Run(1.5f);

		Console.WriteLine("End menu shown: " + game.endMenu.activeSelf + ", clock " + game.timeLabel.text);
		Console.WriteLine("End menu: level " + game.endLevelLabel.text + ", '" + game.endLabel.text + "', '" + game.endBestLabel.text + "'");
		Console.WriteLine("Saved: complete " + GameState.Instance.IsLevelComplete(1, 1, 1) + ", best time " + GameState.Instance.GetLevelTime(1, 1, 1) + ", time achievement " + GameState.Instance.IsTimeAchievementComplete(1, 1, 1) + " (shown: " + game.timeComplete.activeSelf + ")");
		Console.WriteLine("Achievements reported: " + string.Join(", ", PlayGameServices.unlocked));

		game.GameNext();
		Engine.Run(1.5f);
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		Engine.Run(5f);
		Console.WriteLine("End screen: '" + Scenes.theEnd.text + "' alpha " + Scenes.theEnd.alpha + ", '" + Scenes.achievements.text + "' alpha " + Scenes.achievements.alpha);

		Scenes.theEndButton.SendMessage("OnPress", true);
		Scenes.theEndButton.SendMessage("OnPress", false);
		Engine.Run(1.5f);
		Console.WriteLine("Scene: " + Application.loadedLevelName);
	}
}
