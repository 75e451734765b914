/*
 * Stand-in for Unity: what draws, kept as data with no renderer. Sprite and AudioClip are blank
 * placeholders that carry a name; Text and Image are the UI's, in UnityEngine.UI.
 */
namespace UnityEngine {
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public string sortingLayerName = "Default";
		public Color color = Color.white;
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public float fillAmount = 1;
	}
}
