// Stand-in for the Unity engine: legacy networking. Without a connection nothing is sent: an RPC
// or Network.Instantiate is refused with the engine's error, as on a device that is not connected.
using System;

namespace UnityEngine {
	public static class Network {
		public static NetworkPlayer player { get { return new NetworkPlayer(0, "127.0.0.1"); } }
		public static bool isServer { get { return false; } }
		public static bool isClient { get { return false; } }
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static bool isMessageQueueRunning { get; set; } = true;

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) {
			Debug.LogError("Failed Network.Instantiate because we are not connected.");
			return null;
		}
		public static void SetSendingEnabled(int group, bool enabled) {}
		public static void SetLevelPrefix(int prefix) {}
		public static void RemoveRPCs(NetworkPlayer playerToRemove, int group) {}
		public static void DestroyPlayerObjects(NetworkPlayer playerToDestroy) {}

		internal static void Poll() {}
	}

	public class NetworkView : Behaviour {
		public NetworkViewID viewID;
		public int group;
		public bool isMine { get { return viewID.isMine; } }
		public NetworkPlayer owner { get { return viewID.owner; } }

		public void RPC(string name, RPCMode mode, params object[] args) { Debug.LogError("Can't send RPC function since no connection was started"); }
		public void RPC(string name, NetworkPlayer target, params object[] args) { Debug.LogError("Can't send RPC function since no connection was started"); }
	}

	[Serializable]
	public struct NetworkViewID {
		readonly int id;
		readonly NetworkPlayer _owner;
		internal NetworkViewID(int id, NetworkPlayer owner) { this.id = id; _owner = owner; }
		public static NetworkViewID unassigned { get { return new NetworkViewID(); } }
		public NetworkPlayer owner { get { return _owner; } }
		public bool isMine { get { return _owner == Network.player; } }
		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkViewID v && v == this; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return "ViewID " + id; }
	}

	[Serializable]
	public struct NetworkPlayer {
		readonly int index;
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

	public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, AlreadyConnectedToServer = 16 }
}
