/*
 * Checks the ball, stars, sequence coins, hazards and the event-driven menus on the example level.
 * The builders here run inside GameTest.Level's load and leave their objects in static fields for
 * the test body. Touch teleports the ball onto an object so its triggers fire.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The ball, stars, sequences, hazards and the event-driven menus.
public class PlayerTests : GameTest
{
	/// <summary>
	/// Set by GdcMenus and Sequence during the load and read after Level returns. A test that
	/// doesn't call a builder still sees the previous test's values.
	/// </summary>
	static PauseMenuController pauseMenu;
	static EndGameMenuController endMenu;
	static GameObject[] sequence;

	/// <summary>
	/// 0.04 s is two fixed steps of 0.02, enough for the sphere-overlap pass to see the ball on the
	/// target.
	/// </summary>
	static void Touch(GameObject target)
	{
		Scenes.player.transform.position = target.transform.position;
		Engine.Run(0.04f);
	}

	/// <summary>
	/// FindWithTag skips inactive objects, so this throws when no active CounterMessage object
	/// exists.
	/// </summary>
	static CounterMessageController Counter { get { return GameObject.FindWithTag("CounterMessage").GetComponent<CounterMessageController>(); } }

	// The level's star moved off the ball's path.
	static void MoveStar() { GameObject.FindWithTag("Coin").transform.position = new Vector3(6f, 4f, 0f); }

	/// <summary>
	/// Buttons are trigger spheres at z −500. The tests expect the menus to park them at z −1001
	/// with their colliders off.
	/// </summary>
	static void GdcMenus()
	{
		pauseMenu = new GameObject("PauseMenu") { tag = "PauseMenu" }.AddComponent<PauseMenuController>();
		pauseMenu.homeButton = Sphere("Home", new Vector3(0f, 0f, -500f));
		pauseMenu.restartButton = Sphere("Restart", new Vector3(0f, 0f, -500f));
		pauseMenu.resumeButton = Sphere("Resume", new Vector3(0f, 0f, -500f));
		pauseMenu.pauseButton = new GameObject("Pause");
		pauseMenu.pauseMessage = new GameObject("Paused");
		pauseMenu.plane = new GameObject("Plane");
		endMenu = new GameObject("EndGameMenu").AddComponent<EndGameMenuController>();
		endMenu.homeButton = Sphere("Home", new Vector3(0f, 0f, -500f));
		endMenu.restartButton = Sphere("Restart", new Vector3(0f, 0f, -500f));
		endMenu.endMessageFailed = new GameObject("Failed");
		endMenu.endMessageCompleted = new GameObject("Completed");
		endMenu.plane = new GameObject("Plane");
		new GameObject("GameControllerGDC").AddComponent<GameControllerGDC>();
	}

	/// <summary>
	/// Three coins are placed at x = −6 + 2i (−6, −4, −2) on y 4. Each is parented before its
	/// script is added, because the stub's AddComponent wakes a script at once on an active object.
	/// </summary>
	static void Sequence()
	{
		SequenceController controller = new GameObject("Sequence").AddComponent<SequenceController>();
		sequence = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject coin = sequence[i] = Sphere("SequenceCoin", new Vector3(-6f + 2f * i, 4f, 0f));
			coin.transform.parent = controller.transform;
			coin.AddComponent<SpriteRenderer>();
			SequenceCoinController c = coin.AddComponent<SequenceCoinController>();
			c.greenPrefab = Prefab("Green");
			c.redPrefab = Prefab("Red");
			c.greenBurst1Prefab = c.redBurst1Prefab = c.whiteBurst2Prefab = Prefab("Burst");
			c.greenFlarePrefab = c.redFlarePrefab = Prefab("Flare");
			c.coinExplosion = c.coinCloud = Prefab("Explosion");
		}
		controller.coin01 = sequence[0];
		controller.coin03 = sequence[1];
		controller.coin10 = sequence[2];
	}

	/// <summary>
	/// Inactive, so tag searches skip it. Instantiate's copies come out active, and Named finds the
	/// newest copy.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Gives the name of the first active child, or "none", showing whether a coin's green or red
	/// copy is visible.
	/// </summary>
	static string Shown(GameObject coin)
	{
		foreach (Transform child in coin.transform)
			if (child.gameObject.activeSelf) return child.name;
		return "none";
	}

	/// <summary>
	/// The ball rides the planet as its child, so moving the planet 1 in x moves the ball too.
	/// Space sends it straight up at 7, unparented. Later jumps come from a tap and from raising
	/// jump above jumped.
	/// </summary>
	[Fact]
	public void BallLandsRidesAndJumpsStraightOffOnSpaceTapOrCounter()
	{
		Level(extra: MoveStar);
		PlayerControllerGDC player = Scenes.player;
		GameObject planet = Planet;
		Assert.True(GameState.Instance.onPlanet);
		Assert.Equal(1.2625f, Vector3.Distance(player.transform.position, planet.transform.position), 3);
		Assert.True(Named("PlanetExplosion").activeSelf);
		planet.transform.position += new Vector3(1f, 0f, 0f);
		Assert.Equal(1f, player.transform.position.x, 3);

		Jump();
		Assert.False(GameState.Instance.onPlanet);
		Assert.Null(player.transform.parent);
		Assert.Equal(0f, player.rigidbody.velocity.x);
		Assert.Equal(7f, player.rigidbody.velocity.y, 3);
		Engine.Run(1.5f);
		Assert.True(GameState.Instance.onPlanet);
		Engine.Tap();
		Engine.Step();
		Assert.False(GameState.Instance.onPlanet);
		Engine.Run(1.5f);
		Assert.True(GameState.Instance.onPlanet);
		player.jump = player.jumped + 1;
		Engine.Step();
		Assert.False(GameState.Instance.onPlanet);
		Assert.Equal(2, PlayerPrefs.GetInt("TotalJumps", 0));
	}

	/// <summary>
	/// A speed of 30 is cut to about 12. A sideways −0.05 becomes −0.2, keeping its sign.
	/// </summary>
	[Fact]
	public void FlightSpeedIsKeptBetweenMinAndMax()
	{
		Level(extra: MoveStar);
		Jump();
		Rigidbody body = Scenes.player.rigidbody;
		body.velocity = new Vector3(30f, 0f, 0f);
		Engine.Run(0.05f);
		Assert.InRange(body.velocity.magnitude, 11.9f, 12.1f);
		body.velocity = new Vector3(-0.05f, 3f, 0f);
		Engine.Run(0.05f);
		Assert.Equal(-0.2f, body.velocity.x, 3);
	}

	/// <summary>
	/// 8.875 is the stub camera's half-width: orthographicSize 5 × 1136 / 640. Four wraps here
	/// unlock SCREEN_WRAPS.
	/// </summary>
	[Fact]
	public void BallWrapsAtTheScreenEdgesAndTellsTheLevel()
	{
		Level(extra: MoveStar);
		Jump();
		Transform ball = Scenes.player.transform;
		for (int i = 0; i < 3; i++)
		{
			ball.position = new Vector3(9f, 0f, 0f);
			Engine.Run(0.04f);
			Assert.Equal(-8.875f, ball.position.x, 1);
		}
		ball.position = new Vector3(-9f, 0f, 0f);
		Engine.Run(0.04f);
		Assert.Equal(8.875f, ball.position.x, 1);
		Assert.Contains("SCREEN_WRAPS", PlayGameServices.unlocked);
	}

	/// <summary>
	/// The ball rises with no sideways speed, so an x speed over 2 after 0.1 s can only come from
	/// the field 1 unit to its left.
	/// </summary>
	[Theory]
	[InlineData("GravityFieldPush", 1f)]
	[InlineData("GravityFieldPull", -1f)]
	public void GravityFieldsPushAndPull(string field, float direction)
	{
		Level(extra: MoveStar);
		Jump();
		Sphere(field, Scenes.player.transform.position + new Vector3(-1f, 0f, 0f), 3f);
		Engine.Run(0.1f);
		Assert.True(Scenes.player.rigidbody.velocity.x * direction > 2f);
	}

	/// <summary>
	/// The sibling's scale of 2 makes its 0.5 radius span 1, so an exit 1.25 to 1.4 straight above
	/// it is outside the rim. The sibling's collider is off at once and back on within 0.6 s.
	/// </summary>
	[Fact]
	public void PortalSendsTheBallOutOfItsSiblingsRim()
	{
		Level(extra: MoveStar);
		int zooms = 0;
		LeanTween.addListener(Scenes.player.gameObject, (int)EventTypes.ZOOM, e => zooms++);
		Jump();
		GameObject sibling = Sphere("Portal", new Vector3(5f, 0f, 0f));
		sibling.transform.localScale = new Vector3(2f, 2f, 2f);
		GameObject portal = Sphere("Portal", Scenes.player.transform.position + new Vector3(0f, 0.5f, 0f));
		portal.AddComponent<PortalController>().siblingPortal = sibling;
		sibling.AddComponent<PortalController>().siblingPortal = portal;
		Engine.Run(0.025f);
		Vector3 offset = Scenes.player.transform.position - sibling.transform.position;
		Assert.Equal(0f, offset.x, 3);
		Assert.InRange(offset.y, 1.25f, 1.4f);
		Assert.False(sibling.collider.enabled);
		Assert.Equal(1, zooms);
		Engine.Run(0.6f);
		Assert.True(sibling.collider.enabled);
	}

	/// <summary>
	/// After the jump, the planet's x scale is between 0.1 and 1.9 within 0.3 s, and the planet is
	/// inactive by 0.6 s.
	/// </summary>
	[Fact]
	public void PurplePlanetServesOneLandingAndShrinksAway()
	{
		Level(extra: () => {
			MoveStar();
			GameObject planet = GameObject.FindWithTag("BluePlanet");
			planet.tag = "PurplePlanet";
			planet.AddComponent<PurplePlanetController>();
		});
		GameObject purple = Planet;
		Jump();
		Engine.Run(0.3f);
		Assert.InRange(purple.transform.localScale.x, 0.1f, 1.9f);
		Engine.Run(0.3f);
		Assert.False(purple.activeSelf);
	}

	/// <summary>
	/// Sphere parts have no vertices, as the stub's CreatePrimitive leaves the mesh empty. A quad's
	/// vertices 0 to 2 span tailRadius in x and y. The last checks use Object's ==, which counts
	/// destroyed objects as null; Assert.Null would not.
	/// </summary>
	[Theory]
	[InlineData(false, "Sphere")]
	[InlineData(true, "Quad")]
	public void TailPartsFadeAndGo(bool useQuad, string part)
	{
		Level();
		Scenes.player.useQuad = useQuad;
		Jump();
		Engine.Run(0.05f);
		GameObject[] tail = Engine.objects.FindAll(go => go.name == part).ToArray();
		Assert.NotEmpty(tail);
		Assert.All(tail, go => Assert.Equal(LayerMask.NameToLayer("Ambient"), go.layer));
		Mesh mesh = tail.Last().GetComponent<MeshFilter>().mesh;
		Assert.Equal(useQuad ? 4 : 0, mesh.vertices?.Length ?? 0);
		Object asset = useQuad ? mesh : tail[0].renderer.material;
		if (useQuad)
		{
			Vector3 width = mesh.vertices[0] - mesh.vertices[2];
			Assert.Equal(Scenes.player.tailRadius, new Vector3(width.x, width.y, 0f).magnitude, 3);
		}
		else
		{
			Assert.Equal(10f, tail[0].transform.position.z);
			Assert.False(tail[0].collider.enabled);
			Assert.True(Alpha(tail[0]) < 1f);
		}
		Engine.Run(0.2f);
		Assert.All(tail, go => Assert.True(go == null));
		Assert.True(asset == null);
	}

	/// <summary>
	/// The star's first child turns every step. Touching the star sends one COIN, hides the star
	/// and plays a sound that the stub AudioSource prints. The cloud copy is gone within 0.12 s,
	/// and the explosion fades and is gone by 0.32 s.
	/// </summary>
	[Fact]
	public void StarBurstsOnTouchSendsCoinAndHides()
	{
		GameController game = Level();
		GameObject star = GameObject.FindWithTag("Coin");
		Assert.InRange(star.transform.localScale.x, 1f, 1.15f);
		Assert.Equal(0.155f, star.GetComponent<SphereCollider>().radius);
		Transform burst = star.transform.children[0];
		Quaternion turned = burst.rotation;
		Engine.Step();
		Assert.NotEqual(turned.z, burst.rotation.z);

		int coins = 0;
		LeanTween.addListener(star, (int)EventTypes.COIN, e => coins++);
		game.GameStart();
		string output = Output(() => {
			Jump();
			for (int i = 0; i < 60 && star.activeSelf; i++) Engine.Step();
		});
		Assert.Equal(1, coins);
		Assert.False(star.activeSelf);
		Assert.False(star.collider.enabled);
		Assert.Contains("Sound: CoinExplosion", output);
		GameObject explosion = Named("CoinExplosion"), cloud = Named("CoinCloud");
		Assert.True(explosion.activeSelf && cloud.activeSelf);
		Assert.Equal(10f, cloud.transform.position.z);
		Engine.Run(0.12f);
		Assert.True(Alpha(explosion) < 1f);
		Assert.True(cloud == null);
		Engine.Run(0.2f);
		Assert.True(explosion == null);
	}

	/// <summary>
	/// With the level's star disabled, only the sequence can finish the level. The coin due next
	/// shows Green, and the third coin ends the level.
	/// </summary>
	[Fact]
	public void SequenceCoinsTurnGreenInOrderAndTheLastCountsForEveryCoin()
	{
		GameController game = Level(extra: () => {
			Sequence();
			GameObject.FindWithTag("Coin").SetActive(false);
		});
		Assert.Equal(new[] { "Green", "Red", "Red" }, sequence.Select(Shown));
		Jump();
		Touch(sequence[0]);
		Assert.Equal(new[] { "none", "Green", "Red" }, sequence.Select(Shown));
		Touch(sequence[1]);
		Assert.False(game.endMenu.activeSelf);
		Touch(sequence[2]);
		Engine.Run(0.3f);
		Assert.Equal(new[] { "none", "none", "none" }, sequence.Select(Shown));
		Assert.True(game.endMenu.activeSelf);
	}

	/// <summary>
	/// Touching a taken coin changes nothing. Touching one ahead of the due coin restarts the
	/// sequence.
	/// </summary>
	[Fact]
	public void SequenceCoinAheadResetsTheRunAndBehindDoesNothing()
	{
		Level(extra: Sequence);
		Jump();
		Touch(sequence[0]);
		Touch(sequence[0]);
		Assert.Equal(new[] { "none", "Green", "Red" }, sequence.Select(Shown));
		Touch(sequence[2]);
		Assert.Equal(new[] { "Green", "Red", "Red" }, sequence.Select(Shown));
	}

	/// <summary>
	/// With no jump, the red planet ends the game within Level's first second: the failed message
	/// shows, the completed one stays parked and time freezes.
	/// </summary>
	[Fact]
	public void RedPlanetEndsTheGame()
	{
		Level(extra: () => {
			GdcMenus();
			GameObject.FindWithTag("BluePlanet").transform.position = new Vector3(6f, -3f, 0f);
			GameObject red = Sphere("RedPlanet", new Vector3(0f, -2f, 0f), 0.5f, false);
			red.AddComponent<Rigidbody>().useGravity = false;
			red.AddComponent<RedPlanetController>();
		});
		Assert.Equal(new Vector3(0f, 1.3f, -40f), endMenu.endMessageFailed.transform.position);
		Assert.Equal(-1001f, endMenu.endMessageCompleted.transform.position.z);
		Assert.Equal(0f, Time.timeScale);
	}

	/// <summary>
	/// Landing after the first of two allowed jumps keeps the failed message parked. Landing after
	/// the second shows it.
	/// </summary>
	[Fact]
	public void LandingAfterTheLastAllowedJumpEndsTheGame()
	{
		Level(extra: () => {
			GdcMenus();
			MoveStar();
			Counter.limitedJumps = 2;
		});
		Jump();
		Engine.Run(1.5f);
		Assert.Equal(1, Counter.jumps);
		Assert.Equal(-1001f, endMenu.endMessageFailed.transform.position.z);
		Jump();
		Engine.Run(1.5f);
		Assert.Equal(-40f, endMenu.endMessageFailed.transform.position.z);
	}

	/// <summary>
	/// The timer runs from the load. 1.1 s more passes the 2 s limit.
	/// </summary>
	[Fact]
	public void RunningOutOfTimeEndsTheGame()
	{
		Level(extra: () => {
			GdcMenus();
			Counter.limitedTime = 2f;
		});
		Assert.InRange(Counter.timer, 0.9f, 1.1f);
		Assert.Equal(-1001f, endMenu.endMessageFailed.transform.position.z);
		Engine.Run(1.1f);
		Assert.Equal(-40f, endMenu.endMessageFailed.transform.position.z);
	}

	/// <summary>
	/// The jump reaches the level's star. Within 0.5 s the completed menu shows, time stops and the
	/// pause button moves off to y 1001.
	/// </summary>
	[Fact]
	public void LevelMenusWaitParkedAndShowTheCompletedMenu()
	{
		GameController game = Level(extra: GdcMenus);
		Assert.Equal(-1001f, pauseMenu.resumeButton.transform.position.z);
		Assert.False(pauseMenu.resumeButton.collider.enabled);
		Assert.Equal(-1001f, endMenu.endMessageCompleted.transform.position.z);
		Assert.False(endMenu.homeButton.collider.enabled);
		game.GameStart();
		Jump();
		Engine.Run(0.5f);
		Assert.Equal(-40f, endMenu.endMessageCompleted.transform.position.z);
		Assert.Equal(-1001f, endMenu.endMessageFailed.transform.position.z);
		Assert.True(endMenu.homeButton.collider.enabled);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1001f, pauseMenu.pauseButton.transform.position.y);
	}

	/// <summary>
	/// Time stops at load, so the ball is still at y 0 after Level's second.
	/// </summary>
	[Fact]
	public void StartFreezesTimeAndHidesThePauseButton()
	{
		Level(extra: () => {
			GdcMenus();
			new GameObject("StartGame").AddComponent<StartGameController>();
		});
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, Scenes.player.transform.position.y, 2);
		Assert.Equal(-1001f, pauseMenu.pauseButton.transform.position.z);
	}
}
