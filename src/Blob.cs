/*
 * Keeps a fixed-length array of integers in PlayerPrefs with one key per element, under either the
 * shared PlayerProgress prefix or a separate "OF_" key set. Load and LoadFromOF merge stored
 * values into memory by keeping the larger of each pair. Both then call Save, so the merged result
 * is written back to the prefixed keys and a value in memory never goes down.
 */
using UnityEngine;

[System.Serializable]
public class Blob
{
    public static string BLOB_PREFIX = "bl_";
    
    public string key;
    
    public int length;
    
    public int[] values;
    
    public Blob(string key, int length)
    {
        this.key = key;
        this.length = length;
        this.Reset();
    }
    
    private string GetKey(int index)
    {
        // The index is zero-padded to three digits, so key "Ach" at index 7 gives the shared
        // prefix plus "bl_Ach_007".
        return PlayerProgress.GetKeyPefix() + BLOB_PREFIX + key + "_" + index.ToString("000");
    }
    
    private string GetForOFKey(int index)
    {
        return "OF_" + BLOB_PREFIX + key + "_" + index.ToString("000");
    }
    
    public virtual string[] GetForOFPlayerPrefs()
    {
        var keys = new string[length];
        for (var i = 0; i < this.values.Length; i++)
        {
            keys[i] = this.GetForOFKey(i);
        }
        
        return keys;
    }
    
    public virtual void Reset()
    {
        values = new int[length];
        for (var i = 0; i < values.Length; i++)
        {
            values[i] = 0;
        }
    }
    
    public virtual void Load()
    {
        for (var i = 0; i < values.Length; i++)
        {
            // The value in memory is both the default for a missing key and the lower bound:
            // memory 4 with stored 2 keeps 4, and memory 4 with stored 9 gives 9.
            values[i] = Mathf.Max(PlayerPrefs.GetInt(this.GetKey(i), values[i]), values[i]);
        }
        
        this.Save();
    }
    
    public virtual void Save()
    {
        for (var i = 0; i < values.Length; i++)
        {
            PlayerPrefs.SetInt(this.GetKey(i), values[i]);
        }
    }
    
    public virtual void SaveForOF()
    {
        for (var i = 0; i < values.Length; i++)
        {
            PlayerPrefs.SetInt(this.GetForOFKey(i), values[i]);
        }
    }
    
    public virtual void LoadFromOF()
    {
        for (var i = 0; i < values.Length; i++)
        {
            values[i] = Mathf.Max(PlayerPrefs.GetInt(this.GetForOFKey(i), values[i]), values[i]);
        }
        
        this.Save();
    }
    
    public override string ToString()
    {
        var result = string.Empty;
        result += "Blob(";
        result += "key = \"" + this.key;
        result += "\", values = [";
        for (var i = 0; i < length; i++)
        {
            if (i > 0)
            {
                result += ", ";
            }
            
            result += values[i];
        }
        
        result += "])";
        return result;
    }
}
