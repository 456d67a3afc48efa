using UnityEngine;
using System;

/// <summary>
/// Finds the level's one-of-a-kind scripts for the others. Each lookup searches the scene, so the
/// answer follows a level load; the UDP managers are set by NetworkLevelLoad when it creates them.
/// </summary>
[Serializable]
public static class GameSingleton
{
	public static ServerUDPManager ServerUDPM;
	public static ClientUDPManager ClientUDPM;

	public static FadeManager FM { get { return (FadeManager)UnityEngine.Object.FindObjectOfType(typeof(FadeManager)); } }
	public static PlayerRelativeControl PRC { get { return (PlayerRelativeControl)UnityEngine.Object.FindObjectOfType(typeof(PlayerRelativeControl)); } }
	public static NetPlayerRelativeControl NetPRC { get { return (NetPlayerRelativeControl)UnityEngine.Object.FindObjectOfType(typeof(NetPlayerRelativeControl)); } }
	public static NetworkManager NM { get { return (NetworkManager)UnityEngine.Object.FindObjectOfType(typeof(NetworkManager)); } }
	public static BaseAIManager AIM { get { return (BaseAIManager)UnityEngine.Object.FindObjectOfType(typeof(BaseAIManager)); } }
	public static RespawnScript RS { get { return (RespawnScript)UnityEngine.Object.FindObjectOfType(typeof(RespawnScript)); } }
	public static FragsSystemScript FSS { get { return (FragsSystemScript)UnityEngine.Object.FindObjectOfType(typeof(FragsSystemScript)); } }
	public static SoundManager SM { get { return (SoundManager)UnityEngine.Object.FindObjectOfType(typeof(SoundManager)); } }

	// The aiming mode is the player's right joystick's.
	public static bool AutoAIMFlag
	{
		get { return NetworkOptions.isNetworkGame ? NetPRC.rotateJoystick.autoAimFlag : PRC.rotateJoystick1.autoAimFlag; }
	}

	// Every ball of team 1 or -1; 0 for all of them.
	static BallHealthSystem[] Balls(int teamNumber)
	{
		UnityScript.Lang.Array balls = new UnityScript.Lang.Array();
		foreach (BallHealthSystem ball in UnityEngine.Object.FindObjectsOfType(typeof(BallHealthSystem)))
			if (teamNumber == 0 || ball.teamNumber == teamNumber) balls.Add(ball);
		return (BallHealthSystem[])balls.ToBuiltin(typeof(BallHealthSystem));
	}

	public static string[] GetPlayers()
	{
		return GetPlayers(0);
	}

	/// <summary>
	/// The names of the balls, the player's own name for the player.
	/// </summary>
	public static string[] GetPlayers(int teamNumber)
	{
		BallHealthSystem[] balls = Balls(teamNumber);
		string[] names = new string[balls.Length];
		for (int i = 0; i < balls.Length; i++)
			names[i] = balls[i].tag == "Player" && (!NetworkOptions.isNetworkGame || balls[i].networkView.isMine) ? GUIManagerMainScene.GetPlayerName() : balls[i].gameObject.name;
		return names;
	}

	public static int[] GetFrags()
	{
		return GetFrags(0);
	}

	/// <summary>
	/// The frags of the balls, in the order of GetPlayers; a network game counts them in
	/// NetCommonDatas.
	/// </summary>
	public static int[] GetFrags(int teamNumber)
	{
		BallHealthSystem[] balls = Balls(teamNumber);
		NetCommonDatas datas = NetworkOptions.isNetworkGame ? (NetCommonDatas)UnityEngine.Object.FindObjectOfType(typeof(NetCommonDatas)) : null;
		int[] frags = new int[balls.Length];
		for (int i = 0; i < balls.Length; i++)
		{
			frags[i] = balls[i].fragCount;
			if (datas)
				foreach (PlayerInformation info in datas.AllBalls)
					if (info.networkViewID == balls[i].networkView.viewID) frags[i] = info.frags;
		}
		return frags;
	}

	/// <summary>
	/// A team's score: its points in domination, else the sum of its frags.
	/// </summary>
	public static int GetTeamFrags(int teamNumber)
	{
		if (GamePlayOptions.isDominationGame)
		{
			DominationManager domination = (DominationManager)UnityEngine.Object.FindObjectOfType(typeof(DominationManager));
			return Mathf.FloorToInt(teamNumber == 1 ? domination.redTeamPoints : domination.blueTeamPoints);
		}
		int sum = 0;
		foreach (int frags in GetFrags(teamNumber)) sum += frags;
		return sum;
	}
}
