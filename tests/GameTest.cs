using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine with the example's scenes and the MainMenu objects loaded.
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		Scenes.Register();
		Load("MainMenu");
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Step();
	}

	protected static void Build(Action scene)
	{
		Engine.AddScene("Test", scene);
		Load("Test");
	}

	// The example's level, with extra objects, opened as world 1, phase.level; the ball has landed.
	protected static GameController Level(int phase = 1, int level = 1, Action extra = null)
	{
		Engine.AddScene(LevelManager.GetLevelName(1, phase, level), () => {
			Scenes.Level();
			if (extra != null) extra();
		});
		LevelManager.Instance.LoadLevel(1, phase, level);
		Engine.Step();
		Engine.Run(1f);
		return Scenes.game;
	}

	protected static void Send(EventTypes e) { LeanTween.dispatchEvent((int)e); }

	protected static void Jump()
	{
		Engine.Press(KeyCode.Space);
		Engine.Step();
		Engine.Release(KeyCode.Space);
	}

	protected static GameObject Planet { get { return Scenes.player.transform.parent.gameObject; } }

	protected static GameObject Sphere(string tag, Vector3 position, float radius = 0.5f, bool trigger = true)
	{
		GameObject go = new GameObject(tag) { tag = tag };
		go.transform.position = position;
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return go;
	}

	protected static GameObject Child(GameObject parent, string name = "Child")
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	// The newest object of that name: a prefab's copy rather than the prefab.
	protected static GameObject Named(string name) { return Engine.objects.FindLast(go => go.name == name); }

	protected static float Alpha(GameObject go) { return go.renderer.material.color.a; }
}
