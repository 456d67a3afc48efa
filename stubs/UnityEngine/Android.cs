// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject) and the
// JavaVM attach call: no Java runs here. Each call is logged and answers a default (false, 0, or
// a new object), as a device whose Java side has nothing to report.
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		protected static T Answer<T>(string call) {
			Debug.Log("Java " + call);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(call);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Answer<object>(className + "." + methodName); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(className + "." + methodName); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {}
		public void CallStatic(string methodName, params object[] args) { Answer<object>(className + "." + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(className + "." + methodName); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(className + "." + fieldName); }
	}

	public static class JavaVM {
		public static int AttachCurrentThread() { return 0; }
	}
}
