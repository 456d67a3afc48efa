using UnityEngine;
using System;

[Serializable]
public enum SCORECODES
{
	/// <summary>
	/// Slot in the 33-int "Scor" blob; slots 0-31 hold the campaign levels.
	/// </summary>
	MULTIPLAYER_GAMES_COUNT = 32
}
