/*
 * Keeps two leaderboards in PlayerPrefs, a campaign table and a network table, storing each slot
 * as a name, ID and points key built from a table prefix and the slot index. Scores enter through
 * SaveCampaign or SaveNetwork. Both lead into SaveCellToBD, which reads slots 0 to 10, merges the
 * incoming cell, sorts by points and writes the rows back through SaveTenCellsToBD. The static UID
 * marks the local player's row, so position lookups and the multiplayer score sync rely on the
 * constructor having set it first.
 */
using System;
using UnityEngine;

[Serializable]
public class DatabaseInterface
{
	private static string NETWORK_NAME_KEY = "am_iw_NetRecords_";
	private static string COMPAIGN_NAME_KEY =  "am_iw_CompRecords_";
	public static string UID;

	public DatabaseInterface()
	{
		// UID ends up as the device identifier; the generated GUID, or one stored earlier, only
		// reaches PlayerPrefs.
		UID = System.Guid.NewGuid().ToString();
		UID = PlayerPrefs.GetString("am_iw_unique_identifier", UID);
		PlayerPrefs.SetString("am_iw_unique_identifier", UID);
		UID = SystemInfo.deviceUniqueIdentifier;
		// When network slot 0 has no stored ID, this is treated as a first run: all 32 per-level
		// records are zeroed and both tables are seeded with bots.
		if (GetNetworkCellAtIndex(0).playerID == string.Empty)
		{
			for (int i = 0; i < 32; i++)
				PlayerPrefs.SetInt(COMPAIGN_NAME_KEY + "Level_" + i, 0);
			//campaign
			SaveCampaignCellAtIndex(new DatabaseCell(0, 20000, "bot4", GAME_MODS.DM, "Slicky"), 0);
			// Campaign slots are written directly, already ordered from most to fewest points, so
			// they skip the merge.
			SaveCampaignCellAtIndex(new DatabaseCell(0, 17500, "bot3", GAME_MODS.DM, "Hamster"), 1);
			SaveCampaignCellAtIndex(new DatabaseCell(0, 12500, "bot2", GAME_MODS.DM, "Looser"), 2);
			SaveCampaignCellAtIndex(new DatabaseCell(0, 10000, "bot6", GAME_MODS.DM, "Redneck"), 3);
			SaveCampaignCellAtIndex(new DatabaseCell(0, 8500, "bot7", GAME_MODS.DM, "Sonny"), 4);
			SaveCampaignCellAtIndex(new DatabaseCell(0, 7000, "bot8", GAME_MODS.DM, "Gilly"), 5);
			SaveCampaignCellAtIndex(new DatabaseCell(0, 5000, "bot9", GAME_MODS.DM, "Dummy"), 6);
			SaveCampaignCellAtIndex(new DatabaseCell(0, 2500, "bot5", GAME_MODS.DM, "Imp"), 7);
			SaveCampaignCellAtIndex(new DatabaseCell(0, 1000, "bot0", GAME_MODS.DM, "Newbie"), 8);
			SaveCampaignCellAtIndex(new DatabaseCell(0, 500, "bot1", GAME_MODS.DM, "Rookie"), 9);
			//network
			SaveNetwork(new DatabaseCell(0, 1000, "bot0", GAME_MODS.DM, "Newbie"));
			SaveNetwork(new DatabaseCell(0, 500, "bot1", GAME_MODS.DM, "Rookie"));
			SaveNetwork(new DatabaseCell(0, 12500, "bot2", GAME_MODS.DM, "Looser"));
			SaveNetwork(new DatabaseCell(0, 17500, "bot3", GAME_MODS.DM, "Hamster"));
			SaveNetwork(new DatabaseCell(0, 20000, "bot4", GAME_MODS.DM, "Slicky"));
			SaveNetwork(new DatabaseCell(0, 2500, "bot5", GAME_MODS.DM, "Imp"));
			SaveNetwork(new DatabaseCell(0, 10000, "bot6", GAME_MODS.DM, "Redneck"));
			SaveNetwork(new DatabaseCell(0, 8500, "bot7", GAME_MODS.DM, "Sonny"));
			SaveNetwork(new DatabaseCell(0, 7000, "bot8", GAME_MODS.DM, "Gilly"));
			SaveNetwork(new DatabaseCell(0, 5000, "bot9", GAME_MODS.DM, "Dummy"));
			// Each network entry above went through the merge and sort; this last one adds the
			// local player with its current multiplayer points.
			SaveNetwork(new DatabaseCell(0, PlayerProgressIronWars.GetScoreValue(SCORECODES.MULTIPLAYER_POINTS), UID, GAME_MODS.DM, "ME"));
		}
	}

	public virtual void SaveCampaign ( DatabaseCell cell  )
	{
		// Only a new best for the level counts. That best is stored in PlayerPrefs and
		// PlayerProgressIronWars, and the cell is then turned into a CAMPAIGN cell carrying the
		// sum of all 32 level bests. Example: bests of 100, 200 and 0 plus a new 300 on level 2
		// give a total of 600.
		int bestLevelPoints = PlayerProgressIronWars.GetScoreValue(cell.levelNumber);
		if (cell.points > bestLevelPoints)
		{
			//record for level	
			PlayerPrefs.SetInt(COMPAIGN_NAME_KEY + "Level_" + cell.levelNumber, cell.points);
			PlayerProgressIronWars.SetScoreValue(cell.levelNumber, cell.points);
			int allPoints = 0;
			for (int i = 0; i < 32; i++)
				allPoints += PlayerProgressIronWars.GetScoreValue(i);
			cell.gameMode = GAME_MODS.CAMPAIGN;
			cell.points = allPoints;
			Debug.Log("In SaveCampaign, ALLpoints=" + cell.points);
			SaveCellToBD(cell);
		}
	}
	public virtual void SaveNetwork ( DatabaseCell cell  )
	{
		Debug.Log("In SaveNetwork, name = " + cell.playerName + "points=" + cell.points);
		SaveCellToBD(cell);
	}

	/// <summary>
	/// The mode argument is not read. Missing keys give an empty name and ID with 0 points.
	/// </summary>
	public virtual DatabaseCell GetCampaignCellAtIndex ( int index, GAME_MODS needGameMode )
	{
		DatabaseCell cell = new DatabaseCell(0, (int)Mathf.Floor(0), "", GAME_MODS.CAMPAIGN);
		cell.playerName = PlayerPrefs.GetString(COMPAIGN_NAME_KEY + "NAME_" + index, "");
		cell.playerID = PlayerPrefs.GetString(COMPAIGN_NAME_KEY + "ID_" + index, "");
		cell.points = PlayerPrefs.GetInt(COMPAIGN_NAME_KEY + "PONTS_" + index, 0);
		return cell;
	}

	public virtual DatabaseCell GetCampaignCellAtIndex ( int index  )
	{
		return GetCampaignCellAtIndex ( index, GAME_MODS.CAMPAIGN  );
	}

	/// <summary>
	/// Scans slots 0 to 10 for UID and returns the index, or 11 when the player is not stored.
	/// </summary>
	public virtual int GetMyCampaignPosition (  )
	{
		for (int i = 0; i < 11; i++)
			if (GetCampaignCellAtIndex(i, GAME_MODS.CAMPAIGN).playerID == UID)
				return i;
		return 11;
	}

	public virtual void SaveCampaignCellAtIndex ( DatabaseCell cell, int index  )
	{
		PlayerPrefs.SetString(COMPAIGN_NAME_KEY + "NAME_" + index, cell.playerName);
		PlayerPrefs.SetString(COMPAIGN_NAME_KEY + "ID_" + index, cell.playerID);
		PlayerPrefs.SetInt(COMPAIGN_NAME_KEY + "PONTS_" + index, cell.points);
	}

	public virtual DatabaseCell GetNetworkCellAtIndex ( int index  )
	{
		return GetNetworkCellAtIndex ( index, GAME_MODS.DM  );
	}

	public virtual int GetMyNetworkPosition (  )
	{
		for (int i = 0; i < 11; i++)
			if (GetNetworkCellAtIndex(i).playerID == UID)
				return i;
		return 11;
	}
	public virtual DatabaseCell GetNetworkCellAtIndex ( int index, GAME_MODS needGameMode )
	{
		DatabaseCell cell = new DatabaseCell(0, (int)Mathf.Floor(0), "", GAME_MODS.DM);
		cell.playerName = PlayerPrefs.GetString(NETWORK_NAME_KEY + "NAME_" + index, "");
		cell.playerID = PlayerPrefs.GetString(NETWORK_NAME_KEY + "ID_" + index, "");
		cell.points = PlayerPrefs.GetInt(NETWORK_NAME_KEY + "PONTS_" + index, 0);
		return cell;
	}

    /// <summary>
    /// Returns slots 0 to 9 of the campaign table for CAMPAIGN, and of the network table for any
    /// other mode.
    /// </summary>
    public virtual DatabaseCell[] GetTenCellsFromDB ( GAME_MODS mode )
    {
		DatabaseCell[] resultArray = null;
		resultArray = (DatabaseCell[])(new UnityScript.Lang.Array(10)).ToBuiltin(typeof(DatabaseCell));
        if (mode == GAME_MODS.CAMPAIGN)
        {
			for (int i = 0; i < 10; i++)
				resultArray[i] = GetCampaignCellAtIndex(i, GAME_MODS.CAMPAIGN);
        }
		else
		{
			for (int i = 0; i < 10; i++)
				resultArray[i] = GetNetworkCellAtIndex(i, GAME_MODS.DM);
		}
		return resultArray;
    }

	public virtual void SaveNetworkCellAtIndex ( DatabaseCell cell, int index  )
	{
		PlayerPrefs.SetString(NETWORK_NAME_KEY + "NAME_" + index, cell.playerName);
		PlayerPrefs.SetString(NETWORK_NAME_KEY + "ID_" + index, cell.playerID);
		PlayerPrefs.SetInt(NETWORK_NAME_KEY + "PONTS_" + index, cell.points);
	}

	/// <summary>
	/// Writes indices 0 to 10, so the array needs at least 11 entries. Each cell goes to the table
	/// named by its own gameMode. A network cell for the local player also updates the
	/// MULTIPLAYER_POINTS score.
	/// </summary>
	public virtual void SaveTenCellsToBD ( DatabaseCell[] resultArray )
	{
		for (int i = 0; i < 11; i++)
            if (resultArray[i].gameMode == GAME_MODS.CAMPAIGN)
				SaveCampaignCellAtIndex(resultArray[i], i);
            else
            {
                if (resultArray[i].playerID == UID)
					PlayerProgressIronWars.SetScoreValue(SCORECODES.MULTIPLAYER_POINTS, resultArray[i].points);
				SaveNetworkCellAtIndex(resultArray[i], i);
            }
	}

	public virtual DatabaseCell CopyCellFrom ( DatabaseCell fromCell  )
	{
		return new DatabaseCell(fromCell.levelNumber, fromCell.points, fromCell.playerID, fromCell.gameMode, fromCell.playerName);
	}

	/// <summary>
	/// Merges one cell into the table chosen by its gameMode, using 12 working slots: 0 to 10 from
	/// storage plus a spare at 11.
	/// </summary>
	public virtual void SaveCellToBD ( DatabaseCell cell  )
	{
		float emptyPoints = 0;
		GAME_MODS mode = cell.gameMode;
		DatabaseCell[] cells = null;
		cells = (DatabaseCell[])(new UnityScript.Lang.Array(12)).ToBuiltin(typeof(DatabaseCell));
		int n;
		for (n = 0; n < 11; n++)
		{
			if (mode == GAME_MODS.CAMPAIGN)
				cells[n] = GetCampaignCellAtIndex(n, mode);
			else
				cells[n] = GetNetworkCellAtIndex(n, mode);
		}
		n = 11;
		cells[n] = new DatabaseCell(0, (int)Mathf.Floor(emptyPoints), "", mode);
		DatabaseCell myCell = new DatabaseCell(0, (int)Mathf.Floor(emptyPoints), "", mode);
		// myCell holds the local player's row so it can be put back after sorting. It stays empty
		// unless the player is the incoming cell or is found stored.
		if (cell.playerID == UID)
		{
			myCell = CopyCellFrom(cell);
			myCell.playerName = cell.playerName;
		}
			
		bool incomingIsAlreadyInArray = false;
		for (int i = 0; i < 12; i++)
		{
			// A row with the same ID keeps the higher of the two scores but always takes the
			// incoming name.
			if (cells[i].playerID == cell.playerID)
			{
				if (cell.points > cells[i].points)
					cells[i] = CopyCellFrom(cell);
				cells[i].playerName = cell.playerName;
				incomingIsAlreadyInArray = true;
			}
			if (cells[i].playerID == UID)
			{
				if (cell.playerID == UID)
					cells[i].playerName = cell.playerName;
				// This copy is made after the merge above, so myCell has the player's merged
				// score.
				myCell = CopyCellFrom(cells[i]);
			}

		}
		// A new ID takes spare slot 11, and the sort can raise it from there.
		if (!incomingIsAlreadyInArray)
		{
			n = 11;
			cells[11] = CopyCellFrom(cell);
		}
		// Bubble sort, highest points first, repeated until a pass makes no swap; the strict
		// comparison keeps tied scores in their current order. Example: a new 9000 entry in slot
		// 11 rises above 8500 and stops under 10000, which pushes the lowest row down to slot 11.
		bool isNeedLoop = true;
		while (isNeedLoop)
		{
			isNeedLoop = false;
			for (int j = 10; j >= 0; j--)
			{
				if (cells[j].points < cells[j + 1].points)
				{
					DatabaseCell buffer = CopyCellFrom(cells[j]);
					cells[j] = CopyCellFrom(cells[j + 1]);
					cells[j + 1] = CopyCellFrom(buffer);
					isNeedLoop = true;
				}
			}
		}
		incomingIsAlreadyInArray = false;
		// If the local player is outside the top ten, slot 10 is replaced by myCell. Slot 11 is
		// dropped because only 0 to 10 are saved.
		for (int j = 0; j < 10; j++)
            if (cells[j].playerID == UID)
                incomingIsAlreadyInArray = true;
        if (!incomingIsAlreadyInArray)
        {
			cells[10] = myCell;
        }
		SaveTenCellsToBD(cells);
	}

}
