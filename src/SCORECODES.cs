using UnityEngine;
using System;

public static class SCORECODES
{
	/// <summary>
	/// Slot in the 33-int "Scor" blob; slots 0-31 hold the campaign levels.
	/// </summary>
	public const int MULTIPLAYER_GAMES_COUNT = 32;
}
