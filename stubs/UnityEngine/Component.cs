// Stand-in for the Unity engine: Component and Behaviour, the parts a GameObject holds.
using System;

namespace UnityEngine {
	public class Component : Object {
		GameObject _gameObject;

		internal void Attach(GameObject go) { _gameObject = go; }

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }

		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return _gameObject.collider; } }
		public Camera camera { get { return _gameObject.camera; } }
		public GUITexture guiTexture { get { return _gameObject.guiTexture; } }
		public GUIText guiText { get { return _gameObject.guiText; } }
		public AudioSource audio { get { return _gameObject.audio; } }
		public NetworkView networkView { get { return _gameObject.networkView; } }

		/// <summary>
		/// Only this overload exists here; Unity's Component also has SendMessage with just a name,
		/// or with a value argument.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}
}
