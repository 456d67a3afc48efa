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
}
