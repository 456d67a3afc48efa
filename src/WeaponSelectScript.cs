/*
 * Turns a tap on its GUI texture into a weapon switch: Start caches the texture and the
 * PlayerWeapon-tagged WeaponScript, then Update scans touches each frame.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class WeaponSelectScript : MonoBehaviour
{
    public int weaponType;

    private WeaponScript playerWeapon;
    private GUITexture gui;

    public virtual void Start() {
        gui         = (GUITexture)(gameObject.GetComponent(typeof(GUITexture)));
        playerWeapon = (WeaponScript)(GameObject.FindWithTag("PlayerWeapon").GetComponent(typeof(WeaponScript)));
    }

    public virtual void Update() {
        int i = 0;
        while (i < Input.touchCount)
        {
            Touch touch = Input.GetTouch(i);
            // Only a touch lifted inside the texture counts, and break ends the scan so one frame
            // switches at most once.
            if (gui.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
            {
                playerWeapon.changeWeaponTo(weaponType);
                break;
            }
            i += 1;
        }
    }
}
