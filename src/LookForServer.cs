using UnityEngine;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// The main menu's listener for games announced on the LAN (UDPConnectionGUI broadcasts them to
/// DiscoveryPort, so every copy listening there hears them). Each game becomes a child
/// MenuItemScript with action "start_client" under the join list, which is then redrawn, and again
/// when a game's details change. closeClient stops listening.
/// </summary>
[System.Serializable]
public class LookForServer : MonoBehaviour
{
	// The UDP port games are announced on: 100 above the port a hosted game takes.
	public static int DiscoveryPort { get { return NetworkOptions.emptyPortNumber + 100; } }
	// The first line of every announcement.
	public const string AnnouncementTag = "ArenaGame";

	// The join list's object; found in the scene when not set.
	public UpdateJoinList joinList;

	// One listener for the process: a new main menu's takes the place of the last one's.
	private static UdpClient listener;
	private Dictionary<string, MenuItemScript> games = new Dictionary<string, MenuItemScript>();
	private Dictionary<string, string> lastMessages = new Dictionary<string, string>();
	// The list has changed since it was last drawn.
	private bool changed;

	public virtual void Awake()
	{
		closeClient();
		try
		{
			listener = new UdpClient();
			listener.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			listener.Client.Bind(new IPEndPoint(IPAddress.Any, DiscoveryPort));
		}
		catch (SocketException e)
		{
			Debug.Log("LookForServer can't listen on port " + DiscoveryPort + ": " + e.Message);
			closeClient();
		}
	}

	public virtual void Update()
	{
		while (listener != null && listener.Available > 0)
		{
			IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
			string message = Encoding.UTF8.GetString(listener.Receive(ref from));
			changed |= Heard(message);
		}
		// A hidden list is redrawn when it is shown.
		if (changed && JoinList() && JoinList().gameObject.active)
		{
			UpdateJoinList.Do();
			changed = false;
		}
	}

	// Adds or refreshes the game of one announcement; true when the list changed.
	public virtual bool Heard(string message)
	{
		string[] fields = message.Split('\n');
		int port;
		if (fields.Length < 11 || fields[0] != AnnouncementTag || !int.TryParse(fields[7], out port) || !JoinList()) return false;
		string key = fields[1] + ":" + fields[7];
		MenuItemScript item;
		if (games.TryGetValue(key, out item) && item)
		{
			if (lastMessages[key] == message) return false;
		}
		else
		{
			GameObject go = new GameObject("Server " + key);
			go.transform.parent = JoinList().transform;
			item = (MenuItemScript)go.AddComponent(typeof(MenuItemScript));
			item.action = "start_client";
			games[key] = item;
		}
		item.setServerNameAndLevel(message);
		lastMessages[key] = message;
		return true;
	}

	private UpdateJoinList JoinList()
	{
		if (!joinList) joinList = (UpdateJoinList)FindObjectOfType(typeof(UpdateJoinList));
		return joinList;
	}

	public virtual void closeClient()
	{
		if (listener != null) listener.Close();
		listener = null;
	}
}
