/*
 * Draws a column of immediate-mode buttons every frame, each calling one GameKitBinding operation:
 * opening the peer picker, choosing server or client session mode, listing connected peers,
 * sending the level time to peers, closing the session, reading a peer's display name and enabling
 * voice chat. The send buttons address the method gameKitTestMethod on an object named
 * "GameKitTestObject", the name GameKitTestObject gives itself in Awake.
 */
using UnityEngine;


public class GameKitGUIManager : MonoBehaviour
{
	void OnGUI()
	{
		// Each later button adds heightPlus (35) to yPos inside its own Rect, so the nine buttons
		// sit at y 5, 40, 75 and so on up to 285, with a 5-pixel gap between 30-pixel buttons.
		float yPos = 5.0f;
		float xPos = 10.0f;
		float width = 160.0f;
		float height = 30.0f;
		float heightPlus = 35.0f;
		
		// Create a button to launch peer picker
		if( GUI.Button( new Rect( xPos, yPos, width, height ), "Show Peer Picker" ) )
			GameKitBinding.showPeerPicker( true );
		
		
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Set Session Mode Server" ) )
			GameKitBinding.setSessionMode( GameKitSessionMode.GameKitSessionModeServer );

		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Set Session Mode Client" ) )
			GameKitBinding.setSessionMode( GameKitSessionMode.GameKitSessionModeClient );

		
		// Get currently connected peers
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Get Connected Peers" ) )
		{
			var peers = GameKitBinding.getConnectedPeers();
			Debug.Log( "Total connected peers: " + peers.Length );
		}
		
		
		// Send a test message to all connected peers
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Send Time to Peers" ) )
		{
			// The returned string is treated as an error text: empty means the send went through,
			// anything else is logged.
			var failure = GameKitBinding.sendData( "GameKitTestObject", "gameKitTestMethod", Time.timeSinceLevelLoad.ToString(), false );
			if( failure.Length > 0 )
				Debug.Log( "failed to send: " + failure );
		}


		// send to first peer
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Send Time to 1st Peer" ) )
		{
			// Only a server with at least one entry in GameKitManager.connectedPeers sends here;
			// in client mode, or with no peers, the mode is only logged.
			var sessionMode = GameKitBinding.currentSessionMode();
			Debug.Log( "current sessionMode: " + sessionMode );
			
			// if we are the server and have connected peers send to first peer
			if( sessionMode == GameKitSessionMode.GameKitSessionModeServer && GameKitManager.connectedPeers.Count > 0 )
			{
				Debug.Log( "We are server.  Sending to first peer: " + GameKitManager.connectedPeers[0] );
				// The single-element array narrows the send to one peer, while sendData above goes
				// to all of them.
				var peers = new string[] { GameKitManager.connectedPeers[0] };
				var failure = GameKitBinding.sendMessageToPeers( peers, "GameKitTestObject", "gameKitTestMethod", Time.timeSinceLevelLoad.ToString(), false );
				if( failure.Length > 0 )
					Debug.Log( "failed to send: " + failure );
			}
		}

		
		// Close the session
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Invalidate Session" ) )
			GameKitBinding.invalidateSession();
		
		
		// Get peer name
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Get Peer Display Name" ) )
		{
			// Returning here leaves OnGUI early, so the voice chat button is not drawn in the
			// frame this button was clicked with no peers.
			if( GameKitManager.connectedPeers.Count == 0 )
				return;
				
			var peerId = GameKitManager.connectedPeers[0];
			var name = GameKitBinding.displayNameForPeer( peerId );
			Debug.Log( "Display name for first peer is: " + name );
		}
		
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Enable Voice Chat" ) )
			GameKitBinding.setVoiceChatEnabled( true );
	}
}
