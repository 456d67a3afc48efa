using UnityEngine;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Starts the network side of a LAN level; it sits on the NetworkLevelLoad object. The host
/// (NetworkOptions.amIServer) opens the server on NetworkOptions.emptyPortNumber and announces
/// the game every second, by UDP broadcast on the network of the configured address
/// (Network.address) to LookForServer.DiscoveryPort, until StopBroadcast; a client connects to
/// NetworkOptions.serverName on that port. Both happen in Awake, before the level's scripts
/// start, and the level opens in warm-up.
/// </summary>
[System.Serializable]
public class UDPConnectionGUI : MonoBehaviour
{
	// The number of balls in the game, bots included; NetworkManager keeps it.
	public static int CurrentConnectedPlayers;

	// The host's name as the announcement gives it; NetworkLevelLoad sets it.
	public string playerName = "";

	private UdpClient announcer;
	// Where the announcements go, found once with the announcer.
	private IPEndPoint announceTo;

	public virtual void Awake()
	{
		// Until the host starts the match (NetworkLevelLoad.StartNetworkGame).
		NetworkOptions.inWarmUp = true;
		NetworkConnectionError result;
		if (NetworkOptions.amIServer)
			result = Network.InitializeServer(GamePlayOptions.currentMaximumPlayers - 1, NetworkOptions.emptyPortNumber);
		else
			result = Network.Connect(NetworkOptions.serverName, NetworkOptions.emptyPortNumber);
		Debug.Log("UDPConnectionGUI " + (NetworkOptions.amIServer ? "InitializeServer" : "Connect") + " on port " + NetworkOptions.emptyPortNumber + ": " + result);
	}

	public virtual void OnServerInitialized()
	{
		InvokeRepeating("Announce", 0, 1);
	}

	// The eleven fields MenuItemScript.setServerNameAndLevel reads, one a line: a tag, the address,
	// the level, the mode, the time, the points or frags, the most players, the port, the host's
	// name, this version and the oldest version that may join.
	public virtual string Announcement()
	{
		string mode = NetworkOptions.isDominationGame ? "DomGame" : (NetworkOptions.isTeamDeathmatch ? "TeamGame" : "DMGame");
		int goal = NetworkOptions.isDominationGame ? (int)NetworkOptions.targetDominationPoints : NetworkOptions.countOfFragsToEndLevel;
		string version = NetworkOptions.currentVersion.ToString(CultureInfo.InvariantCulture);
		// serverLevelName keeps the level with the newline that comes before it here.
		return LookForServer.AnnouncementTag + "\n" + Network.player.ipAddress + NetworkOptions.serverLevelName
			+ "\n" + mode + "\n" + (int)NetworkOptions.gameTimeAmount + "\n" + goal + "\n" + GamePlayOptions.currentMaximumPlayers
			+ "\n" + NetworkOptions.emptyPortNumber + "\n" + playerName + "\n" + version + "\n" + version;
	}

	public virtual void Announce()
	{
		IPAddress address;
		if (!IPAddress.TryParse(Network.address, out address)) return;
		if (announcer == null)
		{
			announcer = new UdpClient(address.AddressFamily);
			announcer.EnableBroadcast = true;
			announceTo = new IPEndPoint(Broadcast(address), LookForServer.DiscoveryPort);
		}
		byte[] data = Encoding.UTF8.GetBytes(Announcement());
		try
		{
			announcer.Send(data, data.Length, announceTo);
		}
		catch (SocketException e)
		{
			Debug.Log("The game's announcement was not sent: " + e.Message);
		}
	}

	// The broadcast address of the network of this machine's interface that has the address
	// (127.255.255.255 for 127.0.0.1); the address itself when no interface has it.
	private static IPAddress Broadcast(IPAddress address)
	{
		if (address.AddressFamily != AddressFamily.InterNetwork) return address;
		foreach (NetworkInterface face in NetworkInterface.GetAllNetworkInterfaces())
			foreach (UnicastIPAddressInformation unicast in face.GetIPProperties().UnicastAddresses)
				if (unicast.Address.Equals(address))
				{
					byte[] bytes = address.GetAddressBytes(), mask = unicast.IPv4Mask.GetAddressBytes();
					for (int i = 0; i < bytes.Length; i++) bytes[i] |= (byte)~mask[i];
					return new IPAddress(bytes);
				}
		return address;
	}

	public virtual void StopBroadcast()
	{
		CancelInvoke("Announce");
		if (announcer != null) announcer.Close();
		announcer = null;
	}

	// Leaves the network game for the main menu.
	public virtual void DisconnectFromGame()
	{
		StopBroadcast();
		NetworkOptions.isNetworkGame = false;
		Network.Disconnect();
		Application.LoadLevel("MainMenu");
		Destroy(gameObject);
	}
}
