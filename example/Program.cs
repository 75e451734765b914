/*
 * The start: does Unity's part for one run. It loads scene 0, then reads typed commands from
 * standard input and runs frames of 1/60 s with the pointer's state (see README.md).
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program {
	private const float FRAME = 1 / 60f;
	private static Vector2 pointer = new Vector2(Screen.width / 2, Screen.height / 2);
	private static bool down;

	public static void Main() {
		Scene.Load();
		Engine.Frame(FRAME, pointer, down);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			try {
				Run(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("cannot read: " + line);
			}
		}
	}

	private static void Run(string[] words) {
		switch (words[0]) {
			case "press":
			case "move":
				pointer = new Vector2(Number(words[1]), Number(words[2]));
				down = true;
				Engine.Frame(FRAME, pointer, down);
				break;
			case "release":
				down = false;
				Engine.Frame(FRAME, pointer, down);
				break;
			case "wait":
				for (int i = (int)Math.Round(Number(words[1]) / FRAME); i > 0; --i) {
					Engine.Frame(FRAME, pointer, down);
				}
				break;
			case "click":
				Click(words[1], words[2]);
				break;
			case "look":
				Console.WriteLine(Engine.Describe());
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>What a UI button's click does: calls the method on the components of the active object of that name.</summary>
	private static void Click(string objectName, string method) {
		foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
			MethodInfo found = behaviour.GetType().GetMethod(method, Type.EmptyTypes);
			if (behaviour.name == objectName && found != null) {
				found.Invoke(behaviour, null);
				return;
			}
		}
		Console.WriteLine("no active " + objectName + " with " + method);
	}

	private static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
