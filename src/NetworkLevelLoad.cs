/*
 * Handles network session lifecycle for a level: creating the UDP manager for server or client,
 * and registering the local team with the server. It also ends warm-up and returns to the main
 * menu when connection fails or drops. The object survives level loads, so those failure paths
 * destroy it explicitly. Team counts live in NetworkOptions and are changed only on the server.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(NetworkView))]
[System.Serializable]
public class NetworkLevelLoad : MonoBehaviour
{
	public GameObject ServerUDPM;
	public GameObject ClientUDPM;

public virtual void OnServerInitialized ()
	{
        // Sent to all, but SetPlayersTeamsForServer acts only on the server; old team 0 means no
        // previous team, so only the new team's count rises.
        if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) networkView.RPC("SetPlayersTeamsForServer", RPCMode.All, 0, GamePlayOptions.playerTeamNumber);
		GameObject curGO = (GameObject)Instantiate(ServerUDPM, Vector3.zero, Quaternion.identity);
		GameSingleton.ServerUDPM = (ServerUDPManager)curGO.GetComponent(typeof(ServerUDPManager));
		UDPConnectionGUI connectionGUI = (UDPConnectionGUI)gameObject.GetComponent(typeof(UDPConnectionGUI));
		connectionGUI.playerName = GUIManagerMainScene.GetPlayerName();	
	}
	
	public virtual void OnConnectedToServer ()
	{
        if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) networkView.RPC("SetPlayersTeamsForServer", RPCMode.Server, 0, GamePlayOptions.playerTeamNumber);
		GameObject curGO = (GameObject)Instantiate(ClientUDPM, Vector3.zero, Quaternion.identity);
		GameSingleton.ClientUDPM = (ClientUDPManager)curGO.GetComponent(typeof(ClientUDPManager));
	}

    public virtual void Awake ()
    {
        // Keeps this component across level loads; the failure and disconnect handlers destroy it
        // so a later session starts fresh.
        DontDestroyOnLoad(this);
		networkView.group = 1;
    }

    public virtual void Start ()
    {
		// Resumes incoming message processing and enables sending for group 0, letting traffic
		// flow once the level is loaded.
		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(0, true);
        UnityEngine.Debug.Log ("End LoadLevel!!!!!");
    }

    [RPC]
    public virtual void StartNetworkGame ()
    {
        NetworkOptions.inWarmUp = false;
        NetWarBallManager netWarBallManager = (NetWarBallManager)FindObjectOfType(typeof(NetWarBallManager));
		// DontRequireReceiver keeps the call quiet if no script on that object handles
		// AfterWarmUp.
		netWarBallManager.SendMessage ("AfterWarmUp", SendMessageOptions.DontRequireReceiver);
		Debug.Log ("Start of Network Game");
	}

    [RPC]
    public virtual void SetPlayersTeamsForServer (int oldTeam, int newTeam)
    {
        if (!Network.isServer) return;
        // A switch from team 1 to -1 decrements red and increments blue; values other than 1 or -1
        // change nothing.
        if (oldTeam == 1) NetworkOptions.redPlayers --;
        else if (oldTeam == -1) NetworkOptions.bluePlayers --;

        if (newTeam == 1) NetworkOptions.redPlayers ++;
        else if (newTeam == -1) NetworkOptions.bluePlayers ++;
        Debug.Log ("NetworkOptions.redPlayers = " + NetworkOptions.redPlayers + "; NetworkOptions.bluePlayers = " + NetworkOptions.bluePlayers);
    }

    public virtual void OnFailedToConnect (NetworkConnectionError error)
	{
		Debug.Log("Could not connect to server: " + error);
		// Loading the menu first and then destroying this persistent object ensures it does not
		// carry into the menu.
		Application.LoadLevel("MainMenu");
		Destroy (gameObject);
	}

    public virtual void OnDisconnectedFromServer ()
    {
        Debug.Log("In OnDisconnectedFromServer of NetworkLevelLoad");
		NetworkOptions.isNetworkGame = false;
		Application.LoadLevel("MainMenu"); //for fast switch
		Destroy (gameObject);
    }

	public virtual void Main () {
	
}
}
