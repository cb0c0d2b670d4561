// Stand-in for the Unity engine, which can't be had here: only the members the game calls, a
// simulated player loop (frames, coroutines, level loading) and the player's typed commands that
// print the screen as a text tree. See shared/DESIGN.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { Escape, Home }
	public enum HideFlags { None, HideInHierarchy }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
	}

	public class Object {
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed, kept;
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
		public override string ToString() { return ""; }
		public static void DontDestroyOnLoad(Object o) { o.kept = true; }

		/// <summary>Takes a GameObject out of the level; its components get OnDestroy.</summary>
		public static void Destroy(Object o) {
			// Destruction happens at once here, while Unity defers it to the end of the current
			// frame. Only a GameObject is detached and walked; any other object is only flagged.
			GameObject go = o as GameObject;
			if (go != null) {
				go.transform.parent = null;
				Player.roots.Remove(go);
				foreach (GameObject g in Player.Tree(go)) {
					foreach (Component c in g.components) {
						c.Message("OnDestroy");
						c.destroyed = true;
					}
					g.destroyed = true;
				}
			}
			o.destroyed = true;
		}
	}

	public class GameObject : Object {
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Player.roots.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes here; no OnEnable or OnDisable runs, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public void SetActiveRecursively(bool value) {
			foreach (GameObject go in Player.Tree(this)) {
				go.active = value;
			}
		}

		/// <summary>Adds the component and runs its Awake at once.</summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			c.Message("Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			return Player.Tree(this).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// A method name that no component declares is ignored here, while Unity's default logs an
		/// error for a missing receiver.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (Component c in components.ToArray()) {
				c.Message(methodName);
			}
		}

		public static GameObject Find(string name) {
			return Player.Find(name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		/// <summary>Calls the parameterless method of that name, found as Unity finds it: even
		/// when private, on the most derived type that declares it.</summary>
		internal void Message(string methodName) {
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType) {
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent {
			get { return _parent; }
			set {
				// The local position is kept here, while Unity keeps the world position when the
				// parent changes.
				if (_parent != null) _parent.children.Remove(this); else Player.roots.Remove(gameObject);
				_parent = value;
				if (value != null) value.children.Add(this); else Player.roots.Add(gameObject);
			}
		}

		public Vector3 position {
			// Offsets add up here without the parents' rotation or scale, unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		/// <summary>Finds a child by a path of names split by '/', active or not.</summary>
		public Transform Find(string path) {
			Transform t = this;
			foreach (string name in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == name);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public override string ToString() { return localEulerAngles.z == 0 ? "" : " angle " + localEulerAngles.z.ToString("0.#"); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs the routine up to its first yield now, the rest with the frames.</summary>
		public void StartCoroutine(IEnumerator routine) {
			Player.Resume(new Player.Routine { owner = this, steps = routine });
		}
	}

	public class BoxCollider : Behaviour {
		public Vector3 size;
	}

	public struct RaycastHit {
		public BoxCollider collider;
	}

	public class AudioClip : Object {
	}

	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("[sound] " + clip.name); }
	}

	public static class Resources {
		/// <summary>
		/// Every path gives a clip here; Unity gives null when no resource has that path.
		/// </summary>
		public static Object Load(string path) { return new AudioClip { name = path }; }
	}

	public static class Input {
		public static bool GetMouseButtonDown(int button) { return button == 0 && Player.touch; }
		public static bool GetKeyDown(KeyCode key) { return Player.keys.Contains(key); }
	}

	public static class Time {
		/// <summary>
		/// Every frame has a fixed length here, while Unity measures each frame.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
		public static int frameCount { get; internal set; }
		public static float time { get { return frameCount / 60f; } }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation {
		internal string level;
		internal int frames;
		public float progress { get { return Math.Min(1f, frames / 120f); } }
	}

	public static class Application {
		static string dataPath = Path.Combine(Path.GetTempPath(), "racing-data");
		public static int targetFrameRate;

		/// <summary>
		/// The data goes to a temporary folder here, and this setter has no counterpart in Unity's
		/// read-only property.
		/// </summary>
		public static string persistentDataPath {
			get { return Directory.CreateDirectory(dataPath).FullName; }
			set { dataPath = value; }
		}

		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }

		public static void Quit() {
			Console.WriteLine("[quit]");
			Player.quit = true;
		}

		/// <summary>Builds the level after two simulated seconds, destroying the old one then.</summary>
		public static AsyncOperation LoadLevelAsync(string name) {
			return Player.loading = new AsyncOperation { level = name };
		}
	}

	/// <summary>
	/// The player: the registered levels, the frame loop, the typed commands and the text screen.
	/// </summary>
	public static class Player {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wake;
		}

		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool touch, quit;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static AsyncOperation loading;
		static List<Routine> routines = new List<Routine>();

		internal static List<GameObject> Tree(GameObject go) {
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform c in go.transform.children) all.AddRange(Tree(c.gameObject));
			return all;
		}

		internal static List<GameObject> All() { return roots.SelectMany(Tree).ToList(); }

		internal static void Resume(Routine r) {
			if (r.steps.MoveNext()) {
				WaitForSeconds wait = r.steps.Current as WaitForSeconds;
				r.wake = Time.time + (wait == null ? 0 : wait.seconds);
				routines.Add(r);
			}
		}

		/// <summary>Destroys the objects of the old level, except those kept, and builds this one.</summary>
		public static void Load(string level) {
			foreach (GameObject go in roots.ToArray()) {
				if (!go.kept) Object.Destroy(go);
			}
			levels[level]();
		}

		static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) {
				Time.frameCount++;
				List<MonoBehaviour> live = All().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Runs).ToList();
				foreach (MonoBehaviour b in live.Where(b => !b.started && Runs(b))) {
					b.started = true;
					b.Message("Start");
				}
				foreach (MonoBehaviour b in live.Where(Runs)) {
					b.Message("Update");
					// FixedUpdate runs once per frame here, while Unity runs it on its own fixed
					// timestep.
					b.Message("FixedUpdate");
				}
				foreach (Routine r in routines.ToArray()) {
					// A routine stops only when its owner is destroyed, while Unity also stops it
					// when the owner's object is deactivated.
					if (!r.owner) {
						routines.Remove(r);
					} else if (Time.time + 1e-4f >= r.wake) {
						routines.Remove(r);
						Resume(r);
					}
				}
				keys.Clear();
				touch = false;
				if (loading != null && ++loading.frames >= 120) {
					string level = loading.level;
					loading = null;
					Load(level);
				}
			}
		}

		/// <summary>The active object whose name, or the end of whose path, is the given path.</summary>
		public static GameObject Find(string path) {
			return All().FirstOrDefault(g => g.activeInHierarchy && (g.name == path || PathOf(g).EndsWith("/" + path)));
		}

		static string PathOf(GameObject go) {
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		/// <summary>Clicks the object if its collider is enabled, as NGUI's camera would.</summary>
		public static void Click(string path) {
			GameObject go = Find(path);
			BoxCollider box = go ? go.GetComponent<BoxCollider>() : null;
			if (box == null || !box.enabled) {
				Console.WriteLine("nothing to click: " + path);
				return;
			}
			UICamera.lastHit = new RaycastHit { collider = box };
			go.SendMessage("OnClick");
		}

		/// <summary>Reads one command a line; after each, one simulated second and the screen.</summary>
		public static void Run(TextReader input) {
			Second();
			for (string line; !quit && (line = input.ReadLine()) != null; ) {
				Console.WriteLine("> " + line);
				string[] a = line.Trim().Split(new char[] { ' ' }, 3);
				KeyCode key;
				GameObject go = a[0] == "type" && a.Length > 1 ? Find(a[1]) : null;
				UIInput field = go ? go.GetComponent<UIInput>() : null;
				if (a[0] == "click" && a.Length > 1) {
					Click(a[1]);
				} else if (a[0] == "touch") {
					touch = true;
				} else if (a[0] == "key" && a.Length > 1 && Enum.TryParse(a[1], out key)) {
					keys.Add(key);
				} else if (field != null) {
					field.text = a.Length > 2 ? a[2] : "";
				} else if (a[0] != "wait") {
					Console.WriteLine("commands: click PATH, touch, key Escape|Home, type PATH TEXT, wait");
				}
				Second();
			}
		}

		static void Second() {
			if (quit) return;
			Frames(60);
			foreach (GameObject go in roots.ToArray()) Print(go, "");
		}

		static void Print(GameObject go, string indent) {
			if (!go.active || go.hideFlags != HideFlags.None) return;
			Console.WriteLine(indent + go.name + string.Concat(go.components.Select(c => c.ToString())));
			foreach (Transform c in go.transform.children) Print(c.gameObject, indent + "  ");
		}
	}
}
