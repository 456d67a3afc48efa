using UnityEngine;
using System.Collections;

/// <summary>
/// The client's twin of ServerUDPManager, made by NetworkLevelLoad once the client has connected.
/// It opens the game's own channel to the server (sending to emptyPortNumber + 10, receiving from
/// emptyPortNumber + 5) and applies what arrives as the server's manager does.
/// </summary>
[System.Serializable]
public class ClientUDPManager : ServerUDPManager
{
	public override void Start()
	{
		AllObjects = new Hashtable();
		TCPSendThread.InitializeClient(NetworkOptions.serverName, NetworkOptions.emptyPortNumber + 10);
		TCPReceiveThread.InitializeClient(NetworkOptions.serverName, NetworkOptions.emptyPortNumber + 5);
	}
}
