/*
 * Defines a component with no behaviour; its constructor and Main are empty.
 */
using UnityEngine;

[System.Serializable]
public class test_keyboard : MonoBehaviour
{
    public test_keyboard()
    {
    }
    
    public virtual void Main()
    {
    }
}
