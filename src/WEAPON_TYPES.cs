/*
 * Serializable list of weapon kinds, each backed by an integer value.
 */
using UnityEngine;
using System;

[Serializable]
public enum WEAPON_TYPES
{
	/// <summary>
	/// Values run 0 to 7 through PLASMA; TARAN and NUM_TYPES both equal 9.
	/// </summary>
	PISTOL, MINIGUN, SHOTGUN, GRENADE, ROCKET, ACID, GRAVY, PLASMA, TARAN = 9, NUM_TYPES = 9
}
