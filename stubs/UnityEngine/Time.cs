// Stand-in for the Unity engine: Time, advanced one fixed step a frame so runs repeat.
namespace UnityEngine {
	public static class Time {
		static float levelStart;

		public static float fixedDeltaTime = 0.02f;
		public static float time { get; private set; }
		public static float deltaTime { get { return fixedDeltaTime; } }
		public static int frameCount { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
		public static float realtimeSinceStartup { get { return time; } }

		internal static void Advance() {
			frameCount++;
			time += fixedDeltaTime;
		}
		internal static void LevelLoaded() { levelStart = time; }
		internal static void Reset() { time = levelStart = 0; frameCount = 0; }
	}
}
