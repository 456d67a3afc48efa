/*
 * Holds one record of a level number, points, a player's ID, the game mode and a player name; the
 * four-argument constructor passes an empty name on to the full one.
 */
using UnityEngine;
using System;

[Serializable]
public class DatabaseCell
{
	public int levelNumber;
	public int points;
	public string playerID;
	public string playerName;
	public GAME_MODS gameMode;

	public DatabaseCell(int levelNumber, int points, string playerID, GAME_MODS gameMode) : this(levelNumber, points, playerID, gameMode, "")
	{
	}

	public DatabaseCell(int levelNumber, int points, string playerID, GAME_MODS gameMode, string playerName)
	{
		this.levelNumber = levelNumber;
		this.points = points;
		this.playerID = playerID;
		this.gameMode = gameMode;
		this.playerName = playerName;
	}

	/// <summary>
	/// Both casts follow GAME_MODS' declared order, so GameModToInt(DM) gives 0 and IntToGameMod(3)
	/// gives CAMPAIGN.
	/// </summary>
	public static int GameModToInt(GAME_MODS gameMode)
	{
		return (int)gameMode;
	}

	public static GAME_MODS IntToGameMod(int gameMode)
	{
		return (GAME_MODS)gameMode;
	}
}
