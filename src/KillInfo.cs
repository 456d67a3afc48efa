/*
 * Shows kill and achievement notices one at a time in a fading banner made of a label and an icon.
 * Show, ShowIKill and ShowAchievement wrap their input in InfoData and queue it on the instance
 * stored in _object, so Start must have run first. Update counts _time down and uses it as alpha.
 * When _time reaches zero, Update dequeues the next entry, sets its text, icon cell and colour,
 * and restarts the timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class KillInfo : MonoBehaviour
{
    public float _time;

    private static amGUILabel text;

    private static amGUIPictire icon;

    private Color _color;

    private UnityScript.Lang.Array _queue;

    private static KillInfo _object;

    public KillInfo() {
        _queue = new UnityScript.Lang.Array();
    }

    public void Start() {
        Vector3 value = transform.localPosition;
        value.x = 4.8F;
        transform.localPosition = value;
        float xx2;
        // Y is half the screen height scaled by PIXEL_SIZE and iPhoneMul, then lowered by 1.3.
        xx2 = amGUIManager.PIXEL_SIZE * amGUIManager.SCREEN_HEIGHT * 0.5F * amGUIManager.iPhoneMul - 1.3F;
        Vector3 value5 = transform.localPosition;
        value5.y = xx2;
        transform.localPosition = value5;
        _object = this;
        text = (amGUILabel) GetComponent(typeof(amGUILabel));
        System.Collections.IEnumerator enumerator = transform.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Transform c = (Transform) enumerator.Current;
            // Assigned for every child, so the component from the last child iterated is the one
            // kept.
            icon = (amGUIPictire) c.GetComponent(typeof(amGUIPictire));
            UnityRuntimeServices.Update(enumerator, c);
        }
        _time = 0;
        // Both start at alpha 0, so nothing shows until Update dequeues an entry.
        icon.SetColor(new Color(1.0F, 1.0F, 1.0F, 0));
        text.SetColor(new Color(0.5176471F, 1.0F, 0.3137255F, 0));
    }

    public void Update() {
        if (_time > 0) {
            _time -= Time.deltaTime;
            Color color = _color;
            // Alpha follows the remaining time and reaches 0 as the entry's time runs out.
            color.a = _time;
            icon.SetColor(new Color(1.0F, 1.0F, 1.0F, _time));
            text.SetColor(color);
        } else if (_queue.length > 0) {
            InfoData info = (InfoData) _queue.Shift();
            if (info.achievement == ACHIEVEMENT.DEFAULT) {
                Vector3 value = icon.transform.localPosition;
                value.y = 0.24F;
                icon.transform.localPosition = value;
                // Kill entries use the atlas cell in column 0, row 8, so y = 112 * 8 = 896.
                icon.SetUV(new Rect(0f, 112f * Mathf.Floor(8), 146f, 112f));
                _color = new Color(0.5176471F, 1.0F, 0.3137255F, 1.0F);
                if (info.amIMurderer) {
                    text.SetTextRight("YOU      " + info.name, Color.white);
                    float xx = text.GetCenterX() * amGUIManager.PIXEL_SIZE * 2.4F + 0.66F;
                    Vector3 value2 = icon.transform.localPosition;
                    value2.x = xx;
                    icon.transform.localPosition = value2;
                } else {
                    text.SetTextRight(info.name + "      YOU", Color.white);
                    Vector3 value3 = icon.transform.localPosition;
                    value3.x = -1.72F;
                    icon.transform.localPosition = value3;
                }
            } else {
                int icnID = (int) info.achievement;
                // The atlas holds 146x112 cells, seven per row: id 10 gives x = 146 * 3 = 438 and
                // y = 112 * (10 / 7) = 112.
                icon.SetUV(new Rect(146f * (icnID % 7), 112f * Mathf.Floor(icnID / 7), 146f, 112f));
                _color = new Color(0.6431373F, 0.9529412F, 1.0F, 1.0F);
                text.SetTextRight(PlayerProgress.GetAchievementTitle((int) info.achievement), Color.white);
                float xx3;
                xx3 = text.GetCenterX() * amGUIManager.PIXEL_SIZE * 2.4F - 1.1F;
                Vector3 value4 = icon.transform.localPosition;
                value4.x = xx3;
                icon.transform.localPosition = value4;
            }
            // Checked after Shift: 1 second when more entries are waiting, 3 when this was the
            // last one.
            _time = _queue.length != 0 ? 1 : 3;
        }
    }

    private static void QueueAdd(InfoData info) {
        _object._queue.Push(info);
        if (_object._time > 0) {
            // A new entry cuts the current display to at most 1 second left, so the queue keeps
            // moving.
            _object._time = Mathf.Min(_object._time, 1f);
        }
    }

    public static void Show(string name) {
        QueueAdd(new InfoData(false, name));
        ShowEffects();
    }

    public static void ShowIKill(string name) {
        QueueAdd(new InfoData(true, name));
    }

    public static void ShowAchievement(ACHIEVEMENT achievement) {
        QueueAdd(new InfoData(achievement));
    }

    private static void ShowEffects() {
    }
}
