using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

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

	/// <summary>
	/// A server half's listener on port at the configured address, started, with a background
	/// thread that hands each connection to accepted until the listener is stopped; null, and the
	/// error logged under owner's name, when it can't listen.
	/// </summary>
	public static TcpListener Listen(int port, string owner, Action<Link> accepted)
	{
		IPAddress address = TCPSendThread.Configured(Network.address);
		if (address == null) return null;
		TcpListener l = new TcpListener(address, port);
		try
		{
			l.Start();
		}
		catch (SocketException e)
		{
			Debug.LogError(owner + " can't listen on port " + port + ": " + e.Message);
			return null;
		}
		Thread t = new Thread(() => {
			try
			{
				while (true)
				{
					TcpClient client = l.AcceptTcpClient();
					accepted(new Link { client = client, ip = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString() });
				}
			}
			catch (Exception)
			{
				// The listener was stopped.
			}
		});
		t.IsBackground = true;
		t.Start();
		return l;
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
