/*
 * Turns the MenuItemScript children of this object into rows of an amGUIList, and lets other code
 * start or query an entry by its child position. Awake stores the instance in a static field that
 * every static method reads, so Awake must run before any of them. Do resizes the list's arrays to
 * the child count, fills one row per child in transform order, and then calls SendMsg on the list.
 */
using UnityEngine;

[System.Serializable]
public class UpdateJoinList : MonoBehaviour
{
    public amGUIList list;
    
    private static UpdateJoinList _updateJoinList;
    
    public UpdateJoinList()
    {
    }
    
    /// <summary>
    /// A row's frame is the position of its level name in this array; for example, a row that loads
    /// "level_03sNET" gets frame 2.
    /// </summary>
    public static string[] _levelList = new[] {
        "level_01_nikNET",
        "level_02sNET",
        "level_03sNET",
        "level_04sNET",
        "level_01mNET",
        "level_02mNET",
        "level_03mNET",
        "level_04mNET",
        "level_05mNET"};
    
    public virtual void Awake()
    {
        _updateJoinList = this;
    }
    
    public virtual void LocalDo()
    {
        Do();
    }
    
    public static void Do()
    {
        var childCount = _updateJoinList.transform.childCount;
        _updateJoinList.list.elementCount = childCount;
        _updateJoinList.list.elementFrame = new int[childCount];
        _updateJoinList.list.captions = new string[childCount];
        _updateJoinList.list.content = new string[childCount];
        var index = 0;
        foreach (Transform item in _updateJoinList.transform)
        {
            var item_script = (MenuItemScript) item.GetComponent(typeof(MenuItemScript));
            _updateJoinList.list.elementFrame[index] = 0;
            // The loop checks exactly the nine names, and a row whose level is not found keeps
            // frame 0.
            for (var i = 0; i < 9; i++)
            {
                if (item_script.levelToLoad == _levelList[i])
                {
                    _updateJoinList.list.elementFrame[index] = i;
                }
            }
            
            _updateJoinList.list.captions[index] = item_script.server_name;
            var minimumSupportingVersion = item_script.minimumSupportingVersion;
            // A server whose minimum version is above the current version, beyond float tolerance,
            // gets the update caption; Mathf.Approximately lets equal versions pass. Example:
            // current 1.2 with minimum 1.3 shows the update caption.
            if (!(NetworkOptions.currentVersion > minimumSupportingVersion) && !Mathf.Approximately(NetworkOptions.currentVersion, minimumSupportingVersion))
            {
                _updateJoinList.list.captions[index] = "UPDATE YOUR VERSION";
            }
            
            // Only one mode tag is added per row: Domination wins over team deathmatch, and DM is
            // the fallback.
            if (item_script.isNetDominationGame)
            {
                _updateJoinList.list.content[index] += "Dom ";
            }
            else
            {
                if (item_script.isNetTeamDeathmatch)
                {
                    _updateJoinList.list.content[index] += "TDM ";
                }
                else
                {
                    _updateJoinList.list.content[index] += "DM ";
                }
            }
            
            _updateJoinList.list.content[index] += "max players " + item_script.maxAllowedPlayersAmount;
            _updateJoinList.list.content[index] += "\nVic: ";
            // Each victory condition shows only when it is positive, and values are padded to two
            // digits. Example: 5 frags and TimeAmount 600 give "Vic: 05 frags 10 min ".
            if (item_script.FragsAmount > 0)
            {
                _updateJoinList.list.content[index] += item_script.FragsAmount.ToString("00") + " frags ";
            }
            
            if (item_script.DominationPoints > 0)
            {
                _updateJoinList.list.content[index] += item_script.DominationPoints.ToString("00") + " pts ";
            }
            
            if (item_script.TimeAmount > 0)
            {
                _updateJoinList.list.content[index] += (item_script.TimeAmount / 60).ToString("00") + " min ";
            }
            
            index++;
        }
        
        _updateJoinList.list.SendMsg(_updateJoinList.list.elementID, 0);
    }
    
    public static void StartLevel(int levelNumber)
    {
        var index = 0;
        foreach (Transform item in _updateJoinList.transform)
        {
            // Children are counted in transform order, the same order Do uses for rows, so
            // levelNumber is a row index; a number matching no child does nothing.
            if (index == levelNumber)
            {
                var item_script = (MenuItemScript) item.GetComponent(typeof(MenuItemScript));
                item_script.TouchUp();
            }
            
            index++;
        }
    }
    
    public static float GetMinimumSupportingVersion(int levelNumber)
    {
        var index = 0;
        foreach (Transform item in _updateJoinList.transform)
        {
            if (index == levelNumber)
            {
                var item_script = (MenuItemScript) item.GetComponent(typeof(MenuItemScript));
                // Returns the first match by position, or 0 when levelNumber is beyond the last
                // child.
                return item_script.minimumSupportingVersion;
            }
            
            index++;
        }
        
        return 0;
    }
    
    public virtual void Main()
    {
    }
}
