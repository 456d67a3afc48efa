// Stand-in for the Unity engine: the scene, the frame loop and Instantiate. The host drives it:
// it builds scenes inside Build, registers a scene builder, and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static readonly List<(Object target, float time)> toDestroy = new List<(Object, float)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static int building;
		static string levelToLoad;

		// Gives the builder of a level's scene, or null for a name the build does not hold; the host sets it.
		public static Func<string, Action> SceneBuilder;
		// Exceptions thrown by game code, logged and counted as the engine does and then passed over.
		public static int ExceptionCount;

		class Invocation {
			public MonoBehaviour target;
			public string method;
			public float time, rate;
		}

		internal static List<GameObject> Objects() { return scene; }

		internal static void Register(GameObject go) { scene.Add(go); }

		// Everything created inside action gets its Awake and OnEnable only when action ends, so a
		// builder can set the inspector fields first, as a loaded scene has them.
		public static void Build(Action action) {
			building++;
			try { action(); } finally { building--; }
			if (building == 0) AwakePending();
		}

		// Takes an object and its children out of the scene: a prefab that Instantiate copies.
		public static GameObject MakePrefab(GameObject go) {
			go.asset = true;
			scene.Remove(go);
			foreach (Transform child in go.transform.Children()) MakePrefab(child.gameObject);
			return go;
		}

		public static void LoadLevel(string name) {
			if (SceneBuilder?.Invoke(name) == null) Debug.LogError("Level '" + name + "' couldn't be loaded because it is not added to the build settings.");
			else levelToLoad = name;
		}

		// Starts from nothing: no objects, time zero, no input; for a new run or a test.
		public static void Reset() {
			foreach (GameObject go in scene.ToArray()) Kill(go);
			scene.Clear();
			toAwake.Clear();
			toDestroy.Clear();
			invokes.Clear();
			levelToLoad = null;
			ExceptionCount = 0;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Physics.Reset();
			Network.Reset();
			Application.loadedLevelName = "";
		}

		internal static void Report(Exception e) {
			ExceptionCount++;
			Debug.LogError(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
		}

		static void AwakePending() {
			while (toAwake.Count > 0) {
				MonoBehaviour[] pending = toAwake.ToArray();
				toAwake.Clear();
				foreach (MonoBehaviour b in pending) Wake(b);
			}
		}

		static void Wake(MonoBehaviour b) {
			if (!b || b.awoken || !b.gameObject.active || b.gameObject.asset) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b && b.enabled) Call(b, "OnEnable");
		}

		internal static void Added(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (!b || c.gameObject.asset) return;
			if (building > 0) toAwake.Add(b);
			else Wake(b);
		}

		internal static void ActiveChanged(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (!b) continue;
				if (go.active) {
					if (!b.awoken) Added(b);
					else if (b.enabled) Call(b, "OnEnable");
				} else if (b.awoken) {
					foreach (Coroutine co in b.coroutines) co.done = true;
					if (b.enabled) Call(b, "OnDisable");
				}
			}
		}

		internal static void EnabledChanged(Behaviour c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b && b.awoken && b.gameObject.active) Call(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		// Calls a message that takes no argument; an IEnumerator Start runs as a coroutine.
		static void Call(MonoBehaviour b, string message) {
			MethodInfo m = Messages.Find(b.GetType(), message, false);
			if (m != null) b.Call(m, null);
		}

		static bool Runs(MonoBehaviour b) {
			return b && b.enabled && b.awoken && b.gameObject.active;
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		// A behaviour switched on during the frame gets its Start before its first message.
		static void Broadcast(List<MonoBehaviour> list, string message) {
			foreach (MonoBehaviour b in list) {
				if (!Runs(b)) continue;
				StartOnce(b);
				if (Runs(b)) Call(b, message);
			}
		}

		static void StartOnce(MonoBehaviour b) {
			if (b.started) return;
			b.started = true;
			Call(b, "Start");
		}

		// One frame of the engine.
		public static void Frame() {
			Time.Advance();
			Input.BeginFrame();
			Network.Poll();
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) StartOnce(b);
			List<MonoBehaviour> list = Behaviours();
			// FixedUpdate runs exactly once per frame here, followed by one physics step, whereas
			// Unity runs it zero or more times a frame on a fixed timestep.
			Broadcast(list, "FixedUpdate");
			Physics.Step();
			Broadcast(list, "Update");
			Broadcast(Behaviours(), "LateUpdate");
			GUI.Passes(() => {
				foreach (MonoBehaviour b in Behaviours()) {
					if (!Runs(b)) continue;
					StartOnce(b);
					GUI.BeginScript();
					Call(b, "OnGUI");
				}
			});
			// Coroutines resume here after OnGUI, each due one stepped once a frame, while in
			// Unity a coroutine waiting on null resumes after Update and before LateUpdate.
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.gameObject.active) continue;
				foreach (Coroutine c in b.coroutines.ToArray()) if (c.Due) c.Step();
				b.coroutines.RemoveAll(c => c.done);
			}
			RunInvokes();
			EndFrame();
			// PlayerPrefs.Save is called at the end of every frame here, whereas Unity saves only
			// when a script calls it or the application quits.
			PlayerPrefs.Save();
		}

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) Frame();
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate) {
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method) {
			invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
		}

		static void RunInvokes() {
			foreach (Invocation i in invokes.ToArray()) {
				if (!i.target) { invokes.Remove(i); continue; }
				if (Time.time + 1e-4f < i.time || !invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i);
				else i.time += Mathf.Max(i.rate, Time.deltaTime);
				if (!i.target.gameObject.active) continue;
				if (!i.target.Receive(i.method, null)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		internal static void Destroy(Object o, float t) { toDestroy.Add((o, Time.time + t)); }

		internal static void DestroyNow(Object o) {
			if (o is GameObject go) Kill(go);
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of " + o.name);
			else if (o is Component c) {
				if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			} else o.destroyed = true;
		}

		static void Kill(GameObject go) {
			if (go.destroyed) return;
			foreach (Transform child in go.transform.Children()) Kill(child.gameObject);
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			if (go.transform.parent && !go.transform.parent.destroyed) go.transform.parent = null;
			scene.Remove(go);
		}

		static void EndFrame() {
			foreach (var d in toDestroy.ToArray()) {
				if (d.time > Time.time + 1e-4f) continue;
				toDestroy.Remove(d);
				if (d.target) DestroyNow(d.target);
			}
			if (levelToLoad == null) return;
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in scene.ToArray()) if (!go.transform.root.gameObject.keep) Kill(go);
			invokes.RemoveAll(i => !i.target);
			Application.loadedLevelName = name;
			Time.LevelLoaded();
			Network.LevelLoaded();
			Build(SceneBuilder(name));
		}

		internal static IEnumerable<Object> FindAll(Type type) {
			foreach (GameObject go in scene.ToArray()) {
				if (!go.active) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray()) if (c && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// Instantiate: copies the whole hierarchy and each component's serialized fields, pointing
		// references that lead inside the original at their copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() => {
				copy = CopyHierarchy(source, null, map);
				foreach (var pair in map) if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
				copy.name = source.name + "(Clone)";
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			});
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			Transform from = source.transform, to = copy.transform;
			map[from] = to;
			if (parent) to.parent = parent;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.Attach(copy);
				copy.components.Add(made);
				map[c] = made;
				if (c is Behaviour b) ((Behaviour)made).enabled = b.enabled;
				Added(made);
			}
			foreach (Transform child in from.Children()) CopyHierarchy(child.gameObject, to, map);
			return copy;
		}

		const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map) {
			bool engineType = type.Assembly == typeof(Engine).Assembly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(FieldFlags)) {
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!engineType && !Serialized(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static bool Serialized(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || typeof(IEnumerable).IsAssignableFrom(t)) return false;
			return t.IsSerializable || (t.IsValueType && t.Namespace == "UnityEngine");
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			// A null field of a serializable class stays null in the copy, whereas Unity's
			// serializer gives the copy a new default instance of that class.
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is System.Array array) {
				System.Array copy = System.Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value.GetType().IsValueType) return value;
			object clone = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, clone, value.GetType(), map);
			return clone;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}
}
