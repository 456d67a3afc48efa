using UnityEngine;
using System.Collections;

/// <summary>
/// The client's twin of ServerUDPManager, made by NetworkLevelLoad once the client has connected.
/// It opens the game's own channel to the server (sending to emptyPortNumber + 10, receiving from
/// emptyPortNumber + 5) and applies what arrives to the balls this client does not own: shots go
/// to RigidAssign.RemoteShoot, states to NetworkRigidbody.SaveNewState.
/// </summary>
[System.Serializable]
public class ClientUDPManager : MonoBehaviour
{
	// The balls by the text of their view id; NetworkManager refills it as balls come and go.
	public Hashtable AllObjects = new Hashtable();

	public virtual void Start()
	{
		TCPSendThread.InitializeClient(NetworkOptions.serverName, NetworkOptions.emptyPortNumber + 10);
		TCPReceiveThread.InitializeClient(NetworkOptions.serverName, NetworkOptions.emptyPortNumber + 5);
	}

	public virtual void OnDisconnectedFromServer()
	{
		Debug.Log("OnDisconnectedFromServer() in ClientUDPManager");
		TCPSendThread.Disconnect();
		TCPReceiveThread.Disconnect();
	}

	public virtual void RecollectAllObjects(GameObject[] ballsObjects)
	{
		AllObjects = new Hashtable();
		foreach (GameObject go in ballsObjects)
		{
			string curNVID = go.networkView.viewID.ToString();
			if (AllObjects.ContainsKey(curNVID))
				Debug.Log("ERROR!!! Find two objects with same NetworkViewID, names: " + ((GameObject)AllObjects[curNVID]).name + " and " + go.name);
			else AllObjects.Add(curNVID, go);
		}
		TCPSendThread.clientsCount = AllObjects.Count;
		Debug.Log("In RecollectAllObjects of ClientUDPManager AllObjects.length=" + AllObjects.Count);
	}

	public virtual void Update()
	{
		ProcessReceivedMessages();
	}

	public virtual void ProcessReceivedMessages()
	{
		ArrayList received = null;
		lock (TCPReceiveThread.LastReceived)
		{
			if (TCPReceiveThread.LastReceived.Count > 0)
			{
				received = (ArrayList)TCPReceiveThread.LastReceived.Clone();
				TCPReceiveThread.LastReceived.Clear();
			}
		}
		if (received != null)
			foreach (SendInformation message in received) ProcessMessage(message);
	}

	public virtual void ProcessMessage(SendInformation message)
	{
		string curNVID = message.GetViewID();
		GameObject ball = AllObjects[curNVID] as GameObject;
		if (ball == null)
		{
			Debug.Log("DON'T FIND curNVID=" + curNVID + " IN AllObjects");
			return;
		}
		if (ball.networkView.isMine) return;
		if (message.isBullet)
		{
			Vector3 direction;
			if (message.targetViewID != "unassigned")
			{
				direction = GameSingleton.NM.getPositionByNetworkViewIDString(message.targetViewID) - ball.transform.position;
				direction.Normalize();
			}
			else direction = ball.transform.TransformDirection(Vector3.forward);
			// High shots (3 and 5) carry where they land; the others start one unit ahead of the ball.
			Vector3 pos = message.weapType == 5 || message.weapType == 3 ? message.GetPos() : ball.transform.position + direction;
			RigidAssign rigidAssign = (RigidAssign)ball.GetComponent(typeof(RigidAssign));
			rigidAssign.RemoteShoot(pos, direction, message.weapType);
		}
		else
		{
			NetworkRigidbody body = (NetworkRigidbody)ball.GetComponent(typeof(NetworkRigidbody));
			body.SaveNewState(message.GetPos(), Quaternion.Euler(message.GetRot()), message.GetVel(), message.timestamp);
		}
	}
}
