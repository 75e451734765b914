/*
 * Runs scene 0 as the start builds it, frame by frame, and records what the stand-in prints.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Round {
	public static StringWriter Output;
	private static Vector2 pointer;
	private static bool down;

	/// <summary>Loads scene 0 and runs its first frame; with started, taps the screen to begin.</summary>
	public static void Load(bool started = true) {
		Engine.Output = Output = new StringWriter();
		down = false;
		Scene.Load();
		Frame();
		if (started) {
			Press(new Vector2(360, 1200));
			Release();
		}
	}

	/// <summary>An empty scene with a main camera, for a component on an object of its own.</summary>
	public static Camera Empty() {
		Engine.Output = Output = new StringWriter();
		Engine.Clear();
		Time.timeScale = 1;
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		Camera main = camera.AddComponent<Camera>();
		down = false;
		Frame();
		return main;
	}

	/// <summary>The screen point, in pixels, of a world point.</summary>
	public static Vector2 Point(float x, float y) {
		Vector3 viewport = Camera.main.WorldToViewportPoint(new Vector3(x, y, 0));
		return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
	}

	public static void Frame() {
		Engine.Frame(1 / 60f, pointer, down);
	}

	public static void Wait(float seconds) {
		for (int i = (int)Math.Round(seconds * 60); i > 0; --i) {
			Frame();
		}
	}

	/// <summary>Presses or moves the pointer to the screen point and runs a frame.</summary>
	public static void Press(Vector2 screen) {
		pointer = screen;
		down = true;
		Frame();
	}

	public static void Release() {
		down = false;
		Frame();
	}

	public static T Find<T>(string name = null) where T : Component {
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => name == null || c.name == name);
	}

	public static T[] All<T>() where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectsOfType<T>();
	}
}
