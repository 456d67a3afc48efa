using UnityEngine;
using System;

public static class SCORECODES
{
	/// <summary>
	/// Slot in the 33-int "Scor" blob that keeps the player's multiplayer points; slots 0-31 hold the
	/// campaign levels.
	/// </summary>
	public const int MULTIPLAYER_POINTS = 32;
}
