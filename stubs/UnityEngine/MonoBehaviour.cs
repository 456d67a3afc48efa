// Stand-in for the Unity engine: MonoBehaviour, with coroutines, Invoke and messages found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Messages.Find(GetType(), methodName, value != null);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + name);
				return null;
			}
			// A method that is no coroutine runs at once, and there is nothing to wait for.
			return Call(m, m.GetParameters().Length == 1 ? new[] { value } : null);
		}
		public void StopAllCoroutines() {
			foreach (Coroutine c in coroutines) c.done = true;
		}

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		// Calls a message by name with no argument or one; true when the method exists. A method
		// that returns IEnumerator is started as a coroutine, as the engine does.
		internal bool Receive(string methodName, object value) {
			MethodInfo m = Messages.Find(GetType(), methodName, value != null) ?? Messages.Find(GetType(), methodName, value == null);
			if (m == null) return false;
			Call(m, m.GetParameters().Length == 1 ? new[] { value } : null);
			return true;
		}

		// Calls a message method; one that returns IEnumerator is started as a coroutine, as the
		// engine does, and that coroutine is returned. What the method throws is reported and
		// passed over.
		internal Coroutine Call(MethodInfo m, object[] args) {
			object result;
			try {
				result = m.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Engine.Report(e.InnerException);
				return null;
			}
			return result is IEnumerator routine ? StartCoroutine(routine) : null;
		}
	}

	public class YieldInstruction {}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: a stack of enumerators, the top one stepped once a frame unless it waits.
	public sealed class Coroutine : YieldInstruction {
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		float wakeTime;
		Coroutine waitFor;
		int lastFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			if (routine == null) done = true;
			else stack.Push(routine);
		}

		internal bool Due {
			get {
				if (done || lastFrame == Time.frameCount || Time.time < wakeTime) return false;
				if (waitFor != null && !waitFor.done) return false;
				return true;
			}
		}

		internal void Step() {
			lastFrame = Time.frameCount;
			waitFor = null;
			while (!done) {
				IEnumerator top = stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Engine.Report(e);
					done = true;
					return;
				}
				if (!owner) { done = true; return; }
				if (!more) {
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object current = top.Current;
				if (current is WaitForSeconds wait) {
					wakeTime = Time.time + wait.seconds;
					return;
				}
				if (current is Coroutine other) {
					if (other.done) continue;
					waitFor = other;
					return;
				}
				if (current is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				return;
			}
		}
	}

	// Finds the engine's messages by reflection on the most derived type, public or not.
	static class Messages {
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, bool oneArgument) {
			var key = (type, name, oneArgument);
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length == (oneArgument ? 1 : 0) && !m.IsGenericMethod) { found = m; break; }
			cache[key] = found;
			return found;
		}
	}
}
