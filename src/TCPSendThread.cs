using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// The sending half of the game's own channel for ball states and shots (SendInformation, one line
/// each). The server listens on its port (emptyPortNumber + 5) and sends every queued message to
/// each connected client whose address AddClientWithIp admitted; a client connects to the server's
/// receiving port (emptyPortNumber + 10) and sends there. AddSendInformation only queues; a
/// background thread writes. Only the configured address (Network.address) is used.
/// </summary>
public static class TCPSendThread
{
	// The number of balls the channel serves; the UDP managers set it in RecollectAllObjects.
	public static int clientsCount;

	private static readonly Queue<SendInformation> queue = new Queue<SendInformation>();
	private static readonly TCPLinks links = new TCPLinks();
	private static TcpListener listener;
	private static bool isServer;
	private static bool running;
	private static int generation;

	public static void InitializeServer(int port)
	{
		Disconnect();
		listener = TCPLinks.Listen(port, "TCPSendThread", link => { lock (links) links.All.Add(link); });
		if (listener == null) return;
		isServer = true;
		Start(null);
	}

	// A client's side: connects to the server's receiving port.
	public static void InitializeClient(string ip, int port)
	{
		Disconnect();
		IPAddress address = Configured(ip);
		if (address == null) return;
		isServer = false;
		int gen = generation;
		Start(() => {
			TcpClient client = TCPReceiveThread.ConnectTo(address, port, () => gen == generation);
			if (client == null) return;
			lock (links)
			{
				if (gen == generation) links.All.Add(new TCPLinks.Link { client = client, ip = ip });
				else client.Close();
			}
		});
	}

	// Starts the sending thread, and work, when there is some, on a thread of its own.
	private static void Start(ThreadStart work)
	{
		running = true;
		int gen = generation;
		if (work != null)
		{
			Thread worker = new Thread(work);
			worker.IsBackground = true;
			worker.Start();
		}
		Thread sender = new Thread(() => SendLoop(gen));
		sender.IsBackground = true;
		sender.Start();
	}

	private static void SendLoop(int gen)
	{
		while (true)
		{
			SendInformation[] items;
			lock (queue)
			{
				while (gen == generation && queue.Count == 0) Monitor.Wait(queue);
				if (gen != generation) return;
				items = queue.ToArray();
				queue.Clear();
			}
			StringBuilder text = new StringBuilder();
			foreach (SendInformation item in items) text.Append(item.ToLine()).Append('\n');
			byte[] data = Encoding.UTF8.GetBytes(text.ToString());
			TCPLinks.Link[] targets;
			lock (links) targets = links.All.FindAll(l => !isServer || links.Admitted(l.ip)).ToArray();
			foreach (TCPLinks.Link link in targets)
			{
				try
				{
					link.client.GetStream().Write(data, 0, data.Length);
				}
				catch (Exception)
				{
					lock (links) links.All.Remove(link);
					link.client.Close();
				}
			}
		}
	}

	public static void AddSendInformation(SendInformation info)
	{
		if (!running) return;
		lock (queue)
		{
			queue.Enqueue(info);
			Monitor.Pulse(queue);
		}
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
		lock (queue)
		{
			generation++;
			running = false;
			queue.Clear();
			Monitor.PulseAll(queue);
		}
		if (listener != null) listener.Stop();
		listener = null;
		links.CloseAll();
	}

	// The configured address when ip is it; null (and the error logged) otherwise.
	internal static IPAddress Configured(string ip)
	{
		IPAddress configured, asked;
		if (IPAddress.TryParse(Network.address, out configured) && IPAddress.TryParse(ip ?? "", out asked) && asked.Equals(configured)) return configured;
		Debug.LogError("The game's channel only uses the configured address " + Network.address + ", not " + ip);
		return null;
	}
}
