/*
 * Stand-in for Unity: the host that Unity's player would be. It holds the scene's objects, runs a
 * frame in Unity's order (Start, physics, pointer, Update, invokes and coroutines, then destroys
 * and a scene load), copies prefabs, and prints the scene as text. The start and the tests call
 * AddScene, AddPrefab, Load, Frame and Describe; nothing is rendered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Pending {
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float due;
			public int afterFrame;
		}

		/// <summary>Where sounds, ads, scene loads and print messages are written.</summary>
		public static TextWriter Output = Console.Out;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> pendingDestroys = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static int? pendingScene;
		internal static float clock;
		private static int frame;
		private static readonly List<Action> scenes = new List<Action>();
		private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		private static List<MonoBehaviour> pressed = new List<MonoBehaviour>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Registers the builder of the next scene index, as the editor's build list does.</summary>
		public static void AddScene(Action build) {
			scenes.Add(build);
		}

		/// <summary>Takes the object and its children out of the scene and serves it to Resources.Load by name.</summary>
		public static void AddPrefab(GameObject prefab) {
			RemoveFromScene(prefab.transform);
			prefabs[prefab.name] = prefab;
		}

		/// <summary>Destroys the scene's objects, cancels their invokes and coroutines, and builds the scene again.</summary>
		public static void Load(int index) {
			Clear();
			Output.WriteLine("scene " + index + " loaded");
			scenes[index]();
		}

		/// <summary>Empties the scene, as before the first load.</summary>
		public static void Clear() {
			objects.ForEach(go => go.destroyed = true);
			objects.Clear();
			started.Clear();
			invokes.Clear();
			routines.Clear();
			touching.Clear();
			pressed.Clear();
			pendingDestroys.Clear();
			pendingScene = null;
		}

		/// <summary>Runs one frame of the given length with the pointer's state for that frame.</summary>
		public static void Frame(float seconds, Vector2 pointer, bool down) {
			++frame;
			Input.Set(pointer, down);
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;

			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().FindAll(b => !started.Contains(b))).Count > 0) {
				foreach (MonoBehaviour behaviour in fresh) {
					if (started.Add(behaviour)) {
						Send(behaviour, "Start");
					}
				}
			}

			if (Time.deltaTime > 0) {
				Physics2D.Step(touching);
			}

			if (Input.GetMouseButtonDown(0)) {
				Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				pressed = Behaviours().FindAll(b => b.GetComponent<BoxCollider2D>() != null && b.GetComponent<BoxCollider2D>().Contains(point));
				pressed.ForEach(b => Send(b, "OnMouseDown"));
			}
			else if (Input.GetMouseButtonUp(0)) {
				pressed.ForEach(b => Send(b, "OnMouseUp"));
				pressed.Clear();
			}

			Behaviours().FindAll(started.Contains).ForEach(b => Send(b, "Update"));

			foreach (Pending due in invokes.FindAll(i => i.due <= clock).OrderBy(i => i.due)) {
				if (invokes.Remove(due)) {
					Send(due.owner, due.method);
				}
			}
			foreach (Routine routine in routines.FindAll(r => r.afterFrame < frame && r.due <= clock)) {
				if (routines.Contains(routine)) {
					Step(routine);
				}
			}

			foreach (GameObject go in pendingDestroys) {
				Remove(go.transform);
			}
			pendingDestroys.Clear();
			if (pendingScene != null) {
				int index = pendingScene.Value;
				pendingScene = null;
				Load(index);
			}
		}

		/// <summary>One line per active object that draws; copies with no collider are counted on one line.</summary>
		public static string Describe() {
			List<string> lines = new List<string>();
			Dictionary<string, int> counted = new Dictionary<string, int>();
			foreach (GameObject go in objects.Where(o => o.activeInHierarchy)) {
				SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
				UI.Text text = go.GetComponent<UI.Text>();
				UI.Image image = go.GetComponent<UI.Image>();
				string drawn = text != null ? "\"" + text.text + "\"" : image != null ? "fill " + image.fillAmount.ToString("0.00")
					: sprite != null && sprite.sprite != null ? sprite.sprite.name : null;
				if (drawn == null) {
					continue;
				}
				if (go.name.EndsWith("(Clone)") && go.GetComponent<Collider2D>() == null) {
					counted[go.name] = counted.GetValueOrDefault(go.name) + 1;
				}
				else {
					lines.Add(go.name + " " + (Vector2)go.transform.position + " " + drawn);
				}
			}
			lines.AddRange(counted.Select(c => c.Key + " x" + c.Value));
			return string.Join(Environment.NewLine, lines);
		}

		internal static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				if (go.activeInHierarchy) {
					found.AddRange(go.components.OfType<MonoBehaviour>());
				}
			}
			return found;
		}

		internal static List<MonoBehaviour> Behaviours(GameObject go) {
			return go.components.OfType<MonoBehaviour>().ToList();
		}

		internal static MethodInfo FindMethod(Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo method)) {
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name);
				}
				methods[(type, name)] = method;
			}
			return method;
		}

		/// <summary>Calls the message on a live, active behaviour; a behaviour without it is skipped.</summary>
		internal static object Send(MonoBehaviour behaviour, string name, params object[] args) {
			MethodInfo method = FindMethod(behaviour.GetType(), name);
			if (method == null || behaviour.IsDestroyed() || !behaviour.gameObject.activeInHierarchy) {
				return null;
			}
			return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}

		internal static void Step(Routine routine) {
			if (routine.steps == null || !routine.steps.MoveNext()) {
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.due = clock + (wait == null ? 0 : wait.seconds);
			routine.afterFrame = frame;
		}

		private static void Remove(Transform transform) {
			GameObject go = transform.gameObject;
			if (go.destroyed) {
				return;
			}
			go.destroyed = true;
			objects.Remove(go);
			started.ExceptWith(go.components.OfType<MonoBehaviour>());
			invokes.RemoveAll(i => ReferenceEquals(i.owner.gameObject, go));
			routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, go));
			transform.children.ForEach(Remove);
		}

		private static void RemoveFromScene(Transform transform) {
			objects.Remove(transform.gameObject);
			transform.children.ForEach(RemoveFromScene);
		}

		/// <summary>
		/// Instantiate: a deep copy of the object and its children, each component copied field by
		/// field, with references to the original's own objects and components pointed at the copy's.
		/// </summary>
		internal static GameObject Copy(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyObject(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform))) {
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue(pair.Key);
						if (value is Object && map.TryGetValue((Object)value, out Object mapped)) {
							value = mapped;
						}
						else if (value is Array) {
							value = ((Array)value).Clone();
						}
						field.SetValue(pair.Value, value);
					}
				}
			}
			return copy;
		}

		private static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component component in original.components) {
				Component made = (Component)Activator.CreateInstance(component.GetType());
				made.gameObject = copy;
				copy.components.Add(made);
				map[component] = made;
			}
			original.transform.children.ForEach(child => CopyObject(child.gameObject, copy.transform, map));
			return copy;
		}
	}
}
