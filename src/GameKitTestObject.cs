/*
 * Reacts to GameKitManager's peer and voice-chat events, showing connection changes in a GUIText,
 * and serves as the receiving end of the test messages. Start subscribes and OnDestroy
 * unsubscribes the same eight handlers, so the two lists must be kept in step. A peer connection
 * starts sendTouchesToPeer, which every 0.1 s sends the world position of a new tap as text to
 * touchMovedToLocation. That method parses the text back and moves someTransform.
 */
using UnityEngine;
using System.Collections;


public class GameKitTestObject : MonoBehaviour
{
	public GUIText guiTextField;
	public GUIText guiTextFieldTime;
	public Transform someTransform;
	
	
	void Awake()
	{
		// GetType().ToString() gives "GameKitTestObject", which has to match the target name
		// passed in every sendData and sendMessageToPeers call.
		gameObject.name = GetType().ToString();
	}
	

	// Use this for initialization
	public void Start()
	{
		GameKitManager.peerConnected += onPeerConnected;
		GameKitManager.peerDisconnected += onPeerDisconnect;
		GameKitManager.peerPickerCancelled += onPeerPickerCanceled;
		GameKitManager.peerBecameAvailable += peerBecameAvailable;
		GameKitManager.peerBecameUnavailable += peerBecameUnavailable;
		GameKitManager.receivedConnectionRequestFromPeer += receivedConnectionRequestFromPeer;
		GameKitManager.peerConnectedForVoiceChat += onPeerConnectedForVoiceChat;
		GameKitManager.peerDisconnectedFromVoiceChat += onPeerDisconnectedFromVoiceChat;
	}
	
	
	void OnDestroy()
	{
		// GameKitManager's events are reached through the type, so without these removals they
		// would keep delegates pointing at this destroyed component.
		GameKitManager.peerConnected -= onPeerConnected;
		GameKitManager.peerDisconnected -= onPeerDisconnect;
		GameKitManager.peerPickerCancelled -= onPeerPickerCanceled;
		GameKitManager.peerBecameAvailable -= peerBecameAvailable;
		GameKitManager.peerBecameUnavailable -= peerBecameUnavailable;
		GameKitManager.receivedConnectionRequestFromPeer -= receivedConnectionRequestFromPeer;
		GameKitManager.peerConnectedForVoiceChat -= onPeerConnectedForVoiceChat;
		GameKitManager.peerDisconnectedFromVoiceChat -= onPeerDisconnectedFromVoiceChat;
	}
	
	
	private void receivedConnectionRequestFromPeer( string peerId )
	{
		Debug.Log( "receivedConnectionRequestFromPeer: " + peerId );
	}
	
	
	private void peerBecameAvailable( string peerId )
	{
		Debug.Log( "peerBecameAvailable: " + peerId );
	}
	
	
	private void peerBecameUnavailable( string peerId )
	{
		Debug.Log( "peerBecameUnavailable: " + peerId );
	}
    
	public void onPeerConnected(string peerId)
    {
		guiTextField.text = "Peer connected: " + peerId;
		
		Debug.Log("PeerConnected event fired with peerId: " + peerId);
		
		// One loop sends to every peer.
		StopAllCoroutines();
		// StopAllCoroutines also stops any other coroutine running on this component, not only the
		// touch loop.
		StartCoroutine(sendTouchesToPeer());
    }
	
	
	public void onPeerDisconnect(string peerId)
    {
		guiTextField.text = "Peer disconnected: " + peerId;
		
		Debug.Log("PeerDisconnected event fired with peerId: " + peerId);
		
		// The loop would also end by itself once isConnected returns false, but this stops it
		// without waiting for its next check.
		StopAllCoroutines();
    }
	
	
	public void onPeerPickerCanceled()
    {
		guiTextField.text = "PeerPicker cancelled";
		
		Debug.Log("PeerPickerCancelled event fired ");
    }
	
	
	public void onPeerConnectedForVoiceChat( string peerId )
	{
		Debug.Log( "Peer connected for voice chat: " + peerId );
	}
	
	
	public void onPeerDisconnectedFromVoiceChat( string peerId )
	{
		Debug.Log( "Peer disconnected from voice chat: " + peerId );
	}
	
	
	public IEnumerator sendTouchesToPeer()
	{
		Debug.Log( "starting to send touches" );
		// The condition is checked once per 0.1 s wait, so the coroutine can run up to one more
		// pass after the connection drops.
		while( GameKitManager.isConnected() )
		{
		    if( Input.touchCount > 0 )
		    {
		        // Only the first touch is read, and only in a Began phase on a frame where the
		        // coroutine resumes, so holding or dragging sends nothing.
		        var touch = Input.GetTouch(0);
				
		        if(touch.phase == TouchPhase.Began )
		        {
					// This game's code just broke the touch to the left side of the screen (where we place the buttons) so we do this check on x coord.
					if( touch.position.x > 185f )
					{
					    // Need to convert to worldpoint so we can iPad respect the iPad bounds
					    var touchPoint = new Vector3( touch.position.x, touch.position.y, 10f );
					    // The z of 10 is the distance in front of the main camera at which the
					    // screen point is projected into the world.
					    var fixedTouch = Camera.main.ScreenToWorldPoint( touchPoint );
					    
					    // Parse our float to a string, including a comma for seperation (and a point for decimals)
				        var touchData = fixedTouch.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + fixedTouch.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
						// For example, a world point of (1.5, -2.25) is sent as "1.5,-2.25"; the
						// invariant culture keeps '.' as the decimal mark, so the ',' stays the
						// only separator.
						GameKitBinding.sendData( "GameKitTestObject", "touchMovedToLocation", touchData, false );
					}
		        }
		    }
			
			yield return new WaitForSeconds( 0.1f );
		}
		
		Debug.Log( "done sending touches due to lack of peers" );
	}
	
	
	//
	// RPC CALLS
	//
	public void gameKitTestMethod( string param )
	{
		// The text is shown as received, for example the sender's timeSinceLevelLoad string.
		guiTextFieldTime.text = param;
	}
	
	
	public void touchMovedToLocation( string param )
	{
		var parts = param.Split( new char[] { ',' } );
		// Text that does not split into exactly two parts is ignored, while a part that is not a
		// number makes float.Parse throw.
		if( parts.Length == 2 )
		{
			var x = float.Parse( parts[0], System.Globalization.CultureInfo.InvariantCulture );
			var y = float.Parse( parts[1], System.Globalization.CultureInfo.InvariantCulture );
			// z is set to 0, so the transform moves in the z = 0 plane whatever camera distance
			// the sender used.
			var touchLoc = new Vector3( x, y, 0f );
			someTransform.position = touchLoc; // just move the sphere
		}
		
	}
}
