// Stand-in for the Unity engine: GameObject, a named, tagged holder of components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		internal bool asset;
		bool _active = true;
		string _tag = "Untagged";

		public GameObject(string name, params Type[] components) {
			this.name = name;
			Transform t = new Transform();
			t.Attach(this);
			this.components.Add(t);
			Engine.Register(this);
			foreach (Type type in components) AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is taken as a tag here, where Unity throws when the tag is not defined in the
		/// tag manager.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }

		// Unity 3 semantics: each object has its own flag; a parent's flag does not switch its children.
		public bool active {
			get { return _active; }
			set {
				if (_active == value) return;
				_active = value;
				if (!asset) Engine.ActiveChanged(this);
			}
		}
		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform.Children()) child.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1 })
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			// A network view added to a scene object takes the level's next scene id; a copy made by
			// Instantiate takes its original's, and Network.Instantiate gives its own.
			if (c is NetworkView view) view.viewID = Network.NextSceneViewID();
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent(Type type) {
			if (type == null) return null;
			foreach (Component c in components) if (c && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (Component c in components) if (c && c.GetType().Name == type) return c;
			return null;
		}

		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public NetworkView networkView { get { return (NetworkView)GetComponent(typeof(NetworkView)); } }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b) b.Receive(methodName, value);
			}
		}

		/// <summary>
		/// Only the object's own name is compared here, so a path such as "Parent/Child" finds
		/// nothing; Unity's Find follows such a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.Objects()) if (go.active && go.name == name) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			foreach (GameObject go in Engine.Objects()) if (go.active && go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Objects()) if (go.active && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }
}
