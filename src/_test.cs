/*
 * Logs the key code of each key-down event as GUI events arrive.
 */
using UnityEngine;

[System.Serializable]
public class _test : MonoBehaviour
{
    public _test()
    {
    }
    
    public virtual void OnGUI()
    {
        var e = Event.current;
        // The type check skips key-up events, so key releases are not logged.
        if (e.isKey && e.type == EventType.KeyDown)
        {
            Debug.Log("Detected key code: " + e.keyCode + " " + e.type);
        }
    }
    
    public virtual void Main()
    {
    }
}
