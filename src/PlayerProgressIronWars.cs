/*
 * Sets up the shared PlayerProgress state for this game and wraps it in typed static helpers. Init
 * sets the key prefix and fills the static leaderboard, achievement and blob arrays. The helpers
 * reach those arrays by position, so the order of entries in Init fixes what each index means. The
 * unlock helpers pass through to PlayerProgress and show a KillInfo notice for each unlock it
 * reports. The blob setters write one element and then save that blob at once.
 */
using UnityEngine;

[System.Serializable]
public class PlayerProgressIronWars : PlayerProgress
{
    public PlayerProgressIronWars()
    {
    }
    
    protected override void Init()
    {
        PlayerProgress.PLAYER_PREFS_PREFIX = "am_iw_";
        // Each numeric ID becomes part of that leaderboard's PlayerPrefs key, so changing an ID
        // leaves earlier saved scores under the old key.
        PlayerProgress._leaderboards = new[] {
            new Leaderboard("Campaign", 654134),
            new Leaderboard("Multiplayer", 654144)};
        // Each ID also forms the achievement's storage key, so the IDs must stay distinct. Entries
        // that share a title, such as the three "Sniper" ones, are still separate records because
        // their IDs differ.
        PlayerProgress._achievements = new[] {
            new Achievement("Rookie", "\nKilled 3 enemies", 840892),
            new Achievement("Novice", "\nKilled 10 enemies", 840902),
            new Achievement("Advanced", "\nKilled 20 enemies", 844502),
            new Achievement("Fighter", "\nKilled 40 enemies", 844512),
            new Achievement("Captain", "\nKilled 70 enemies", 844522),
            new Achievement("Warrior", "\nKilled 100 enemies", 844532),
            new Achievement("Master", "\nKilled 200 enemies", 844542),
            new Achievement("Jedi", "\nKilled 500 enemies", 844552),
            new Achievement("Leon Killer", "\nKilled 1000 enemies", 844562),
            
            new Achievement("Sharpshooter", "Killed 2 enemies in less \nthan 15 seconds", 844572),
            new Achievement("Butcher", "Killed 3 enemies in less \nthan 15 seconds", 844582),
            new Achievement("Bloodsucker", "Killed 4 enemies in less \nthan 15 seconds", 844592),
            new Achievement("Maniac", "Killed 5 enemies in less \nthan 15 seconds", 844602),
            
            new Achievement("That's It", "Killed 3 enemies \nby pistol", 844612),
            new Achievement("That's It", "Killed 3 enemies \nby acid", 844622),
            new Achievement("That's It", "Killed 3 enemies \nby plasma", 844632),
            new Achievement("Just My Size", "Killed 10 enemies \nby pistol", 844642),
            new Achievement("Just My Size", "Killed 10 enemies \nby acid", 844652),
            new Achievement("Just My Size", "Killed 10 enemies \nby plasma", 844662),
            new Achievement("Who's the Daddy?", "Killed 25 enemies \nby pistol", 844672),
            new Achievement("Who's the Daddy?", "Killed 25 enemies \nby acid", 844682),
            new Achievement("Who's the Daddy?", "Killed 25 enemies \nby plasma", 844692),
            new Achievement("Sniper", "Killed 50 enemies \nby pistol", 844702),
            new Achievement("Sniper", "Killed 50 enemies \nby acid", 844712),
            new Achievement("Sniper", "Killed 50 enemies \nby plasma", 844722),
            new Achievement("My meat", "Killed 100 enemies \nby pistol", 844732),
            new Achievement("My meat", "Killed 100 enemies \nby acid", 844742),
            new Achievement("My meat", "Killed 100 enemies \nby plasma", 844752),
            new Achievement("I'm the Legend", "Killed 200 enemies \nby pistol", 844762),
            new Achievement("I'm the Legend", "Killed 200 enemies \nby acid", 844772),
            new Achievement("I'm the Legend", "Killed 200 enemies \nby plasma", 844782),
            
            new Achievement("Com'ere", "Killed 1 enemy \nusing ram", 844792),
            new Achievement("Head to Head", "Killed 3 enemy \nusing ram", 844802),
            new Achievement("I'm Bulletproof", "Killed 7 enemy \nusing ram", 844812),
            new Achievement("Meat Lover", "Killed 15 enemy \nusing ram", 844822),
            
            new Achievement("Freebie Lover", "\nTook 5 bonuses", 844832),
            new Achievement("Fast Freebie Lover", "\nTook 25 bonuses", 844852),
            new Achievement("Quirky Freebie Lover", "\nTook 50 bonuses", 844862),
            new Achievement("Quirky and Fast", "\nTook 200 bonuses", 844872),
            new Achievement("Freebye Guru", "\nTook 500 bonuses", 844882),
            
            new Achievement("Trickster", "\nPicked up 3 guns", 844892),
            new Achievement("Love This Gun", "\nPicked up 10 guns", 844902),
            new Achievement("You Again", "\nPicked up 20 guns", 844912),
            new Achievement("Com'ere Baby", "\nPicked up 70 guns", 844922),
            new Achievement("Local", "\nPicked up 120 guns", 844932),
            new Achievement("Collector", "\nPicked up 200 guns", 844942),
            new Achievement("Armorer", "\nPicked up 400 guns", 844952),
            
            new Achievement("Lucky", "Earned 3 frags \nin one life", 844962),
            new Achievement("Prof", "Earned 5 frags \nin one life", 844972),
            new Achievement("Love Me, Babe", "Earned 8 frags \nin one life", 844982),
            new Achievement("Catch Me If You Can", "Earned 12 frags \nin one life", 844992),
            new Achievement("I'm Immortal", "Earned 18 frags \nin one life", 845002),
            
            new Achievement("Marine", "Completed one level \nin one life", 845012),
            new Achievement("Rambo", "Completed 3 levels \nin one life", 845022),
            new Achievement("Robocop", "Completed 5 levels \nin one life", 845032)};
        // The helpers below address these by position. Position 0 holds the campaign max level in
        // one element, 1 holds achievement values in eight elements, and 2 holds score values in
        // 33. Ids passed to the achievement and score helpers must therefore be 0-7 and 0-32, or
        // the array access throws.
        PlayerProgress._blobs = new[] {
            new Blob("CampProg", 1),
            new Blob("Ach", 8),
            new Blob("Scor", 33)};
    }
    
    /// <param name='score'>
    /// Score.
    /// </param>
    public static void SubmitCampaign(long score)
    {
        // The shared high-score logic receives the leaderboard as the int value of the
        // LEADERBOARDS member.
        PlayerProgress.NewHighScore((int) LEADERBOARDS.CAMPAIGN, score);
    }
    
    /// <param name='score'>
    /// Score.
    /// </param>
    public static void SubmitNetwork(long score)
    {
        PlayerProgress.NewHighScore((int) LEADERBOARDS.MULTIPLAYER, score);
    }
    
    public static bool UnlockAchievement(ACHIEVEMENT achievement)
    {
        var i = (int) achievement;
        return UnlockAchievement(i);
    }
    
    public static bool UnlockAchievement(int achievement)
    {
        // A notice is shown only when the base call returns true; the same result goes back to the
        // caller.
        var isUnlocked = PlayerProgress.UnlockAchievement(achievement);
        if (isUnlocked)
        {
            KillInfo.ShowAchievement((ACHIEVEMENT) achievement);
        }
        
        return isUnlocked;
    }
    
    public static bool UnlockAchievements(ACHIEVEMENT[] arrAchievement)
    {
        var isAnyUnlocked = false;
        
        {
            var achievements = arrAchievement;
            // Every element is processed, even after one has unlocked, so each achievement that
            // unlocks gets its own notice.
            for (var index = 0; index < achievements.Length; index++)
            {
                var achievement = achievements[index];
                var isUnlocked = PlayerProgress.UnlockAchievement((int) achievement);
                if (isUnlocked)
                {
                    KillInfo.ShowAchievement(achievement);
                }
                
                // These three steps amount to isAnyUnlocked = isAnyUnlocked || isUnlocked. For [A,
                // B] where only A unlocks, the result is true.
                var condition = isAnyUnlocked;
                if (!isAnyUnlocked)
                {
                    condition = isUnlocked;
                }
                
                isAnyUnlocked = condition;
            }
        }
        
        return isAnyUnlocked;
    }
    
    public static void OpenOF()
    {
        return;
    }
    
    protected override void DownloadedBlob()
    {
        // Passes the campaign max level, read from blob 0, to the GUI manager with message code
        // 23.
        amGUIElement._manager.SendMsg(23, GetCampaignMaxLevel());
    }
    
    protected override void UserLogin(string name, string userId)
    {
        // Logs the name, shows it through the main-scene GUI and stores the user ID in
        // DatabaseInterface.UID.
        Debug.Log("UserLogin " + name);
        GUIManagerMainScene.SetPlayerName(name);
        DatabaseInterface.UID = userId;
    }
    
    /// <summary>
    /// Sets the game campaign max level.
    /// </summary>
    /// <param name='value'>
    /// Value.
    /// </param>
    public static void SetCampaignMaxLevel(int value)
    {
        // Save runs right after the write, so PlayerPrefs matches memory at once; for this
        // one-element blob it writes a single key.
        PlayerProgress._blobs[0].values[0] = value;
        PlayerProgress._blobs[0].Save();
    }
    
    public static int GetCampaignMaxLevel()
    {
        // Returns 0 only when the blob array is empty; once Init has run, it returns element 0 of
        // the one-element campaign blob.
        return PlayerProgress._blobs.Length > 0 ? PlayerProgress._blobs[0].values[0] : 0;
    }
    
    public static void SetAchievementValue(int id, int value)
    {
        // id indexes the eight-element achievement blob, and the whole blob is saved again after
        // each write.
        PlayerProgress._blobs[1].values[id] = value;
        PlayerProgress._blobs[1].Save();
    }
    
    public static int GetAchievementValue(int id)
    {
        // The length check covers only an empty array; otherwise id must be 0-7 for the blob at
        // position 1.
        return PlayerProgress._blobs.Length > 0 ? PlayerProgress._blobs[1].values[id] : 0;
    }
    
    public static void SetScoreValue(int id, int value)
    {
        // id indexes the 33-element score blob, and every element of it is saved again after each
        // write.
        PlayerProgress._blobs[2].values[id] = value;
        PlayerProgress._blobs[2].Save();
    }
    
    public static int GetScoreValue(int id)
    {
        // As with achievement values, an empty blob array gives 0; otherwise id must be 0-32.
        return PlayerProgress._blobs.Length > 0 ? PlayerProgress._blobs[2].values[id] : 0;
    }
    
    public override void Main()
    {
    }
}
