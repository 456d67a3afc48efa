/*
 * Exchanges top-ten score tables between connected machines when score sharing is enabled. On each
 * connection the server asks peers to queue one another, and itself, as recipients through
 * SendFirst10CellsTo. A once-per-second timer drains that queue and broadcasts ten deathmatch and
 * ten campaign cells per recipient through SaveToDBDatas. Only the addressed machine keeps those
 * cells. A second timer writes them to its database, so RPC handlers never write to the database
 * directly.
 */
using UnityEngine;
using UnityScript.Lang;

//до появления в сети, каждый новый игрок дает информацию на другие машины о сохранении его сета (первых десяти сета) и возвращается информация от любого игрока (если сервер - то сразу серверу)
[System.Serializable]
public class NetworkDatasExchange : MonoBehaviour
{
    private Array cellsToSave;
    private Array playersToSend;

    public virtual void OnPlayerConnected (NetworkPlayer newPlayer)
	{
		Debug.Log ("In OnPlayerConnected() to " + newPlayer.ipAddress);
		foreach (NetworkPlayer netPlayer in Network.connections) {
        	if (netPlayer != newPlayer) {
            	// Each pair is queued in both directions: the new player will send to the existing
            	// one and the reverse.
            	networkView.RPC("SendFirst10CellsTo", newPlayer,netPlayer);
            	networkView.RPC("SendFirst10CellsTo", netPlayer,newPlayer);
        	}
        	else Debug.Log ("Find newPlayer in connections!!!");
        }
       // The local machine queues the newcomer itself, then asks the newcomer to queue this
       // machine.
       SendFirst10CellsTo(newPlayer);
       networkView.RPC("SendFirst10CellsTo", newPlayer, Network.player);
	}

    public virtual void Awake ()
    {
        cellsToSave = new Array();
        playersToSend = new Array();
        // Both queues are drained once per second, starting one second after Awake.
        InvokeRepeating ("SavingToDatabaseRemoteCells", 1, 1);
        InvokeRepeating ("SendingScoresToPlayers", 1, 1);
    }

    public virtual void SendingScoresToPlayers () {
        while (playersToSend.length > 0) {
        	NetworkPlayer player = (NetworkPlayer)playersToSend.Shift();
            DatabaseCell[] cells = GamePlayOptions.database.GetTenCellsFromDB (GAME_MODS.DM);
            // Expects at least ten cells from each query, since indexes 0 to 9 are read without a
            // length check.
            for (int i=0; i<10; i++) 
                networkView.RPC("SaveToDBDatas", RPCMode.All, player, cells[i].points, cells[i].playerID, (int)GAME_MODS.DM, cells[i].playerName);

            cells = GamePlayOptions.database.GetTenCellsFromDB (GAME_MODS.CAMPAIGN);
            for (int i=0; i<10; i++) 
                networkView.RPC("SaveToDBDatas", RPCMode.All, player, cells[i].points, cells[i].playerID, (int)GAME_MODS.CAMPAIGN, cells[i].playerName);
        }
	}

    public virtual void SavingToDatabaseRemoteCells ()
    {
        while (cellsToSave.length > 0) {
            DatabaseCell cell = (DatabaseCell)cellsToSave.Shift();
            GamePlayOptions.database.SaveCellToBD (cell);
        }
    }

    [RPC]
    public virtual void SendFirst10CellsTo (NetworkPlayer remotePlayer)
    {
        // With sharing off, the request is dropped and nothing is sent to that player.
        if (GUIManagerMainScene.GetScoreSharing()) {
            Debug.Log ("In SendFirst10CellsTo " + remotePlayer.ipAddress);
            playersToSend.Add (remotePlayer);
        }
    }

    [RPC]
    public virtual void SaveToDBDatas (NetworkPlayer destPlayer, int points, string playerID, int gameMode, string playerName)
    {
        if (Network.player == destPlayer && GUIManagerMainScene.GetScoreSharing()) {
            Debug.Log ("In SaveToDBDatas playerID" + playerID + " points = " + points + " mode=" + gameMode);
            // Incoming cells are created with id 0 and queued, then saved by
            // SavingToDatabaseRemoteCells on the next timer tick.
            DatabaseCell cell = new DatabaseCell(0, points, playerID, (GAME_MODS)gameMode, playerName);
            cellsToSave.Add (cell);
        }
    }

    public virtual void Main () {
	
}
}
