using UnityEngine;
using System;

[Serializable]
public enum ACHIEVEMENT_TYPE
{
	/// <summary>
	/// Index into the 8 stored counters of the "Ach" blob.
	/// </summary>
	KILLING, KILLING_BY_PISTOL, KILLING_BY_ACID, KILLING_BY_PLASMA, KILLING_BY_TARAN, BONUS, GUN_PICKUP, LEVEL_WITHOUT_DIE
}
