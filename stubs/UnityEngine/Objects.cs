// Stand-in for the Unity engine: objects, components and the parts the scripts hold.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		/// <summary>
		/// Takes only GameObjects here: a component throws an invalid cast, while Unity's Destroy
		/// also removes a single component.
		/// </summary>
		public static void Destroy (Object obj) { Engine.destroyed.Add((GameObject)obj); }
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public GameObject (string name) : this(name, true) {}
		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene) Engine.objects.Add(this);
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }
		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (Engine.objects.Contains(this)) Engine.Send(c, "Awake");
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		internal Component Clone () { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		// Keeps the world position, as the engine does.
		public Transform parent {
			get { return parentTransform; }
			set { Vector3 p = position; parentTransform = value; value.children.Add(this); position = p; }
		}
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}
		internal Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public void Rotate (Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Translate (Vector3 translation) { position = position + rotation * translation; }
		public void LookAt (Vector3 worldPosition) {
			if (Vector3.Distance(worldPosition, position) > 0) rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	// A box of size centred on its object.
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object {
		public Texture2D mainTexture;
	}

	public class Texture2D : Object {}
	public class GUISkin : Object {}
	public class AudioClip : Object {}

	public class AudioSource : Component {
		public float volume = 1;
		public AudioClip clip;
		/// <summary>
		/// Records the clip's name for the host to print instead of playing it; volume is not
		/// applied.
		/// </summary>
		public void Play () { Engine.sounds.Add(clip.name); }
	}

	// Orthographic, looking along world forward.
	public class Camera : Component {
		public float orthographicSize = 5;
		/// <summary>
		/// Returns the first camera in the scene whatever its tag, while Unity's Camera.main looks
		/// for an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x + halfWidth) / (2 * halfWidth) * Screen.width, (p.y - c.y + orthographicSize) / (2 * orthographicSize) * Screen.height, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 s) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (s.x / Screen.width * 2 - 1) * halfWidth, c.y + (s.y / Screen.height * 2 - 1) * orthographicSize, c.z + s.z);
		}
	}
}
