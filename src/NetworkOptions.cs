using UnityEngine;
using System;

[Serializable]
public static class NetworkOptions
{
	public static bool isNetworkGame = false;
	public static bool inWarmUp = false;
	public static bool amIServer = false;
	public static bool isDominationGame = false;
	public static bool isTeamDeathmatch = false;

	// Match limits copied from GamePlayOptions when a network game is set up.
	public static float gameTimeAmount = 0;
	public static int countOfFragsToEndLevel = 0;
	public static float targetDominationPoints = 0;

	// Ball counts; the *Players values count humans per team, the *All values include bots.
	public static int NetGamePlayersCount = 0;
	public static int redPlayers = 0;
	public static int bluePlayers = 0;
	public static int redAll = 0;
	public static int blueAll = 0;

	// serverName holds the server's IP, from the announcement a join is made from. The TCP
	// threads use emptyPortNumber + 5 and + 10.
	public static string serverName = "";
	public static int emptyPortNumber = 25000;
	public static string serverLevelName = "";
	public static int lastLevelPrefix = 0;

	// Compared with a server's minimum supporting version in the join list.
	public static float currentVersion = 1.0f;
}
