/*
 * A diagnostic behaviour that tints the main camera's background by which key is held, logs every
 * key code held each frame, and draws a texture centred under each active touch.
 */
using UnityEngine;

[System.Serializable]
public class TestTouches : MonoBehaviour
{
    public Texture touchTexture;
    
    private Camera _cam;
    
    public TestTouches()
    {
    }
    
    public virtual void Start()
    {
        // Camera.main is looked up once here; Update uses only this cached camera.
        _cam = Camera.main;
    }
    
    public virtual void Update()
    {
        var doEnter = true;
        var pressEnter = Input.GetKey("return");
        if (!(pressEnter))
        {
            pressEnter = Input.GetKey(KeyCode.Return);
        }
        // The checks run in priority order: Return over Escape, Escape over Home, Home over Menu.
        // doEnter is never changed, so each comparison is the same as testing the key itself.
        if (doEnter == pressEnter)
        {
            _cam.backgroundColor = new Color(0, 1, 0, 0.5f);
        }
        else
        {
            if (doEnter == Input.GetKey("escape"))
            {
                _cam.backgroundColor = new Color(1, 0, 0, 0.5f);
            }
            else
            {
                if (doEnter == Input.GetKey(KeyCode.Home))
                {
                    _cam.backgroundColor = new Color(0, 0, 1, 0.5f);
                }
                else
                {
                    if (doEnter == Input.GetKey(KeyCode.Menu))
                    {
                        _cam.backgroundColor = new Color(1, 0, 1, 0.5f);
                    }
                    else
                    {
                        // anyKeyDown is true only on the frame a key goes down, so any other key
                        // gives grey for that frame and white while it stays held.
                        if (Input.anyKeyDown)
                        {
                            _cam.backgroundColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                        }
                        else
                        {
                            _cam.backgroundColor = new Color(1, 1, 1, 0.5f);
                        }
                    }
                }
            }
        }
        
        // Casting 0-511 to KeyCode checks each of those codes and logs the number of every one
        // held during this frame.
        for (var i = 0; i < 512; i++)
        {
            if (Input.GetKey((KeyCode) i))
            {
                Debug.Log("##### code = " + i);
            }
        }
    }
    
    public virtual void OnGUI()
    {
        var touchCount = Input.touchCount;
        for (var i = 0; i < touchCount; i++)
        {
            var touch = Input.GetTouch(i);
            var pos = touch.position;
            // Touch positions start at the bottom-left and GUI rects at the top-left, so y is
            // flipped using Screen.height. The offsets centre the 256-pixel texture: a touch at
            // (300, 200) on a screen 1000 high draws at (173, 672).
            GUI.DrawTexture(new Rect(pos.x - 127, Screen.height - (pos.y + 128), 256, 256), touchTexture);
        }
    }
    
    public virtual void Main()
    {
    }
}
