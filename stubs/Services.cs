/*
 * Stand-in for Unity: Resources, PlayerPrefs and SceneManager, served by the host; and a plain
 * stand-in for the ads service, which prints what it is asked and shows nothing.
 */
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		/// <summary>The prefab registered under that name with Engine.AddPrefab.</summary>
		public static Object Load(string name) {
			return Engine.prefabs.GetValueOrDefault(name);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>Carried out at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) {
			Engine.pendingScene = sceneBuildIndex;
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static void Initialize(string gameId, bool testMode) {
			Engine.Output.WriteLine("ads: initialised for " + gameId + (testMode ? " in test mode" : ""));
		}

		public static void Show() {
			Engine.Output.WriteLine("ads: an ad is shown");
		}
	}
}
