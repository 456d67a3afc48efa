/*
 * Carries a text asset on a prefab, whose text XMLManager.LoadXML reads.
 */
using UnityEngine;

[System.Serializable]
public class XMLPrefab : MonoBehaviour
{
    public TextAsset file;
    
    public XMLPrefab()
    {
    }
    
    public virtual void Main()
    {
    }
}
