/*
 * Holds one achievement's title, description, numeric ID and two flags, and stores the flags in
 * PlayerPrefs as integers under keys built from the shared PlayerProgress prefix, this class's
 * "a_" prefix and the ID. The constructor calls Reset, so a new object starts locked with isSubmit
 * true until Load overwrites both flags.
 */
using UnityEngine;

[System.Serializable]
public class Achievement
{
    public static string ACHIEVEMENT_PREFIX = "a_";
    
    public string title;
    
    public string description;
    
    public long ofID;
    
    public bool isUnlock;
    
    public bool isSubmit;
    
    /// <param name='title'>
    /// Title.
    /// </param>
    /// <param name='description'>
    /// Description.
    /// </param>
    /// <param name='ofID'>
    /// Of ID.
    /// </param>
    public Achievement(string title, string description, long ofID)
    {
        this.title = title;
        this.description = description;
        this.ofID = ofID;
        this.Reset();
    }
    
    private string GetKey()
    {
        // Example: for ofID 840892 the key is the shared prefix followed by "a_840892"; Load and
        // Save add "_u" or "_s" to it.
        return PlayerProgress.GetKeyPefix() + ACHIEVEMENT_PREFIX + ofID;
    }
    
    public virtual void Reset()
    {
        this.isUnlock = false;
        this.isSubmit = true;
    }
    
    public virtual void Load()
    {
        // A missing key reads as 0, so an achievement with nothing saved loads with isSubmit
        // false, unlike the true that Reset sets.
        this.isUnlock = PlayerPrefs.GetInt(this.GetKey() + "_u", 0) != 0;
        this.isSubmit = PlayerPrefs.GetInt(this.GetKey() + "_s", 0) != 0;
    }
    
    public virtual void Save()
    {
        PlayerPrefs.SetInt(this.GetKey() + "_u", isUnlock ? 1 : 0);
        PlayerPrefs.SetInt(this.GetKey() + "_s", isSubmit ? 1 : 0);
    }
    
    public override string ToString()
    {
        var result = string.Empty;
        result += "Achievement(";
        result += "title = \"" + this.title;
        result += "\", description = \"" + this.description;
        result += "\", ofID = " + this.ofID;
        result += ", isUnlock = " + this.isUnlock;
        result += ", isSubmit = " + this.isSubmit;
        result += ")";
        return result;
    }
}
