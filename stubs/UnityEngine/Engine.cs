// Stand-in for the Unity engine: the scene, the frame loop and the engine's static services
// (time, input, physics, GUI as text, PlayerPrefs). The host builds the scenes and calls Frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		// Builds the named scene's objects, as the editor's scene files would.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<string> gui = new List<string>();
		public static List<string> sounds = new List<string>();
		public static bool quit;
		internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
		internal static string level;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Reset () {
			objects.Clear(); destroyed.Clear(); touching.Clear(); gui.Clear(); sounds.Clear();
			scenes.Clear(); level = null; quit = false; Time.timeScale = 1;
			Input.touchCount = 0; Input.key = KeyCode.None; Input.acceleration = Input.mousePosition = Vector3.zero;
		}

		public static void Load (string name) {
			objects.RemoveAll(o => !o.kept);
			touching.Clear();
			scenes[name]();
		}

		// Takes an object and its children out of the scene, to serve as a prefab.
		public static GameObject Prefab (GameObject o) {
			objects.Remove(o);
			foreach (Transform c in o.transform.children) Prefab(c.gameObject);
			return o;
		}

		public static void Frame () {
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
			Triggers();
			gui.Clear(); GUI.used = false;
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnGUI");
			// Destroyed objects leave the scene at the end of the frame, with their children.
			foreach (GameObject o in destroyed) Prefab(o);
			destroyed.Clear();
			Input.touchCount = 0;
			if (level != null) { string name = level; level = null; Load(name); }
		}

		static List<MonoBehaviour> Behaviours () { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

		internal static void Send (Component c, string message, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(c, args); } catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}

		internal static List<Collider> Colliders () { return objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToList(); }

		// OnTriggerEnter to both sides of each pair that overlaps now and did not the frame before.
		static void Triggers () {
			var now = new HashSet<(Collider, Collider)>();
			List<Collider> all = Colliders();
			foreach (Collider a in all) foreach (Collider b in all) {
				Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * .5f;
				if (a != b && (a.isTrigger || b.isTrigger) && Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z) now.Add((a, b));
			}
			foreach ((Collider a, Collider b) in now.Except(touching).ToList())
				foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>()) Send(m, "OnTriggerEnter", b);
			touching = now;
		}

		// Copies a prefab with its children and components into the scene, pointing the copy's
		// fields that refer into the original at the copy's own parts.
		internal static GameObject Copy (GameObject original) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			copy.name += "(Clone)";
			foreach (GameObject o in map.Values.OfType<GameObject>()) {
				objects.Add(o);
				foreach (Component c in o.components)
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (f.GetValue(c) is Object v && map.ContainsKey(v)) f.SetValue(c, map[v]);
			}
			foreach (GameObject o in map.Values.OfType<GameObject>().ToList())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>()) Send(b, "Awake");
			return copy;
		}

		static GameObject CopyTree (GameObject o, Dictionary<Object, Object> map) {
			var copy = new GameObject(o.name, false) { tag = o.tag };
			map[o] = copy;
			map[o.transform] = copy.transform;
			copy.transform.localPosition = o.transform.localPosition;
			copy.transform.localRotation = o.transform.localRotation;
			foreach (Component c in o.components.Skip(1)) { Component d = c.Clone(); copy.components.Add(d); map[c] = d; }
			foreach (Transform t in o.transform.children) {
				Transform child = CopyTree(t.gameObject, map).transform;
				child.parentTransform = copy.transform;
				copy.transform.children.Add(child);
			}
			return copy;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get { return timeScale / 60; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public static class Screen {
		public static int width = 480, height = 800;
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void LoadLevel (string name) { Engine.level = name; }
		public static void Quit () { Engine.quit = true; }
	}

	public enum KeyCode { None, A, D }

	public struct Touch {
		public Vector2 position;
	}

	// Set by the host: a tap is a touch and a mouse press for one frame; tilt and the held key stay.
	public static class Input {
		public static int touchCount;
		public static Vector3 mousePosition, acceleration;
		public static KeyCode key;
		public static void Tap (float x, float y) { touchCount = 1; mousePosition = new Vector3(x, y, 0); }
		public static bool GetMouseButtonDown (int button) { return touchCount > 0; }
		public static bool GetMouseButton (int button) { return touchCount > 0; }
		public static bool GetKey (KeyCode k) { return k == key; }
		public static Touch GetTouch (int index) { return new Touch { position = new Vector2(mousePosition.x, mousePosition.y) }; }
	}

	// Ints by key, kept in the file that Open names, or in memory when it names none.
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static void Open (string path) {
			file = path;
			values = path != null && File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}
		public static bool HasKey (string key) { return values.ContainsKey(key); }
		public static int GetInt (string key) { int v; values.TryGetValue(key, out v); return v; }
		public static void SetInt (string key, int value) {
			values[key] = value;
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		// The nearest enabled box the ray enters within distance; a box holding the origin is skipped.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in Engine.Colliders()) {
				Vector3 lo = c.transform.position - c.size * .5f, hi = lo + c.size;
				float near = 0, far = best;
				if (Slab(origin.x, direction.x, lo.x, hi.x, ref near, ref far) && Slab(origin.y, direction.y, lo.y, hi.y, ref near, ref far)
					&& Slab(origin.z, direction.z, lo.z, hi.z, ref near, ref far) && near > 0) {
					best = near;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}
		static bool Slab (float o, float d, float lo, float hi, ref float near, ref float far) {
			if (d == 0) return o > lo && o < hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	// Immediate-mode GUI as text: each call adds an item, in screen pixels from the top left.
	public static class GUI {
		public delegate void WindowFunction (int windowID);
		public static GUISkin skin;
		internal static bool used;
		static float offsetX, offsetY;
		static Rect Add (Rect r, string item) {
			r.x += offsetX; r.y += offsetY;
			Engine.gui.Add(item + " " + r);
			return r;
		}
		public static void Label (Rect position, string text) { Add(position, "label \"" + text + "\""); }
		public static void DrawTexture (Rect position, Texture2D image) { Add(position, "texture " + image.name); }
		// True when this frame's click falls in it; the first button hit takes the click.
		public static bool Button (Rect position, string text) {
			Rect r = Add(position, "button \"" + text + "\"");
			if (used || Input.touchCount == 0 || !r.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) return false;
			return used = true;
		}
		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text) {
			offsetX = clientRect.x; offsetY = clientRect.y;
			try { func(id); } finally { offsetX = offsetY = 0; }
			return clientRect;
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}
}
