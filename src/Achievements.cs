/*
 * Keeps running achievement counters in static fields and unlocks tiered achievements when a
 * counter reaches an exact threshold. StartSession loads the stored totals from
 * PlayerProgressIronWars and resets the per-level state. The event methods (KillingEvent,
 * DieEvent, IncreaseBonusAmount, GunPickUp) then raise counters and check thresholds. EndSession
 * writes the totals back and credits a level finished without a death. Each multi-tier unlock call
 * passes the whole ladder up to the reached tier, so lower tiers are sent again, and KillingEvent
 * feeds a short timestamp history that AnalyzeKillingHistory scans for bursts of kills.
 */
using UnityEngine;

[System.Serializable]
public class GameAchievements: MonoBehaviour{}

[System.Serializable]
public class GameAchievments {
    public static int generalKillings; //общее число убийств всех ботов с начала игры
    /// <summary>
    /// Holds Time.timeSinceLevelLoad values as boxed floats, oldest first. StartSession creates it,
    /// so KillingEvent needs StartSession to have run first, and AnalyzeKillingHistory trims it to
    /// eight entries.
    /// </summary>
    public static UnityScript.Lang.Array killingTimeHistory; //массив содержащий время в текущем уровне, когда совершали убийство
    public static int killingsByPistol; //число убийств, совершенное при помощи pistol
    public static int killingsByAcid; //число убийств, совершенное при помощи acid
    public static int killingsByPlasma; //число убийств, совершенное при помощи plasma
    public static int killingsByTaran;//число убийств, совершенное при помощи taran
    
    /// <summary>
    /// Not loaded from or saved to PlayerProgressIronWars. It starts at 0 in each session and
    /// DieEvent sets it back to 0, so the streak never spans sessions.
    /// </summary>
    public static int killingsWithoutDie; //число возможных убийств, которое можно совершить без потерь
            
    public static int bonusesAmount; //сколько бонусов человек взял за все время
    public static int gunsPickUpAmount; // сколько раз человек взял чужие пушки за все время
    
    /// <summary>
    /// Cleared by StartSession, set by DieEvent and read once by EndSession to decide whether
    /// levelsPassingNoLifeLoss grows.
    /// </summary>
    public static bool lifeLossInThisLevel; //была ли хоть одна
    /// <summary>
    /// Stored total of sessions ended without a death; loaded in StartSession, then incremented and
    /// saved only by EndSession.
    /// </summary>
    public static int levelsPassingNoLifeLoss;
    
    /// <summary>
    /// Every counter except the streak and the flag is seeded from stored progress, so the
    /// thresholds in the event methods compare against lifetime totals, not per-session counts.
    /// Calling it again overwrites any increments not yet saved.
    /// </summary>
    public static void StartSession(){
        generalKillings = PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING);
        Debug.Log("In GameAchievments.StartSession(), generalKillings="+generalKillings);
        // A fresh array on every call; the previous history object is dropped.
        killingTimeHistory = new UnityScript.Lang.Array();
        killingsByPistol = PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING_BY_PISTOL);
        killingsByAcid = PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING_BY_ACID); 
        killingsByPlasma = PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING_BY_PLASMA);
        killingsByTaran = PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING_BY_TARAN);
        killingsWithoutDie = 0;
        bonusesAmount = PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.BONUS);
        gunsPickUpAmount = PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.GUN_PICKUP);
        levelsPassingNoLifeLoss = PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.LEVEL_WITHOUT_DIE);
        lifeLossInThisLevel = false;
    }

    /// <summary>
    /// Saves every loaded counter except levelsPassingNoLifeLoss, which is raised and saved only
    /// when the session had no death. Example: a stored value of 2 and no DieEvent gives 3, which
    /// is saved and unlocks MARINE and RAMBO; a session with a death leaves the stored value at 2.
    /// </summary>
    public static void EndSession(){
        PlayerProgressIronWars.SetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING, generalKillings);
        killingTimeHistory.Clear();
        PlayerProgressIronWars.SetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING_BY_PISTOL, killingsByPistol);
        PlayerProgressIronWars.SetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING_BY_ACID, killingsByAcid); 
        PlayerProgressIronWars.SetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING_BY_PLASMA, killingsByPlasma);
        PlayerProgressIronWars.SetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING_BY_TARAN, killingsByTaran);
        PlayerProgressIronWars.SetAchievementValue((int)ACHIEVEMENT_TYPE.BONUS, bonusesAmount);
        PlayerProgressIronWars.SetAchievementValue((int)ACHIEVEMENT_TYPE.GUN_PICKUP, gunsPickUpAmount);
        if(!lifeLossInThisLevel) {
            levelsPassingNoLifeLoss++;
            PlayerProgressIronWars.SetAchievementValue((int)ACHIEVEMENT_TYPE.LEVEL_WITHOUT_DIE, levelsPassingNoLifeLoss);
            // Tiers fire only when the value equals 1, 3 or 5 exactly, so 4 unlocks nothing new
            // and values above 5 unlock nothing here.
            if(levelsPassingNoLifeLoss == 1)
                PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.MARINE);
            else if(levelsPassingNoLifeLoss == 3)
                PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.MARINE, ACHIEVEMENT.RAMBO});
            else if(levelsPassingNoLifeLoss == 5)
                PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.MARINE, ACHIEVEMENT.RAMBO, ACHIEVEMENT.ROBOCOP});
        }
    }
    
    /// <summary>
    /// weaponType is compared against WEAPON_TYPES values. Other values still count toward the
    /// overall, quick-succession and no-death totals, but toward no weapon counter.
    /// </summary>
    public static void KillingEvent(int weaponType){
        //общее число убийств KILLINGS
        generalKillings++;
        // Thresholds are exact matches on the lifetime total, checked after the increment.
        // Example: a stored total of 9 plus this kill gives 10, which unlocks ROCKIE and NOVICE.
        if(generalKillings == 3)
            PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.ROCKIE);
        else if(generalKillings == 10)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.ROCKIE, ACHIEVEMENT.NOVICE});
        else if(generalKillings == 20)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.ROCKIE, ACHIEVEMENT.NOVICE, ACHIEVEMENT.ADVANCED});
        else if(generalKillings == 40)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.ROCKIE, ACHIEVEMENT.NOVICE, ACHIEVEMENT.ADVANCED, ACHIEVEMENT.FIGHTER});
        else if(generalKillings == 70)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.ROCKIE, ACHIEVEMENT.NOVICE, ACHIEVEMENT.ADVANCED, ACHIEVEMENT.FIGHTER, ACHIEVEMENT.CAPTAIN});
        else if(generalKillings == 100)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.ROCKIE, ACHIEVEMENT.NOVICE, ACHIEVEMENT.ADVANCED, ACHIEVEMENT.FIGHTER, ACHIEVEMENT.CAPTAIN, ACHIEVEMENT.WARRIOR});
        else if(generalKillings == 200)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.ROCKIE, ACHIEVEMENT.NOVICE, ACHIEVEMENT.ADVANCED, ACHIEVEMENT.FIGHTER, ACHIEVEMENT.CAPTAIN, ACHIEVEMENT.WARRIOR, ACHIEVEMENT.MASTER});
        else if(generalKillings == 500)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.ROCKIE, ACHIEVEMENT.NOVICE, ACHIEVEMENT.ADVANCED, ACHIEVEMENT.FIGHTER, ACHIEVEMENT.CAPTAIN, ACHIEVEMENT.WARRIOR, ACHIEVEMENT.MASTER, ACHIEVEMENT.JEDI});
        else if(generalKillings == 1000)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.ROCKIE, ACHIEVEMENT.NOVICE, ACHIEVEMENT.ADVANCED, ACHIEVEMENT.FIGHTER, ACHIEVEMENT.CAPTAIN, ACHIEVEMENT.WARRIOR, ACHIEVEMENT.MASTER, ACHIEVEMENT.JEDI, ACHIEVEMENT.LEONKILLER});
            
        //настройка ACHIEVEMENT_TYPE.KILLING_IN_TIME 
        killingTimeHistory.Add(Time.timeSinceLevelLoad);
        // Must follow the Add, so that the last history entry is this kill's time, which
        // AnalyzeKillingHistory uses as its reference point. With an empty history it would index
        // position -1.
        AnalyzeKillingHistory();
        
        //настройка ACHIEVEMENT_TYPE.KILLING_BY_WEAPON 
        if(weaponType==(int)WEAPON_TYPES.PISTOL)
            killingsByPistol++;
        else if(weaponType==(int)WEAPON_TYPES.ACID)
            killingsByAcid++;
        else if(weaponType==(int)WEAPON_TYPES.PLASMA)
            killingsByPlasma++;
        else if(weaponType==(int)WEAPON_TYPES.TARAN)
            killingsByTaran++;
        // Called after the matching counter is raised, so its switch sees a count that includes
        // this kill.
        AnalyzeKillingsByWeaponANDTaran(weaponType);
        
        //настройка ACHIEVEMENT_TYPE.KILLING_WITHOUT_DIE 
        killingsWithoutDie++;
        // Streak thresholds are exactly 3, 5, 8, 12 and 18 kills since StartSession or the last
        // DieEvent.
        if(killingsWithoutDie == 3)
            PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.LUCKY);
        else if(killingsWithoutDie == 5)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.LUCKY, ACHIEVEMENT.PROF});
        else if(killingsWithoutDie == 8)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.LUCKY, ACHIEVEMENT.PROF, ACHIEVEMENT.LOVEMEBABE});
        else if(killingsWithoutDie == 12)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.LUCKY, ACHIEVEMENT.PROF, ACHIEVEMENT.LOVEMEBABE, ACHIEVEMENT.CATCHMEIFYOUCAN});
        else if(killingsWithoutDie == 18)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.LUCKY, ACHIEVEMENT.PROF, ACHIEVEMENT.LOVEMEBABE, ACHIEVEMENT.CATCHMEIFYOUCAN, ACHIEVEMENT.IMIMMORTAL});
            
    }
    
    /// <summary>
    /// Breaks the kill streak and marks the level as having a death; the lifetime counters are
    /// untouched.
    /// </summary>
    public static void DieEvent(){
        killingsWithoutDie = 0;
        lifeLossInThisLevel = true;
    }
     
    /// <summary>
    /// Counts the earlier kills that lie within 15 seconds of the newest one. It walks back from
    /// the second-newest entry and stops at the first gap wider than 15 seconds. The count excludes
    /// the newest kill, so case 2 means three kills inside the window. Example: times 10, 20 and 24
    /// give differences 4 and 14, so the count is 2 and SHARPSHOOTER unlocks.
    /// </summary>
    public static void AnalyzeKillingHistory() {
        int j; //счетчик
        int secondsKillings = 0; //число убийств в 15 секунд
        float t1 = (float)killingTimeHistory[killingTimeHistory.length-1];
        for(j=killingTimeHistory.length-2; j>=0; j--){
            float t2 = (float)killingTimeHistory[j];
            if(t1-t2 <= 15){
                secondsKillings++;
            }else{
                // Gives the same value as the tally so far, because entries j+1 through length-2
                // are exactly the ones that passed the test.
                secondsKillings = killingTimeHistory.length-1-j-1;   
                break;   
            }
        }
        // Exact counts only: 2 through 5 map to rising tiers, and each passes the lower tiers
        // along.
        switch(secondsKillings){
            case 2: PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.SHARPSHOOTER); break;
            case 3: PlayerProgressIronWars.UnlockAchievements(new ACHIEVEMENT[] {ACHIEVEMENT.SHARPSHOOTER, ACHIEVEMENT.BUTCHER}); break;
            case 4: PlayerProgressIronWars.UnlockAchievements(new ACHIEVEMENT[] {ACHIEVEMENT.SHARPSHOOTER, ACHIEVEMENT.BUTCHER, ACHIEVEMENT.BLOODSUCKER}); break;
            case 5: PlayerProgressIronWars.UnlockAchievements(new ACHIEVEMENT[] {ACHIEVEMENT.SHARPSHOOTER, ACHIEVEMENT.BUTCHER, ACHIEVEMENT.BLOODSUCKER, ACHIEVEMENT.MANIAC}); break;                    
        }
        // Counts above 5 unlock nothing and are only logged.
        if(secondsKillings > 5) //for debug
            Debug.Log("CHEATER!!!!!?????");                    
        // After the Add the history can hold nine entries. Dropping the oldest keeps eight, so the
        // count on the next call is at most eight.
        if(killingTimeHistory.length > 8)
            killingTimeHistory.Shift();
    }
    
    /// <summary>
    /// Reads the counter that KillingEvent just raised and unlocks the tier ladder for that weapon.
    /// Pistol, acid and plasma share the thresholds 3, 10, 25, 50, 100 and 200; taran uses 1, 3, 7
    /// and 15; any other weaponType does nothing.
    /// </summary>
    public static void AnalyzeKillingsByWeaponANDTaran(int weaponType) {
        if(weaponType == (int)WEAPON_TYPES.PISTOL || weaponType == (int)WEAPON_TYPES.ACID || weaponType == (int)WEAPON_TYPES.PLASMA){
            int weaponKilled = 0;
            if(weaponType == (int)WEAPON_TYPES.PISTOL)
                weaponKilled = killingsByPistol;
            else if(weaponType == (int)WEAPON_TYPES.ACID)
                weaponKilled = killingsByAcid;
            else if(weaponType == (int)WEAPON_TYPES.PLASMA)
                weaponKilled = killingsByPlasma;
            // Matches on exact equality, so a count of 11 unlocks nothing. The weapon check inside
            // each case picks which ladder of names to send.
            switch(weaponKilled){
                case 3: 
                    if(weaponType == (int)WEAPON_TYPES.PISTOL)
                        PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.THATSITPISTOL);
                    else if(weaponType == (int)WEAPON_TYPES.ACID)
                        PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.THATSITACID);
                    else if(weaponType == (int)WEAPON_TYPES.PLASMA)
                        PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.THATSITPLASMA);
                    break;
                case 10:
                    if(weaponType == (int)WEAPON_TYPES.PISTOL)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPISTOL, ACHIEVEMENT.JUSTMYSIZEPISTOL});
                    else if(weaponType == (int)WEAPON_TYPES.ACID)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITACID, ACHIEVEMENT.JUSTMYSIZEACID});
                    else if(weaponType == (int)WEAPON_TYPES.PLASMA)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPLASMA, ACHIEVEMENT.JUSTMYSIZEPLASMA});
                    break;
                case 25:
                    if(weaponType == (int)WEAPON_TYPES.PISTOL)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPISTOL, ACHIEVEMENT.JUSTMYSIZEPISTOL, ACHIEVEMENT.WHOSTHEDADDYPISTOL});
                    else if(weaponType == (int)WEAPON_TYPES.ACID)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITACID, ACHIEVEMENT.JUSTMYSIZEACID, ACHIEVEMENT.WHOSTHEDADDYACID});
                    else if(weaponType == (int)WEAPON_TYPES.PLASMA)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPLASMA, ACHIEVEMENT.JUSTMYSIZEPLASMA, ACHIEVEMENT.WHOSTHEDADDYPLASMA}); 
                    break; 
                case 50:
                    if(weaponType == (int)WEAPON_TYPES.PISTOL)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPISTOL, ACHIEVEMENT.JUSTMYSIZEPISTOL, ACHIEVEMENT.WHOSTHEDADDYPISTOL, ACHIEVEMENT.SNIPERPISTOL});
                    else if(weaponType == (int)WEAPON_TYPES.ACID)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITACID, ACHIEVEMENT.JUSTMYSIZEACID, ACHIEVEMENT.WHOSTHEDADDYACID, ACHIEVEMENT.SNIPERACID});
                    else if(weaponType == (int)WEAPON_TYPES.PLASMA)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPLASMA, ACHIEVEMENT.JUSTMYSIZEPLASMA, ACHIEVEMENT.WHOSTHEDADDYPLASMA, ACHIEVEMENT.SNIPERPLASMA});
                    break;
                case 100:
                    if(weaponType == (int)WEAPON_TYPES.PISTOL)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPISTOL, ACHIEVEMENT.JUSTMYSIZEPISTOL, ACHIEVEMENT.WHOSTHEDADDYPISTOL, ACHIEVEMENT.SNIPERPISTOL, ACHIEVEMENT.MYMEATPISTOL});
                    else if(weaponType == (int)WEAPON_TYPES.ACID)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITACID, ACHIEVEMENT.JUSTMYSIZEACID, ACHIEVEMENT.WHOSTHEDADDYACID, ACHIEVEMENT.SNIPERACID, ACHIEVEMENT.MYMEATACID});
                    else if(weaponType == (int)WEAPON_TYPES.PLASMA)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPLASMA, ACHIEVEMENT.JUSTMYSIZEPLASMA, ACHIEVEMENT.WHOSTHEDADDYPLASMA, ACHIEVEMENT.SNIPERPLASMA, ACHIEVEMENT.MYMEATPLASMA});
                    break;
                case 200:
                    if(weaponType == (int)WEAPON_TYPES.PISTOL)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPISTOL, ACHIEVEMENT.JUSTMYSIZEPISTOL, ACHIEVEMENT.WHOSTHEDADDYPISTOL, ACHIEVEMENT.SNIPERPISTOL, ACHIEVEMENT.MYMEATPISTOL, ACHIEVEMENT.IMTHELEGENDPISTOL});
                    else if(weaponType == (int)WEAPON_TYPES.ACID)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITACID, ACHIEVEMENT.JUSTMYSIZEACID, ACHIEVEMENT.WHOSTHEDADDYACID, ACHIEVEMENT.SNIPERACID, ACHIEVEMENT.MYMEATACID, ACHIEVEMENT.IMTHELEGENDACID});
                    else if(weaponType == (int)WEAPON_TYPES.PLASMA)
                        PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.THATSITPLASMA, ACHIEVEMENT.JUSTMYSIZEPLASMA, ACHIEVEMENT.WHOSTHEDADDYPLASMA, ACHIEVEMENT.SNIPERPLASMA, ACHIEVEMENT.MYMEATPLASMA, ACHIEVEMENT.IMTHELEGENDPLASMA});
                    break;
            }
        }else if(weaponType==(int)WEAPON_TYPES.TARAN){
            // Taran kills count from the first one: a stored count of 0 plus one kill gives 1,
            // which unlocks COMERE.
            int weaponKilled2 = killingsByTaran;
            switch(weaponKilled2){
                case 1:
                    PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.COMERE);
                    break;
                case 3:
                    PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.COMERE, ACHIEVEMENT.HEADTOHEAD});
                    break;
                case 7:
                    PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.COMERE, ACHIEVEMENT.HEADTOHEAD, ACHIEVEMENT.IMBULLETPROOF});
                    break;
                case 15:
                    PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.COMERE, ACHIEVEMENT.HEADTOHEAD, ACHIEVEMENT.IMBULLETPROOF, ACHIEVEMENT.MEATLOVER});
                    break;
            }
        }
    }
    
    /// <summary>
    /// Called for each bonus taken. The lifetime total unlocks tiers at exactly 5, 25, 50, 200 and
    /// 500, and only EndSession persists it.
    /// </summary>
    public static void IncreaseBonusAmount(){
        bonusesAmount++;
        if(bonusesAmount == 5)
            PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.FREEBIELOVER);
        else if(bonusesAmount == 25)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.FREEBIELOVER, ACHIEVEMENT.FASTFREEBIELOVER});
        else if(bonusesAmount == 50)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.FREEBIELOVER, ACHIEVEMENT.FASTFREEBIELOVER, ACHIEVEMENT.QUIRKYFREEBIELOVER});
        else if(bonusesAmount == 200)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.FREEBIELOVER, ACHIEVEMENT.FASTFREEBIELOVER, ACHIEVEMENT.QUIRKYFREEBIELOVER, ACHIEVEMENT.QUIRKYANDFASTFREEBIELOVER});
        else if(bonusesAmount == 500)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.FREEBIELOVER, ACHIEVEMENT.FASTFREEBIELOVER, ACHIEVEMENT.QUIRKYFREEBIELOVER, ACHIEVEMENT.QUIRKYANDFASTFREEBIELOVER, ACHIEVEMENT.FREEBYEGURU});
    }
    
    /// <summary>
    /// Follows the same pattern for gun pickups: tiers at exactly 3, 10, 20, 70, 120, 200 and 400,
    /// saved by EndSession.
    /// </summary>
    public static void GunPickUp(){
        gunsPickUpAmount++;
        if(gunsPickUpAmount == 3)
            PlayerProgressIronWars.UnlockAchievement(ACHIEVEMENT.TRICKSTER);
        else if(gunsPickUpAmount == 10)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.TRICKSTER, ACHIEVEMENT.LOVETHISGUN});
        else if(gunsPickUpAmount == 20)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.TRICKSTER, ACHIEVEMENT.LOVETHISGUN, ACHIEVEMENT.YOUAGAIN});
        else if(gunsPickUpAmount == 70)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.TRICKSTER, ACHIEVEMENT.LOVETHISGUN, ACHIEVEMENT.YOUAGAIN, ACHIEVEMENT.COMEREBABY});
        else if(gunsPickUpAmount == 120)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.TRICKSTER, ACHIEVEMENT.LOVETHISGUN, ACHIEVEMENT.YOUAGAIN, ACHIEVEMENT.COMEREBABY, ACHIEVEMENT.LOCAL});
        else if(gunsPickUpAmount == 200)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.TRICKSTER, ACHIEVEMENT.LOVETHISGUN, ACHIEVEMENT.YOUAGAIN, ACHIEVEMENT.COMEREBABY, ACHIEVEMENT.LOCAL, ACHIEVEMENT.COLLECTOR});
        else if(gunsPickUpAmount == 400)
            PlayerProgressIronWars.UnlockAchievements( new ACHIEVEMENT[] {ACHIEVEMENT.TRICKSTER, ACHIEVEMENT.LOVETHISGUN, ACHIEVEMENT.YOUAGAIN, ACHIEVEMENT.COMEREBABY, ACHIEVEMENT.LOCAL, ACHIEVEMENT.COLLECTOR, ACHIEVEMENT.ARMORER});
    }
}
