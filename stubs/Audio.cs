/*
 * Stand-in for Unity: sound that prints what plays instead of playing it, so a run shows each
 * sound.
 */
namespace UnityEngine {
	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;

		public void Play() {
			Engine.Output.WriteLine("music: " + clip.name + " at volume " + volume);
		}

		public void Stop() {
			Engine.Output.WriteLine("music stopped");
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			Engine.Output.WriteLine("sound: " + clip.name);
		}
	}

	public static class AudioListener {
		private static float listenerVolume = 1;

		public static float volume {
			get { return listenerVolume; }
			set {
				listenerVolume = value;
				Engine.Output.WriteLine("listener volume: " + value);
			}
		}
	}
}
