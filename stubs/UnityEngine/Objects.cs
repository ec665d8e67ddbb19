// Stand-in for the Unity engine: objects, the transform tree and the components that the scripts use.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		static GameObject Owner(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		/// <summary>
		/// Clones the whole tree of the original and returns the clone of the original's type.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = Owner(original);
			GameObject clone = Engine.Clone(source, position, rotation);
			return original is GameObject ? clone : (Object)clone.components[source.components.IndexOf((Component)original)];
		}
		/// <summary>
		/// Destroy takes only a GameObject here, so a component passed in throws on the cast;
		/// Unity's Destroy also accepts a component and removes just that component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.destroying.Add((GameObject)obj); }
		public static void DontDestroyOnLoad(Object target) { Owner(target).kept = true; }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, kept, prefab;

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Engine.Attach(this, c);
			return c;
		}
		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		/// <summary>
		/// The behaviours below that change state get OnDisable, or Awake (once) and OnEnable.
		/// </summary>
		public void SetActive(bool value) {
			if (activeSelf == value)
				return;
			if (!value)
				Engine.Sleep(this);
			activeSelf = value;
			if (value)
				Engine.Wake(this);
		}

		/// <summary>
		/// Matches only the exact name of an active, undestroyed object; Unity's GameObject.Find
		/// also treats a name containing '/' as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects)
				if (go.name == name && !go.destroyed && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public sealed class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// Setting the parent keeps the world pose.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}
		internal void SetParent(Transform value) {
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = value;
			if (value != null)
				value.children.Add(this);
		}

		public Vector3 position {
			// World position and rotation here compose only parents' positions and rotations,
			// because this Transform has no scale; Unity also applies the parents' scale.
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) {
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { localRotation *= Quaternion.Euler(eulerAngles); }
	}

	/// <summary>
	/// Scripts; the engine calls their message methods by name.
	/// </summary>
	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.AddTimer(this, methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddTimer(this, methodName, time, repeatRate); }
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public sealed class Renderer : Component {
		public Material material = new Material();
	}

	public sealed class Light : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	public sealed class Camera : Component {
		public float fieldOfView = 60;

		/// <summary>
		/// The first camera in the scene tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() && go.activeInHierarchy)
						return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	/// <summary>
	/// The stand-in's only collider: centre (local) and radius.
	/// </summary>
	public sealed class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
	}

	public sealed class AudioSource : Component {
		public AudioClip clip;
		public bool mute;
		public float pitch = 1;

		/// <summary>
		/// Plays nothing: it only logs "[sound] " and the clip's name unless muted, whereas Unity
		/// plays the clip's audio.
		/// </summary>
		public void PlayOneShot(AudioClip clip) {
			if (!mute)
				Debug.Log("[sound] " + clip.name);
		}
	}

	public class Texture2D : Object {}
	public class Font : Object {}
	public class AudioClip : Object {}
}
