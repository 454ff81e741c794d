/*
 * These tests build bare GameObjects with one or two components, or a full level via Level(), then
 * check transforms, layers and alpha after stepped time. Send posts game events such as RESET and
 * ZOOM to listeners that must have run Start in an earlier Engine.Step. Output captures logged
 * text so button messages and opened URLs can be matched. Layout tests rely on tagged marker
 * objects that the align components find.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Cameras, scenery, layout helpers, the Twitter link and the UI test objects.
public class SceneryTests : GameTest
{
	[Fact]
	public void CameraSizeFollowsTheAspectRatio()
	{
		Screen.width = 1024;
		Screen.height = 768;
		Level();
		// 5 × 1.775 / (1024 / 768) = 8.875 / 1.3333 ≈ 6.656, so a wider screen gives a smaller
		// orthographic size.
		Assert.Equal(5f * 1.775f / (1024f / 768f), Camera.main.orthographicSize, 4);
	}

	[Fact]
	public void CameraControllerMovesTheParallaxAndJumpsThroughTheResetTweenInWorld1()
	{
		GameObject cam = new GameObject("Camera");
		TweenPosition tween = cam.AddComponent<TweenPosition>();
		tween.to = new Vector3(10f, 5f, 0f);
		cam.AddComponent<UIPlayTween>();
		CameraController controller = cam.AddComponent<CameraController>();
		controller.starfield = new GameObject("Starfield");
		controller.nebula = new GameObject("Nebula");
		// This step runs Start on the new components before any RESET is sent.
		Engine.Step();

		GameState.Instance.currentWorld = 2;
		Send(EventTypes.RESET);
		// In world 2 RESET leaves the camera where it was.
		Assert.Equal(0f, cam.transform.position.x);
		GameState.Instance.currentWorld = 1;
		Send(EventTypes.RESET);
		// In world 1 RESET puts the camera at the tween's target x of 10 and sets the tween
		// duration to 1.
		Assert.Equal(10f, cam.transform.position.x);
		Assert.Equal(1f, tween.duration);
		Engine.Step();
		// After one step the starfield follows at 0.8 of the camera position (10, 5 → 8, 4) and
		// the nebula at 0.5 (5, 2.5).
		Assert.Equal(new Vector3(8f, 4f, 0f), controller.starfield.transform.position);
		Assert.Equal(new Vector3(5f, 2.5f, 0f), controller.nebula.transform.position);
	}

	[Fact]
	public void PortalZoomPlaysTheCameraTween()
	{
		GameObject cam = new GameObject("Camera");
		TweenPosition tween = cam.AddComponent<TweenPosition>();
		tween.to = new Vector3(0f, 0f, -5f);
		tween.duration = 0.5f;
		cam.AddComponent<UIPlayTween>();
		cam.AddComponent<CameraZoomController>();
		Engine.Step();
		Send(EventTypes.ZOOM);
		Engine.Run(0.25f);
		// Halfway through the 0.5 s tween, z is between -3 and -2, near the linear midpoint of
		// -2.5.
		Assert.InRange(cam.transform.position.z, -3f, -2f);
		Engine.Run(0.3f);
		Assert.Equal(-5f, cam.transform.position.z);
	}

	[Fact]
	public void ArrowKeysMoveTheTestCameraWithItsBackgroundAtPointEight()
	{
		ParallaxCamera cam = new GameObject("Camera").AddComponent<ParallaxCamera>();
		cam.background = new GameObject("Background");
		Engine.Press(KeyCode.RightArrow);
		Engine.Run(0.1f);
		Engine.Release(KeyCode.RightArrow);
		Engine.Press(KeyCode.UpArrow);
		Engine.Press(KeyCode.LeftArrow);
		Engine.Step();
		Assert.Equal(new Vector3(1f, 1f, 0f), cam.transform.position);
		// The background follows at 0.8 of the camera's x and y (1 → 0.8) and is placed at z 5.
		Assert.Equal(new Vector3(0.8f, 0.8f, 5f), cam.background.transform.position);
	}

	[Fact]
	public void BluePlanetSitsAtZeroSpinsAndGivesItsChildrenItsLayer()
	{
		GameObject child = null;
		// The extra callback moves the planet and adds a child before the level starts, so setup
		// code sees both.
		Level(extra: () => {
			GameObject planet = GameObject.FindWithTag("BluePlanet");
			planet.transform.position = new Vector3(0f, -2f, 3f);
			child = Child(planet);
		});
		GameObject blue = child.transform.parent.gameObject;
		// Start forces the planet's z from 3 back to 0.
		Assert.Equal(0f, blue.transform.position.z);
		Assert.InRange(blue.layer, LayerMask.NameToLayer("Blue"), LayerMask.NameToLayer("Blue3"));
		Assert.Equal(blue.layer, child.layer);
		float turned = blue.transform.rotation.z;
		Engine.Run(0.1f);
		Assert.NotEqual(turned, blue.transform.rotation.z);
	}

	[Fact]
	public void SpinnerTurnsAtSpinDeltaDegreesASecond()
	{
		GameObject spinner = new GameObject("Spinner");
		spinner.AddComponent<SpinController>().spinDelta = 90f;
		Engine.Run(1f);
		// 90 degrees a second for one second turns 90 degrees about z; the quaternion's z is
		// sin(45°) ≈ 0.707.
		Assert.Equal(Math.Sin(Math.PI / 4), spinner.transform.rotation.z, 2);
	}

	[Fact]
	public void GravityFieldGrowsFadesAndStartsOver()
	{
		GameObject field = new GameObject("Field");
		field.AddComponent<MeshRenderer>();
		GravityController gravity = field.AddComponent<GravityController>();
		gravity.delay = 0.5f;
		gravity.growthTime = 1f;
		Engine.Run(0.4f);
		Assert.Equal(0f, field.transform.localScale.x);
		// During the 0.5 s delay the field has zero scale and alpha 0.6.
		Assert.Equal(0.6f, Alpha(field), 3);
		Engine.Run(0.6f);
		// At 1.0 s, halfway through the one-second growth, scale is partway up while alpha has
		// dropped.
		Assert.InRange(field.transform.localScale.x, 0.15f, 0.3f);
		Assert.InRange(Alpha(field), 0.2f, 0.4f);
		Engine.Run(0.6f);
		// At 1.6 s, past the 1.5 s end of delay plus growth, scale is small and alpha is back near
		// 0.6, so the cycle restarted.
		Assert.InRange(field.transform.localScale.x, 0.01f, 0.1f);
		Assert.InRange(Alpha(field), 0.5f, 0.6f);
	}

	[Fact]
	public void LayoutItemsAreSetAgainstTheirMarkersAndTheBoundsHide()
	{
		GameObject bottomLeft = new GameObject("BottomLeft") { tag = "BottomLeftPosition" };
		bottomLeft.transform.localPosition = new Vector3(-500f, -300f, 0f);
		GameObject topRight = new GameObject("TopRight") { tag = "TopRightPosition" };
		topRight.transform.localPosition = new Vector3(500f, 300f, 0f);
		GameObject left = new GameObject("Left");
		left.transform.localPosition = new Vector3(0f, 7f, 1f);
		left.AddComponent<LeftAlignController>();
		GameObject right = new GameObject("Right");
		right.AddComponent<RightAlignControllerTest>();
		TestAlignController test = new GameObject("Test").AddComponent<TestAlignController>();
		test.upperLeft = bottomLeft;
		test.xOffset = 10f;
		test.yOffset = 20f;
		GameObject bounds = new GameObject("Bounds");
		bounds.AddComponent<iPhone5BoundsController>();
		Engine.Step();
		// Left is set 32 units inside the bottom-left marker's x (-500 + 32), keeping its own y
		// and z.
		Assert.Equal(new Vector3(-468f, 7f, 1f), left.transform.localPosition);
		// Right sits 32 units inside on both axes: 500 - 32 and -300 + 32.
		Assert.Equal(new Vector3(468f, -268f, 0f), right.transform.localPosition);
		// The test item uses its own offsets from the marker: -500 + 10 and -300 + 20.
		Assert.Equal(new Vector3(-490f, -280f, 0f), test.transform.localPosition);
		Assert.False(bounds.activeSelf);
	}

	[Fact]
	public void TwitterPressClicksAndOpensThePageOnce()
	{
		GameObject button = new GameObject("Twitter");
		button.AddComponent<TwitterController>();
		string output = Output(() => {
			button.SendMessage("OnPress", true);
			button.SendMessage("OnPress", false);
		});
		// Press and release together produce exactly one OpenURL line.
		Assert.Single(Regex.Matches(output, "OpenURL: http://www.twitter.com/bririvex"));
		Assert.Equal(new[] { "click" }, SoundManager.effects);
	}

	[Fact]
	public void TestButtonLogsAndTestCameraFollowsVerticalDrags()
	{
		GameObject button = new GameObject("Button");
		button.AddComponent<NGUITestButton>();
		string output = Output(() => {
			button.SendMessage("OnPress", true);
			button.SendMessage("OnPress", false);
			button.SendMessage("OnHover", true);
			button.SendMessage("OnHover", false);
			button.SendMessage("OnDoubleClick");
		});
		// Splitting on the log prefix leaves an empty first piece, which [1..] drops.
		Assert.Equal(new[] { "PRESSED", "RELEASED", "OVER", "OUT", "DOUBLE CLICK" }, Regex.Split(output.Trim(), "\\s*NGUI Test Button -- ")[1..]);

		GameObject cam = new GameObject("Camera");
		cam.AddComponent<NGUITestMenuCamera>();
		cam.SendMessage("OnDrag", new Vector2(3f, 2f));
		// Only the drag's y of 2 moves the camera; x is ignored.
		Assert.Equal(new Vector3(0f, 2f, 0f), cam.transform.position);
	}

	[Fact]
	public void PolyTestQuadAppearsAndFades()
	{
		new GameObject("Poly").AddComponent<PolyTest>();
		Engine.Step();
		GameObject quad = Named("Quad");
		// On the first step PolyTest creates a quad whose mesh has four normals, scaled to 0.5.
		Assert.Equal(4, quad.GetComponent<MeshFilter>().mesh.normals.Length);
		Assert.Equal(0.5f, quad.transform.localScale.x);
		Engine.Run(2.5f);
		Assert.InRange(Alpha(quad), 0.4f, 0.6f);
		Engine.Run(2.6f);
		// Unity's overloaded == reports a destroyed object as null, so this shows the quad was
		// removed by about 5.1 s.
		Assert.True(quad == null);
	}
}
