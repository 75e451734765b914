/*
 * Does the part of Unity's editor: builds scene 0 and the three prefabs in code with the real
 * components, sets the serialized fields by name as Unity's loader does, and registers them with
 * the stand-in. Sprites and clips are blank placeholders named after their fields.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene {
	private static bool registered;

	/// <summary>Registers the scene and prefabs once, then loads scene 0 with time running.</summary>
	public static void Load() {
		if (!registered) {
			registered = true;
			Engine.AddScene(Build);
			Engine.AddPrefab(Element("EnemyElement", typeof(EnemyElement), typeof(IXDENIACollectibleComponent)));
			Engine.AddPrefab(Element("PlayerElement", typeof(PlayerElement), typeof(FlickComponent)));
			GameObject spark = new GameObject("HitSpark");
			spark.AddComponent<SpriteRenderer>();
			spark.AddComponent<Spark>();
			spark.AddComponent<Rigidbody2D>();
			Engine.AddPrefab(spark);
		}
		Time.timeScale = 1;
		Engine.Load(0);
	}

	private static void Build() {
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>().orthographicSize = 5;
		camera.transform.position = new Vector3(0, 0, -10);

		GameObject tapToStart = new GameObject("TapToStartScreen");
		tapToStart.AddComponent<Text>().text = "Tap to start";
		tapToStart.SetActive(false);
		GameObject tutorial = new GameObject("TutorialText");
		tutorial.AddComponent<Text>().text = "tutorialText";
		tutorial.SetActive(false);

		GameObject manager = new GameObject("GameManager");
		GameManager gameManager = manager.AddComponent<GameManager>();
		Placeholders(gameManager, typeof(Sprite));
		Set(gameManager, "tapToStartScreen", tapToStart.AddComponent<TapToStartScreen>());
		Set(gameManager, "tutorialText", tutorial.GetComponent<Text>());
		manager.AddComponent<PerlinShake>();

		GameObject sounds = new GameObject("Sounds");
		Placeholders(sounds.AddComponent<Sounds>(), typeof(AudioClip));
		sounds.AddComponent<AudioSource>();

		GameObject score = new GameObject("Score");
		score.AddComponent<Text>();
		score.AddComponent<Score>();

		GameObject lives = new GameObject("LivesBar");
		lives.AddComponent<LivesBar>();
		for (int i = 1; i <= 12; ++i) {
			GameObject heart = new GameObject("Heart" + i);
			heart.AddComponent<SpriteRenderer>().sprite = new Sprite("heart");
			heart.transform.parent = lives.transform;
		}

		GameObject energy = new GameObject("EnergyBar");
		GameObject fill = new GameObject("Fill");
		fill.transform.parent = energy.transform;
		Set(energy.AddComponent<EnergyBar>(), "fillImage", fill.AddComponent<Image>());

		GameObject skip = new GameObject("SkipButton") { tag = "SkipButton" };
		skip.AddComponent<Text>().text = "Skip";

		string[] buttons = { "Fire", "Water", "Plant" };
		for (int i = 0; i < buttons.Length; ++i) {
			GameObject button = new GameObject(buttons[i]);
			button.AddComponent<ElementButton>();
			button.AddComponent<DragButton>();
			button.AddComponent<SpriteRenderer>().sprite = new Sprite(buttons[i].ToLower() + "Button");
			button.AddComponent<BoxCollider2D>();
			IXDENIAAnchorComponent anchor = button.AddComponent<IXDENIAAnchorComponent>();
			anchor.anchorType = IXDENIAAnchorComponent.AnchorType.BOTTOM_CENTER;
			anchor.xOffset = (i - 1) * 1.5f;
			anchor.yOffset = 0.8f;
		}

		float halfWidth = 5f * Screen.width / Screen.height;
		foreach (float side in new[] { -1f, 1f }) {
			GameObject wall = new GameObject(side < 0 ? "LeftWall" : "RightWall") { tag = "Obstacle", layer = 8 };
			wall.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 20);
			wall.transform.position = new Vector3(side * (halfWidth + 0.1f), 0, 0);
		}
	}

	private static GameObject Element(string name, System.Type behaviour, System.Type other) {
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>();
		GameObject background = new GameObject("Background");
		background.AddComponent<SpriteRenderer>().sprite = new Sprite("background");
		background.transform.parent = go.transform;
		Element element = go.AddComponent<Element>();
		Placeholders(element, typeof(Sprite));
		Set(element, "backgroundSpriteRenderer", background.GetComponent<SpriteRenderer>());
		Add(go, behaviour);
		Add(go, other);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
		return go;
	}

	private static void Add(GameObject go, System.Type type) {
		typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
	}

	/// <summary>A blank placeholder named after each field of that type.</summary>
	private static void Placeholders(Component component, System.Type type) {
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			if (field.FieldType == type) {
				field.SetValue(component, System.Activator.CreateInstance(type, field.Name));
			}
		}
	}

	/// <summary>Sets a serialized field by name, as Unity's loader does.</summary>
	private static void Set(Component component, string field, object value) {
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
	}
}
