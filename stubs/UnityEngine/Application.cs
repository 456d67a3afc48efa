// Stand-in for the Unity engine: Application, Screen and SystemInfo. A level load takes effect at
// the end of the frame, when the host's scene builder makes the new scene.
using System;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName = "";
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.IPhonePlayer; } }
		public static ThreadPriority backgroundLoadingPriority { get; set; }
		public static bool runInBackground { get; set; }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) {
			Engine.LoadLevel(name);
			return new AsyncOperation();
		}
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public class AsyncOperation : YieldInstruction {}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Screen {
		public static int width = 480;
		public static int height = 320;
		public static bool showCursor { get; set; }
		public static ScreenOrientation orientation { get; set; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class SystemInfo {
		// The machine's name unless the host gives another, so two copies on one machine differ.
		public static string deviceUniqueIdentifier = Environment.MachineName;
		public static bool supportsImageEffects { get { return false; } }
	}
}
