/*
 * Carries one kill-feed entry: either a kill, with the other player's name and whether the local
 * player made it, or an achievement unlock. The first constructor builds kill entries with
 * achievement DEFAULT, and the second builds achievement entries with an empty name. ToString
 * tells the two kinds apart by that DEFAULT value.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class InfoData
{
    public bool amIMurderer;

    public string name;

    public ACHIEVEMENT achievement;

    private bool initialized;

    public InfoData(bool amIMurderer, string name) {
        // initialized starts false on every new object, so this block always runs; the fields it sets are
        // overwritten right after.
        if (!initialized) {
            this.name = string.Empty;
            this.achievement = ACHIEVEMENT.DEFAULT;
            this.initialized = true;
        }
        this.amIMurderer = amIMurderer;
        this.name = name;
        this.achievement = ACHIEVEMENT.DEFAULT;
    }

    public InfoData(ACHIEVEMENT achievement) {
        if (!initialized) {
            this.name = string.Empty;
            this.achievement = ACHIEVEMENT.DEFAULT;
            this.initialized = true;
        }
        this.amIMurderer = false;
        this.name = string.Empty;
        this.achievement = achievement;
    }

    public override string ToString() {
        string result = null;
        if (achievement == ACHIEVEMENT.DEFAULT) {
            result = "InfoData: " + (!amIMurderer ? name + " killed me." : "I killed " + name + ".");
        } else {
            result = "InfoData: Unlock " + achievement + ".";
        }
        return result;
    }
}
