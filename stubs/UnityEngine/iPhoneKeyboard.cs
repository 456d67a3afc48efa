// Stand-in for the Unity engine: the iPhone keyboard's autorotation switches.
namespace UnityEngine {
	public static class iPhoneKeyboard {
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
	}
}
