// Stand-in for the Unity engine: legacy networking, between copies of the program over TCP on one
// configured address. A server (InitializeServer) takes clients (Connect); each client has one
// connection to it. They carry the connection messages, RPCs and Network.Instantiate; the server
// relays what a client sends to the others and keeps the buffered calls for late joiners. Sockets
// are read on background threads, but game code sees what arrived only from Poll, at the start of a
// frame. Without a connection an RPC or Network.Instantiate is refused with the engine's error.
//
// A frame on the wire is an Int32 length and that many bytes written by a BinaryWriter: a kind
// byte, then typed values ('W' welcome, 'F' refused, 'R' RPC, 'I' instantiate, 'D' destroy).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine {
	public static class Network {
		// The one address this process listens on and connects to; the host sets it.
		public static string address = "127.0.0.1";

		// View ids of Network.Instantiate start at (owner's player index + 1) * AllocatedBase, so they
		// never meet the scene's ids, which count from 1 in each level.
		internal const int AllocatedBase = 1000000;
		const int ToPlayer = -1;

		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly ConcurrentQueue<Event> incoming = new ConcurrentQueue<Event>();
		static readonly List<Peer> peers = new List<Peer>();
		static readonly List<Buffered> buffer = new List<Buffered>();
		static readonly HashSet<int> sendingDisabled = new HashSet<int>();
		static TcpListener listener;
		static Peer connecting;
		static bool serving, joined;
		static int generation, maxConnections, myIndex, nextPlayer, nextAllocated, sceneCounter, levelPrefix;

		enum Kind { Local, Accepted, Connected, ConnectFailed, Frame, Closed }

		sealed class Event {
			public Kind kind;
			public int generation;
			public Peer peer;
			public TcpClient client;
			public byte[] data;
			public string message;
		}

		sealed class Buffered {
			public byte[] frame;
			public int sender, group;
		}

		// One TCP connection: the server's to a client, or a client's to the server.
		sealed class Peer {
			public readonly TcpClient client;
			public NetworkPlayer player;

			public Peer(TcpClient client, NetworkPlayer player) {
				this.client = client;
				this.player = player;
			}

			public void Send(byte[] frame) {
				try {
					BinaryWriter w = new BinaryWriter(client.GetStream());
					w.Write(frame.Length);
					w.Write(frame);
					w.Flush();
				} catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException) {
					// A closed connection is reported by its reader.
				}
			}

			public void StartReading(int gen) {
				Thread t = new Thread(() => {
					try {
						BinaryReader reader = new BinaryReader(client.GetStream());
						while (true) {
							int length = reader.ReadInt32();
							byte[] data = reader.ReadBytes(length);
							if (data.Length < length) break;
							incoming.Enqueue(new Event { kind = Kind.Frame, generation = gen, peer = this, data = data });
						}
					} catch (Exception) {
						// End of stream or a closed socket: the connection is gone.
					}
					incoming.Enqueue(new Event { kind = Kind.Closed, generation = gen, peer = this });
				});
				t.IsBackground = true;
				t.Start();
			}

			public void Close() { client.Close(); }
		}

		public static NetworkPlayer player { get { return new NetworkPlayer(myIndex, address); } }
		public static bool isServer { get { return serving; } }
		public static NetworkPlayer[] connections {
			get {
				if (joined) return new[] { ServerPlayer };
				if (!serving) return new NetworkPlayer[0];
				return peers.ConvertAll(p => p.player).ToArray();
			}
		}
		public static bool isMessageQueueRunning { get; set; } = true;

		static NetworkPlayer ServerPlayer { get { return new NetworkPlayer(0, address); } }
		static bool Connected { get { return serving || joined; } }

		// Network.Instantiate finds a prefab on the other peers by its name; the host registers each.
		public static void RegisterPrefab(GameObject prefab) { prefabs[prefab.name] = prefab; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort) { return InitializeServer(connections, listenPort, false); }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) {
			if (Connected || connecting != null) {
				Debug.LogError("Failed to initialize network interface. Already connected.");
				return NetworkConnectionError.AlreadyConnectedToServer;
			}
			IPAddress ip = Address();
			if (ip == null) return NetworkConnectionError.CreateSocketOrThreadFailure;
			TcpListener l = new TcpListener(ip, listenPort);
			try {
				l.Start();
			} catch (SocketException) {
				Debug.LogError("Failed to initialize network interface. Is the listen port already in use?");
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			listener = l;
			serving = true;
			maxConnections = connections;
			myIndex = 0;
			int gen = generation;
			Thread t = new Thread(() => {
				try {
					while (true) incoming.Enqueue(new Event { kind = Kind.Accepted, generation = gen, client = l.AcceptTcpClient() });
				} catch (Exception) {
					// The listener was stopped.
				}
			});
			t.IsBackground = true;
			t.Start();
			incoming.Enqueue(new Event { kind = Kind.Local, generation = gen, message = "OnServerInitialized" });
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort) {
			if (Connected || connecting != null) {
				Debug.LogError("Failed to connect. Already connected.");
				return NetworkConnectionError.AlreadyConnectedToServer;
			}
			IPAddress ip = Address();
			if (ip == null || !IPAddress.TryParse(IP ?? "", out IPAddress asked) || !asked.Equals(ip)) {
				Debug.LogError("Network.Connect to '" + IP + "' refused: only the configured address " + address + " is reached");
				incoming.Enqueue(new Event { kind = Kind.ConnectFailed, generation = generation });
				return NetworkConnectionError.ConnectionFailed;
			}
			TcpClient client = new TcpClient(ip.AddressFamily);
			connecting = new Peer(client, ServerPlayer);
			int gen = generation;
			Thread t = new Thread(() => {
				try {
					client.Connect(ip, remotePort);
					incoming.Enqueue(new Event { kind = Kind.Connected, generation = gen });
				} catch (Exception) {
					incoming.Enqueue(new Event { kind = Kind.ConnectFailed, generation = gen });
				}
			});
			t.IsBackground = true;
			t.Start();
			return NetworkConnectionError.NoError;
		}

		// Closes every connection. This peer gets OnDisconnectedFromServer; the others see the
		// connection go (a server's clients get OnDisconnectedFromServer, the server
		// OnPlayerDisconnected).
		public static void Disconnect() {
			bool was = Connected;
			TearDown();
			if (was) Broadcast("OnDisconnectedFromServer", null);
		}

		static void TearDown() {
			generation++;
			while (incoming.TryDequeue(out Event _)) {}
			foreach (Peer p in peers) p.Close();
			peers.Clear();
			connecting?.Close();
			connecting = null;
			listener?.Stop();
			listener = null;
			serving = joined = false;
			myIndex = 0;
			buffer.Clear();
		}

		// Engine.Reset: no connection, nothing queued, counters from zero. Registered prefabs stay.
		internal static void Reset() {
			TearDown();
			isMessageQueueRunning = true;
			sendingDisabled.Clear();
			levelPrefix = sceneCounter = nextAllocated = nextPlayer = 0;
		}

		// A level loads: its scene's network views count from 1 again.
		internal static void LevelLoaded() { sceneCounter = 0; }

		public static void SetSendingEnabled(int group, bool enabled) {
			if (enabled) sendingDisabled.Remove(group);
			else sendingDisabled.Add(group);
		}

		public static void SetLevelPrefix(int prefix) { levelPrefix = prefix; }

		// Drops the buffered RPCs and instantiations a player sent in a group; the buffer is the
		// server's, so elsewhere this does nothing.
		public static void RemoveRPCs(NetworkPlayer playerToRemove, int group) {
			buffer.RemoveAll(b => b.sender == playerToRemove.index && b.group == group);
		}

		// On the server: destroys the objects a player made with Network.Instantiate, here and on
		// every client.
		public static void DestroyPlayerObjects(NetworkPlayer playerToDestroy) {
			if (!serving) {
				Debug.LogError("DestroyPlayerObjects can only be called on the server");
				return;
			}
			List<NetworkViewID> ids = new List<NetworkViewID>();
			foreach (NetworkView view in Views())
				if (view.viewID.allocated && view.viewID.owner == playerToDestroy) ids.Add(view.viewID);
			if (ids.Count == 0) return;
			DestroyViews(ids);
			byte[] frame = Write(w => {
				w.Write((byte)'D');
				w.Write(ids.Count);
				foreach (NetworkViewID id in ids) WriteViewID(w, id);
			});
			foreach (Peer p in peers) p.Send(frame);
		}

		static void DestroyViews(List<NetworkViewID> ids) {
			foreach (NetworkView view in Views())
				if (ids.Contains(view.viewID)) Object.Destroy(view.gameObject);
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) {
			if (!Connected) {
				Debug.LogError("Failed Network.Instantiate because we are not connected.");
				return null;
			}
			GameObject source = prefab as GameObject ?? ((Component)prefab).gameObject;
			NetworkViewID[] ids = new NetworkViewID[ViewsIn(source).Count];
			for (int i = 0; i < ids.Length; i++) ids[i] = new NetworkViewID((myIndex + 1) * AllocatedBase + ++nextAllocated, 0, player);
			NetworkMessageInfo info = new NetworkMessageInfo { sender = player, timestamp = Time.realtimeSinceStartup };
			// The others hear of the object before any RPC its scripts send as it is made.
			if (!sendingDisabled.Contains(group)) SendInstantiate(source.name, position, rotation, group, info, ids);
			return Spawn(prefab, position, rotation, ids, info);
		}

		static void SendInstantiate(string name, Vector3 position, Quaternion rotation, int group, NetworkMessageInfo info, NetworkViewID[] ids) {
			byte[] frame = Write(w => {
				w.Write((byte)'I');
				w.Write(name);
				w.Write(position.x); w.Write(position.y); w.Write(position.z);
				w.Write(rotation.x); w.Write(rotation.y); w.Write(rotation.z); w.Write(rotation.w);
				w.Write(group);
				WritePlayer(w, info.sender);
				w.Write(info.timestamp);
				w.Write(ids.Length);
				foreach (NetworkViewID id in ids) WriteViewID(w, id);
			});
			if (joined) peers[0].Send(frame);
			else Relay(frame, myIndex, group, true);
		}

		// Copies a prefab with the given view ids, in the order of its views, then sends
		// OnNetworkInstantiate to each object that holds one. Awake runs after the ids are set.
		static Object Spawn(Object prefab, Vector3 position, Quaternion rotation, NetworkViewID[] ids, NetworkMessageInfo info) {
			Object made = null;
			List<NetworkView> views = null;
			Engine.Build(() => {
				made = Object.Instantiate(prefab, position, rotation);
				views = ViewsIn(made as GameObject ?? ((Component)made).gameObject);
				for (int i = 0; i < views.Count && i < ids.Length; i++) views[i].viewID = ids[i];
			});
			foreach (NetworkView view in views) {
				if (!view) continue;
				info.networkView = view;
				view.gameObject.SendMessage("OnNetworkInstantiate", info, SendMessageOptions.DontRequireReceiver);
			}
			return made;
		}

		static List<NetworkView> ViewsIn(GameObject go) {
			List<NetworkView> views = new List<NetworkView>();
			foreach (Component c in go.components) if (c is NetworkView v) views.Add(v);
			foreach (Transform child in go.transform.Children()) views.AddRange(ViewsIn(child.gameObject));
			return views;
		}

		static IEnumerable<NetworkView> Views() {
			foreach (GameObject go in Engine.Objects().ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is NetworkView v && v) yield return v;
		}

		static NetworkView FindView(NetworkViewID id) {
			foreach (NetworkView v in Views()) if (v.viewID == id) return v;
			return null;
		}

		// The id of a network view added to a scene object: the level's next one that no kept
		// object holds, owned by the server.
		internal static NetworkViewID NextSceneViewID() {
			NetworkViewID id;
			do id = new NetworkViewID(++sceneCounter, levelPrefix, ServerPlayer); while (FindView(id) != null);
			return id;
		}

		// NetworkView.RPC: a target that is this peer is called at once; the rest goes over the wire.
		internal static void Send(NetworkView view, string name, RPCMode mode, NetworkPlayer target, bool toPlayer, object[] args) {
			if (!Connected) {
				Debug.LogError("Can't send RPC function since no connection was started");
				return;
			}
			args = args ?? new object[0];
			foreach (object a in args) {
				if (!(a is int || a is float || a is string || a is bool || a is NetworkViewID || a is NetworkPlayer)) {
					Debug.LogError("Sending RPC '" + name + "' failed because '" + (a == null ? "null" : a.GetType().Name) + "' parameter type is not supported.");
					return;
				}
			}
			NetworkMessageInfo info = new NetworkMessageInfo { sender = player, timestamp = Time.realtimeSinceStartup, networkView = view };
			bool self = toPlayer ? target == player : mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && serving);
			if (self) Call(view, name, args, info);
			if (toPlayer && self || !toPlayer && mode == RPCMode.Server && serving || sendingDisabled.Contains(view.group)) return;
			byte[] frame = Write(w => {
				w.Write((byte)'R');
				WriteViewID(w, view.viewID);
				w.Write(name);
				WritePlayer(w, info.sender);
				w.Write(toPlayer ? ToPlayer : (int)mode);
				w.Write(toPlayer ? target.index : 0);
				w.Write(view.group);
				w.Write(info.timestamp);
				w.Write(args.Length);
				foreach (object a in args) WriteValue(w, a);
			});
			if (joined) peers[0].Send(frame);
			else Route(frame, toPlayer ? ToPlayer : (int)mode, target.index, myIndex, view.group);
		}

		// The server passes on an RPC that one peer (from) sent, itself included, and calls it here
		// when it is meant for the server. It tells whether the server is a target.
		static bool Route(byte[] frame, int mode, int target, int from, int group) {
			if (mode == ToPlayer) {
				if (target == 0) return from != 0;
				foreach (Peer p in peers) if (p.player.index == target) p.Send(frame);
				return false;
			}
			if (mode == (int)RPCMode.Server) return from != 0;
			Relay(frame, from, group, mode == (int)RPCMode.AllBuffered || mode == (int)RPCMode.OthersBuffered);
			return from != 0;
		}

		// Sends a frame to every client but its sender, and keeps it for late joiners when buffered.
		static void Relay(byte[] frame, int from, int group, bool buffered) {
			foreach (Peer p in peers) if (p.player.index != from) p.Send(frame);
			if (buffered) buffer.Add(new Buffered { frame = frame, sender = from, group = group });
		}

		// Calls an RPC on every script of the view's object that has it, with the arguments the
		// method takes, and a trailing NetworkMessageInfo when it declares one.
		static void Call(NetworkView view, string name, object[] args, NetworkMessageInfo info) {
			bool named = false, called = false;
			foreach (Component c in view.gameObject.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (!b) continue;
				MethodInfo m = FindRpc(b.GetType(), name, args, ref named);
				if (m == null) continue;
				called = true;
				object[] values = args;
				if (m.GetParameters().Length == args.Length + 1) {
					values = new object[args.Length + 1];
					args.CopyTo(values, 0);
					values[args.Length] = info;
				}
				b.Call(m, values);
			}
			if (called) return;
			if (named) Debug.LogError("Sending RPC '" + name + "' failed because the number or type of supplied parameters doesn't match the rpc declaration (" + args.Length + " given).");
			else Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + view.gameObject.name + "'");
		}

		const BindingFlags MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo FindRpc(Type type, string name, object[] args, ref bool named) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(MethodFlags)) {
					if (m.Name != name || m.IsGenericMethod) continue;
					named = true;
					ParameterInfo[] ps = m.GetParameters();
					int n = ps.Length;
					if (n == args.Length + 1 && ps[n - 1].ParameterType == typeof(NetworkMessageInfo)) n--;
					if (n != args.Length) continue;
					bool fits = true;
					for (int i = 0; i < n && fits; i++) fits = ps[i].ParameterType.IsInstanceOfType(args[i]);
					if (fits) return m;
				}
			}
			return null;
		}

		// The messages the engine sends to every script on the active objects.
		static void Broadcast(string message, object value) {
			foreach (GameObject go in Engine.Objects().ToArray())
				if (go && go.active) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}

		// Called by the engine at the start of each frame: handles what arrived, while the message
		// queue runs.
		internal static void Poll() {
			while (isMessageQueueRunning && incoming.TryDequeue(out Event e)) {
				if (e.generation != generation) continue;
				try {
					Handle(e);
				} catch (Exception ex) {
					Engine.Report(ex);
				}
			}
		}

		static void Handle(Event e) {
			switch (e.kind) {
				case Kind.Local:
					Broadcast(e.message, null);
					break;
				case Kind.Accepted:
					Accept(e.client);
					break;
				case Kind.Connected:
					connecting.StartReading(generation);
					break;
				case Kind.ConnectFailed:
					Failed(NetworkConnectionError.ConnectionFailed);
					break;
				case Kind.Closed:
					Closed(e.peer);
					break;
				case Kind.Frame:
					Receive(e.peer, new BinaryReader(new MemoryStream(e.data), Encoding.UTF8));
					break;
			}
		}

		static void Accept(TcpClient client) {
			if (!serving) {
				client.Close();
				return;
			}
			if (peers.Count >= maxConnections) {
				new Peer(client, default(NetworkPlayer)).Send(Write(w => { w.Write((byte)'F'); w.Write((int)NetworkConnectionError.TooManyConnectedPlayers); }));
				client.Close();
				return;
			}
			string ip = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
			Peer peer = new Peer(client, new NetworkPlayer(++nextPlayer, ip));
			peers.Add(peer);
			peer.StartReading(generation);
			peer.Send(Write(w => { w.Write((byte)'W'); w.Write(peer.player.index); }));
			foreach (Buffered b in buffer) peer.Send(b.frame);
			Broadcast("OnPlayerConnected", peer.player);
		}

		static void Failed(NetworkConnectionError error) {
			TearDown();
			Broadcast("OnFailedToConnect", error);
		}

		static void Closed(Peer peer) {
			if (serving) {
				if (!peers.Remove(peer)) return;
				peer.Close();
				Broadcast("OnPlayerDisconnected", peer.player);
			} else if (joined) {
				TearDown();
				Broadcast("OnDisconnectedFromServer", null);
			} else if (connecting == peer) {
				Failed(NetworkConnectionError.ConnectionFailed);
			}
		}

		static void Receive(Peer peer, BinaryReader r) {
			char kind = (char)r.ReadByte();
			switch (kind) {
				case 'W':
					myIndex = r.ReadInt32();
					peers.Add(connecting);
					connecting = null;
					joined = true;
					Broadcast("OnConnectedToServer", null);
					break;
				case 'F':
					Failed((NetworkConnectionError)r.ReadInt32());
					break;
				case 'R':
					ReceiveRpc(peer, r);
					break;
				case 'I':
					ReceiveInstantiate(peer, r);
					break;
				case 'D':
					List<NetworkViewID> ids = new List<NetworkViewID>();
					for (int n = r.ReadInt32(); n > 0; n--) ids.Add(ReadViewID(r));
					DestroyViews(ids);
					break;
			}
		}

		static void ReceiveRpc(Peer peer, BinaryReader r) {
			NetworkViewID id = ReadViewID(r);
			string name = r.ReadString();
			NetworkMessageInfo info = new NetworkMessageInfo { sender = ReadPlayer(r) };
			int mode = r.ReadInt32(), target = r.ReadInt32(), group = r.ReadInt32();
			info.timestamp = r.ReadDouble();
			object[] args = new object[r.ReadInt32()];
			for (int i = 0; i < args.Length; i++) args[i] = ReadValue(r);
			if (serving && !Route(((MemoryStream)r.BaseStream).ToArray(), mode, target, peer.player.index, group)) return;
			NetworkView view = FindView(id);
			if (!view) {
				Debug.LogError("Could't invoke RPC function '" + name + "' because the networkView '" + id + "' doesn't exist");
				return;
			}
			info.networkView = view;
			Call(view, name, args, info);
		}

		static void ReceiveInstantiate(Peer peer, BinaryReader r) {
			string name = r.ReadString();
			Vector3 position = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			Quaternion rotation = new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			int group = r.ReadInt32();
			NetworkMessageInfo info = new NetworkMessageInfo { sender = ReadPlayer(r), timestamp = r.ReadDouble() };
			NetworkViewID[] ids = new NetworkViewID[r.ReadInt32()];
			for (int i = 0; i < ids.Length; i++) ids[i] = ReadViewID(r);
			if (serving) Relay(((MemoryStream)r.BaseStream).ToArray(), peer.player.index, group, true);
			if (!prefabs.TryGetValue(name, out GameObject prefab) || !prefab) {
				Debug.LogError("Network.Instantiate: no network prefab named '" + name + "' is registered");
				return;
			}
			Spawn(prefab, position, rotation, ids, info);
		}

		static byte[] Write(Action<BinaryWriter> write) {
			MemoryStream stream = new MemoryStream();
			using (BinaryWriter w = new BinaryWriter(stream, Encoding.UTF8)) write(w);
			return stream.ToArray();
		}

		static void WritePlayer(BinaryWriter w, NetworkPlayer p) {
			w.Write(p.index);
			w.Write(p.ipAddress);
		}

		static NetworkPlayer ReadPlayer(BinaryReader r) { return new NetworkPlayer(r.ReadInt32(), r.ReadString()); }

		static void WriteViewID(BinaryWriter w, NetworkViewID id) {
			w.Write(id.id);
			w.Write(id.prefix);
			WritePlayer(w, id.owner);
		}

		static NetworkViewID ReadViewID(BinaryReader r) { return new NetworkViewID(r.ReadInt32(), r.ReadInt32(), ReadPlayer(r)); }

		// An argument: a type letter, then the value.
		static void WriteValue(BinaryWriter w, object a) {
			switch (a) {
				case int i: w.Write('i'); w.Write(i); break;
				case float f: w.Write('f'); w.Write(f); break;
				case string s: w.Write('s'); w.Write(s); break;
				case bool b: w.Write('b'); w.Write(b); break;
				case NetworkViewID v: w.Write('v'); WriteViewID(w, v); break;
				case NetworkPlayer p: w.Write('p'); WritePlayer(w, p); break;
			}
		}

		static object ReadValue(BinaryReader r) {
			char type = r.ReadChar();
			switch (type) {
				case 'i': return r.ReadInt32();
				case 'f': return r.ReadSingle();
				case 's': return r.ReadString();
				case 'b': return r.ReadBoolean();
				case 'v': return ReadViewID(r);
				case 'p': return ReadPlayer(r);
			}
			throw new IOException("unknown argument type '" + type + "'");
		}

		// The configured address; a name is not looked up, so nothing leaves for a name server.
		internal static IPAddress Address() {
			if (IPAddress.TryParse(address ?? "", out IPAddress ip)) return ip;
			Debug.LogError("Network.address '" + address + "' is not an IP address");
			return null;
		}
	}

	public class NetworkView : Behaviour {
		public NetworkViewID viewID;
		public int group;
		public bool isMine { get { return viewID.isMine; } }
		public NetworkPlayer owner { get { return viewID.owner; } }

		public void RPC(string name, RPCMode mode, params object[] args) { Network.Send(this, name, mode, default(NetworkPlayer), false, args); }
		public void RPC(string name, NetworkPlayer target, params object[] args) { Network.Send(this, name, RPCMode.Server, target, true, args); }
	}

	// A scene id counts from 1 in each level with the level prefix; an allocated one (from
	// Network.Instantiate) is at least Network.AllocatedBase and has prefix 0.
	[Serializable]
	public struct NetworkViewID {
		internal readonly int id;
		internal readonly int prefix;
		readonly NetworkPlayer _owner;
		internal NetworkViewID(int id, int prefix, NetworkPlayer owner) { this.id = id; this.prefix = prefix; _owner = owner; }
		internal bool allocated { get { return id >= Network.AllocatedBase; } }
		public static NetworkViewID unassigned { get { return new NetworkViewID(); } }
		public NetworkPlayer owner { get { return _owner; } }
		public bool isMine { get { return _owner == Network.player; } }
		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id && a.prefix == b.prefix; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return !(a == b); }
		public override bool Equals(object o) { return o is NetworkViewID v && v == this; }
		public override int GetHashCode() { return id * 31 + prefix; }
		public override string ToString() {
			if (id == 0) return "unassigned";
			return allocated ? "AllocatedID: " + id : "SceneID: " + id + " Level Prefix: " + prefix;
		}
	}

	[Serializable]
	public struct NetworkPlayer {
		internal readonly int index;
		readonly string address;
		internal NetworkPlayer(int index, string address) { this.index = index; this.address = address; }
		public string ipAddress { get { return address ?? ""; } }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer p && p == this; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}

	public struct NetworkMessageInfo {
		public NetworkPlayer sender;
		public double timestamp;
		public NetworkView networkView;
	}

	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }

	public enum NetworkConnectionError { NoError = 0, CreateSocketOrThreadFailure = -2, ConnectionFailed = 15, AlreadyConnectedToServer = 16, TooManyConnectedPlayers = 18 }
}
