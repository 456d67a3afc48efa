/*
 * Returns the text of a level XML file chosen by name. The name's position in a fixed list selects
 * the prefab at the same position in xmlPrefabs. Awake must have run first, because the lookup
 * goes through the static instance it sets.
 */
using UnityEngine;

[System.Serializable]
public class XMLManager : MonoBehaviour
{
    public XMLPrefab[] xmlPrefabs;
    
    private static XMLManager _xmlManager;
    
    public XMLManager()
    {
    }
    
    private static string[] _fileNames = new[] {
        "level_01_nik_low_end.xml",
        "level_02s.xml",
        "level_03s.xml",
        "level_04s.xml",
        "level_01m.xml",
        "level_02m.xml",
        "level_03m.xml",
        "level_04m.xml",
        "level_05m.xml"};
    
    public static string LoadXML(string _FileName)
    {
        var fileIndex = 0;
        for (fileIndex = 0;
        fileIndex < _fileNames.Length;
        fileIndex++)
        {
            if (_fileNames[fileIndex] == _FileName)
            {
                break;
            }
        }
        
        // An unknown name is logged and returns an empty string instead of throwing.
        if (fileIndex >= _fileNames.Length)
        {
            Debug.Log("XMLManager.LoadXML(): NO SUCH XML FILE \"" + _FileName + "\"");
            return string.Empty;
        }
        else
        {
            // The prefab is instantiated to read its file text, and the copy is destroyed at once.
            // Unity delays Destroy until the end of the frame, so reading file on the next line
            // still works.
            var xmlPrefab = (XMLPrefab) Instantiate(_xmlManager.xmlPrefabs[fileIndex]);
            Destroy(xmlPrefab.gameObject);
            return xmlPrefab.file.text;
        }
    }
    
    public virtual void Awake()
    {
        _xmlManager = this;
    }
    
    public virtual void Main()
    {
    }
}
