// Stand-in for the Unity engine: Object, the base of every scene object and asset.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// Instance IDs come from the runtime hash code, which two live objects may share, while
		/// Unity's instance IDs are unique among loaded objects.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return aLive == bLive;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (o) Engine.Destroy(o, t); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) {
			return Engine.Clone(original, null, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, position, rotation);
		}

		public static Object FindObjectOfType(Type type) {
			foreach (Object o in Engine.FindAll(type)) return o;
			return null;
		}
		// The array's element type is the type asked for, so callers may cast it to that array.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>(Engine.FindAll(type));
			Object[] result = (Object[])System.Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	/// <summary>
	/// Unity's HideFlags has several more flags; this stub defines only this one.
	/// </summary>
	public enum HideFlags { HideAndDontSave = 13 }
}
