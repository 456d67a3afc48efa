using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// The receiving half of the game's own channel for ball states and shots (SendInformation, one
/// line each). The server listens on its port (emptyPortNumber + 10) for the clients AddClientWithIp
/// admitted, and passes what one client sends on to all of them through TCPSendThread; a client
/// connects to the server's sending port (emptyPortNumber + 5). Background threads read and add to
/// LastReceived, which is also the lock its readers take. Only the configured address
/// (Network.address) is used.
/// </summary>
public static class TCPReceiveThread
{
	public static readonly ArrayList LastReceived = new ArrayList();

	private static readonly TCPLinks links = new TCPLinks();
	private static TcpListener listener;
	private static bool isServer;
	private static int generation;

	public static void InitializeServer(int port)
	{
		Disconnect();
		// Set before the listener accepts, as the reading threads look at it.
		isServer = true;
		int gen = generation;
		listener = TCPLinks.Listen(port, "TCPReceiveThread", link => Read(link, gen));
	}

	// A client's side: connects to the server's sending port.
	public static void InitializeClient(string ip, int port)
	{
		Disconnect();
		IPAddress address = TCPSendThread.Configured(ip);
		if (address == null) return;
		isServer = false;
		int gen = generation;
		Background(() => {
			TcpClient client = ConnectTo(address, port, () => gen == generation);
			if (client != null) Read(new TCPLinks.Link { client = client, ip = ip }, gen);
		});
	}

	// Tries for a few seconds, as the server may open its ports a little later; null if it can't.
	internal static TcpClient ConnectTo(IPAddress address, int port, Func<bool> wanted)
	{
		for (int attempt = 0; attempt < 20 && wanted(); attempt++)
		{
			TcpClient client = new TcpClient(address.AddressFamily);
			try
			{
				client.Connect(address, port);
				return client;
			}
			catch (SocketException)
			{
				client.Close();
				Thread.Sleep(250);
			}
		}
		return null;
	}

	private static void Background(ThreadStart work)
	{
		Thread t = new Thread(work);
		t.IsBackground = true;
		t.Start();
	}

	private static void Read(TCPLinks.Link link, int gen)
	{
		lock (links)
		{
			if (gen != generation)
			{
				link.client.Close();
				return;
			}
			links.All.Add(link);
		}
		Background(() => {
			try
			{
				StreamReader reader = new StreamReader(link.client.GetStream(), Encoding.UTF8);
				string line;
				while ((line = reader.ReadLine()) != null && gen == generation)
				{
					SendInformation info = SendInformation.Parse(line);
					if (info == null) continue;
					if (isServer)
					{
						bool admitted;
						lock (links) admitted = links.Admitted(link.ip);
						if (!admitted) continue;
						TCPSendThread.AddSendInformation(info);
					}
					lock (LastReceived) LastReceived.Add(info);
				}
			}
			catch (Exception)
			{
				// The connection was closed.
			}
			lock (links) links.All.Remove(link);
			link.client.Close();
		});
	}

	public static void AddClientWithIp(string ip)
	{
		links.AddClientWithIp(ip);
	}

	public static void RemoveClientWithIp(string ip)
	{
		links.RemoveClientWithIp(ip);
	}

	public static void Disconnect()
	{
		if (listener != null) listener.Stop();
		listener = null;
		lock (links)
		{
			generation++;
			links.CloseAll();
		}
		lock (LastReceived) LastReceived.Clear();
	}
}
