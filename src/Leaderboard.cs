/*
 * Keeps one leaderboard's name, numeric ID, best score and submit flag. It stores the score and
 * the flag in PlayerPrefs under keys made from the shared PlayerProgress prefix, "lb_" and the ID,
 * with the suffixes "_p" and "_s".
 */
using UnityEngine;

[System.Serializable]
public class Leaderboard
{
    public static string LEADERBOARD_PREFIX = "lb_";
    
    public string name;
    
    public long ofID;
    
    public long score;
    
    public bool isSubmit;
    
    public Leaderboard(string name, long ofID)
    {
        this.name = name;
        this.ofID = ofID;
        this.Reset();
    }
    
    private string GetKey()
    {
        return PlayerProgress.GetKeyPefix() + LEADERBOARD_PREFIX + ofID;
    }
    
    public virtual void Reset()
    {
        score = 0;
        this.isSubmit = true;
    }
    
    public virtual void Load()
    {
        // The current values serve as defaults, so missing keys leave what Reset set: score 0 and
        // isSubmit true. The long score passes through PlayerPrefs as an int in both directions.
        score = PlayerPrefs.GetInt(this.GetKey() + "_p", (int) score);
        this.isSubmit = PlayerPrefs.GetInt(this.GetKey() + "_s", this.isSubmit ? 1 : 0) != 0;
    }
    
    public virtual void Save()
    {
        PlayerPrefs.SetInt(this.GetKey() + "_p", (int) score);
        PlayerPrefs.SetInt(this.GetKey() + "_s", isSubmit ? 1 : 0);
    }
    
    public override string ToString()
    {
        var result = string.Empty;
        result += "Leaderboard(";
        result += "name = \"" + this.name;
        result += "\", ofID = " + this.ofID;
        result += ", score = " + this.score;
        result += ", isSubmit = " + this.isSubmit;
        result += ")";
        return result;
    }
}
