using System.Collections.Generic;
using System.Net.Sockets;

/// <summary>
/// The connections of one half of the game's channel (TCPSendThread, TCPReceiveThread) and the
/// client addresses the server admitted to it, counted, as one address may carry several players.
/// Its users lock it while they touch All.
/// </summary>
internal class TCPLinks
{
	public class Link
	{
		public TcpClient client;
		public string ip;
	}

	public readonly List<Link> All = new List<Link>();
	private readonly Dictionary<string, int> clientIps = new Dictionary<string, int>();

	// Called under the lock.
	public bool Admitted(string ip)
	{
		return clientIps.ContainsKey(ip);
	}

	public void AddClientWithIp(string ip)
	{
		lock (this)
		{
			int count;
			clientIps.TryGetValue(ip, out count);
			clientIps[ip] = count + 1;
		}
	}

	// When the last client of that address leaves, its connections are closed.
	public void RemoveClientWithIp(string ip)
	{
		lock (this)
		{
			int count;
			if (!clientIps.TryGetValue(ip, out count)) return;
			if (count > 1)
			{
				clientIps[ip] = count - 1;
				return;
			}
			clientIps.Remove(ip);
			foreach (Link link in All.FindAll(l => l.ip == ip)) link.client.Close();
			All.RemoveAll(l => l.ip == ip);
		}
	}

	public void CloseAll()
	{
		lock (this)
		{
			foreach (Link link in All) link.client.Close();
			All.Clear();
			clientIps.Clear();
		}
	}
}
