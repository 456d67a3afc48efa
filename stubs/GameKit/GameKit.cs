// Stand-in for the iOS GameKit plug-in (peer-to-peer sessions over Bluetooth): there are no
// peers near this machine. Each call is logged; the peer picker finds nobody and is cancelled,
// sends fail with "not connected", and the session mode is kept.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GameKitSessionMode {
	GameKitSessionModeServer,
	GameKitSessionModeClient,
	GameKitSessionModePeer
}

public static class GameKitManager {
	public static List<string> connectedPeers = new List<string>();

	/// <summary>
	/// Nothing in this stub adds to connectedPeers or raises these events other than
	/// peerPickerCancelled, so isConnected stays false unless a caller fills the list itself; the
	/// real plug-in raises them as peers come and go.
	/// </summary>
	public static event Action<string> peerConnected;
	public static event Action<string> peerDisconnected;
	public static event Action peerPickerCancelled;
	public static event Action<string> peerBecameAvailable;
	public static event Action<string> peerBecameUnavailable;
	public static event Action<string> receivedConnectionRequestFromPeer;
	public static event Action<string> peerConnectedForVoiceChat;
	public static event Action<string> peerDisconnectedFromVoiceChat;

	public static bool isConnected() { return connectedPeers.Count > 0; }

	internal static void PickerCancelled() { peerPickerCancelled?.Invoke(); }
}

public static class GameKitBinding {
	static GameKitSessionMode mode = GameKitSessionMode.GameKitSessionModePeer;

	public static void showPeerPicker(bool showVoiceChat) {
		Debug.Log("GameKit: no peers nearby");
		GameKitManager.PickerCancelled();
	}

	public static void setSessionMode(GameKitSessionMode sessionMode) {
		mode = sessionMode;
		Debug.Log("GameKit: session mode " + sessionMode);
	}

	public static GameKitSessionMode currentSessionMode() { return mode; }

	public static string[] getConnectedPeers() { return GameKitManager.connectedPeers.ToArray(); }

	public static string sendData(string gameObject, string method, string param, bool reliable) {
		return GameKitManager.isConnected() ? "" : "not connected";
	}

	public static string sendMessageToPeers(string[] peers, string gameObject, string method, string param, bool reliable) {
		return GameKitManager.isConnected() ? "" : "not connected";
	}

	public static void invalidateSession() {
		GameKitManager.connectedPeers.Clear();
		Debug.Log("GameKit: session invalidated");
	}

	/// <summary>
	/// Gives back the peer id itself, not a display name as a GameKit session would.
	/// </summary>
	public static string displayNameForPeer(string peerId) { return peerId; }

	public static void setVoiceChatEnabled(bool enabled) { Debug.Log("GameKit: voice chat " + (enabled ? "on" : "off")); }
}
