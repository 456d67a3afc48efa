/*
 * Runs an in-game shop that keeps every balance and purchase in PlayerPrefs under string keys such
 * as "coinsStore", "GUN_*", "charge_*", "armorStore", "healthStore", "mapquick" and "mapwifi". A
 * button key is a float such as 9.2f or 9.4f; Buy sends it by range to Armor, Gun, Map or Bank,
 * which check the price and the stored state, deduct coins, write the new values back and log the
 * result. Update runs every frame: it calls AddMoney, which credits Tapjoy points polled through
 * the Java object set up in Start, then recomputes the shared static _gray and _nomoney flags that
 * mark each item as owned or full, or as unaffordable. Start must run before any call that reaches
 * tapjoyConnectInstance.
 */
using System;
using UnityEngine;

[Serializable]
public class STORE : MonoBehaviour
{
    public GUIManagerMainScene Manager;
    public int gunskey;
    public float _value;
    /// <summary>
    /// Only element 0 is used here; Update writes the "$ " coin total into it every frame.
    /// </summary>
    public amGUILabel[] lables;
    /// <summary>
    /// Counts Tapjoy point grants already credited; AddMoney adds numberCoins only while this is 0,
    /// so the same total is not added again on each frame.
    /// </summary>
    public int onetime;
    /// <summary>
    /// The Tapjoy point total from the last completed query; it keeps that value between frames,
    /// which is why onetime gates the credit.
    /// </summary>
    public int numberCoins;
    /// <summary>
    /// Frame copy of the "coinsStore" preference, reread in AddMoney and in Update.
    /// </summary>
    public int coinsStore;
    /// <summary>
    /// Map unlock states mirrored from the "mapquick" and "mapwifi" preferences; 32 means unlocked,
    /// and Map sells the quick maps only when the stored value is exactly 2.
    /// </summary>
    public static int _mapquick;
    public static int _mapwifi;
    /// <summary>
    /// Gun ownership flags, loaded from the "GUN_*" preferences in Start; 1 means owned.
    /// </summary>
    public static int minigun;
    public static int shotgun;
    public static int grenade;
    public static int rocket;
    public static int acid;
    public static int gravy;
    public static int plasma;
    /// <summary>
    /// Ammo charge counts, reread from the "charge_*" preferences by Gun and by Update; Gun only
    /// sells more while a count is 4 or less, so a count tops out at 5.
    /// </summary>
    public static int minigunAmmo;
    public static int shotgunAmmo;
    public static int rocketAmmo;
    public static int grenadeAmmo;
    public static int acidAmmo;
    public static int gravyAmmo;
    public static int plasmaAmmo;
    /// <summary>
    /// Set by ResetTapPointsLabel; while true, AddMoney polls Tapjoy each frame until the point
    /// data arrives.
    /// </summary>
    private bool queryingTapPoints;
    private string tapPointsLabel = string.Empty;
    private TapjoyStatus tapPointsstatus = default(TapjoyStatus);
    private bool queryingEarnedCurrency;
    private TapjoyStatus earnedCurrencyStatus = default(TapjoyStatus);
    private bool queryingFeaturedApp;
    private TapjoyStatus featuredAppStatus = default(TapjoyStatus);
    private static string AppID;
    private static string AppSecretKey;
    private GUIStyle labelStyle = new GUIStyle();
    public AndroidJavaClass tapjoyConnect;
    /// <summary>
    /// Static so that static methods such as tapjoy can reach it; it stays null until Start has
    /// run.
    /// </summary>
    public static AndroidJavaObject tapjoyConnectInstance;
    public AndroidJavaObject currentActivity;
    public bool _initializing;
    public bool _canBuy;
    public bool _buying;
    /// <summary>
    /// Set in Awake so that other code can reach the live component.
    /// </summary>
    public static STORE _this;

    /// <summary>
    /// Per-item "owned or full" flags shared with the UI. For key n.2 the index is n and for key
    /// n.4 it is n + 17, so 9.4f maps to 26 and 13.4f to 30.
    /// </summary>
    public static bool[] _gray = new bool[80];
    /// <summary>
    /// Per-item "cannot afford" flags, indexed like _gray and rebuilt every frame in Update.
    /// </summary>
    public static bool[] _nomoney = new bool[80];
    /// <summary>
    /// Start leaves this all false except indices 15, 16, 32 and 33, which are the four Bank
    /// coin-pack items under the _gray indexing rule.
    /// </summary>
    public static bool[] purchasemoney = new bool[80];
    /// <summary>
    /// Gun prices in coins, read by Gun; Update compares against the same values written as
    /// literals for _nomoney indices 1 to 7.
    /// </summary>
    public static int minigunCost = 30;
    public static int shotgunCost = 30;
    public static int rocketCost = 70;
    public static int grenadeCost = 50;
    public static int acidCost = 60;
    public static int gravyCost = 70;
    public static int plasmaCost = 80;
    /// <summary>
    /// Price of one ammo charge; Update keeps its own local copies of these numbers for _nomoney
    /// indices 18 to 24.
    /// </summary>
    public static int minigunAmmoCost = 3;
    public static int shotgunAmmoCost = 3;
    public static int rocketAmmoCost = 5;
    public static int grenadeAmmoCost = 5;
    public static int acidAmmoCost = 7;
    public static int gravyAmmoCost = 7;
    public static int plasmaAmmoCost = 7;

    /// <summary>
    /// Starts a new Tapjoy point query that AddMoney will poll on later frames, and clears the
    /// earlier status.
    /// </summary>
    public void ResetTapPointsLabel()
    {
        tapPointsLabel = "Updating Tap Points...";
        queryingTapPoints = true;
        tapPointsstatus = default(TapjoyStatus);
    }

    /// <summary>
    /// Attaches the thread to the Java VM, starts the Tapjoy connection on the current Unity
    /// activity and keeps the connect instance, then loads gun ownership from PlayerPrefs.
    /// </summary>
    public void Start()
    {
        // The Java calls that follow need the calling thread to be attached to the JVM.
        JavaVM.AttachCurrentThread();
        AppID = "YOUR_TAPJOY_APP_ID";
        AppSecretKey = "YOUR_TAPJOY_SECRET_KEY";
        AndroidJavaClass tapjoyLog = new AndroidJavaClass("com.tapjoy.TapjoyLog");
        tapjoyLog.CallStatic("enableLogging", true);
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        tapjoyConnect = new AndroidJavaClass("com.tapjoy.TapjoyConnect");
        tapjoyConnect.CallStatic("requestTapjoyConnect", currentActivity, AppID, AppSecretKey);
        tapjoyConnectInstance = tapjoyConnect.CallStatic<AndroidJavaObject>("getTapjoyConnectInstance");
        // A missing key reads as 0, meaning not owned.
        minigun = PlayerPrefs.GetInt("GUN_minigun", 0);
        shotgun = PlayerPrefs.GetInt("GUN_shotgun", 0);
        grenade = PlayerPrefs.GetInt("GUN_grenade", 0);
        rocket = PlayerPrefs.GetInt("GUN_rocket", 0);
        acid = PlayerPrefs.GetInt("GUN_acid", 0);
        gravy = PlayerPrefs.GetInt("GUN_gravy", 0);
        plasma = PlayerPrefs.GetInt("GUN_plasma", 0);
        // When the loop ends, every slot is false except the four Bank slots, which are set true.
        for (int index = 0; index < purchasemoney.Length; index++)
        {
            purchasemoney[index] = false;
            purchasemoney[15] = true;
            purchasemoney[32] = true;
            purchasemoney[16] = true;
            purchasemoney[33] = true;
        }
    }

    /// <summary>
    /// Sends the key to one handler by range: 0 to 7.4 goes to Gun, 8.2 to 11.4 to Armor, 12.2 to
    /// 13.4 to Map, and 14.2 to 16.4 to Bank. A key in a gap, such as 7.6f or 11.8f, reaches no
    /// handler.
    /// </summary>
    public static void Buy(float keynumber)
    {
        // The handlers compare keys with ==, so the caller must pass the same float literals, such
        // as 9.2f, for a branch to match.
        if (!(keynumber < 8.2f) && !(keynumber > 11.4f)) Armor(keynumber);
        if (!(keynumber < 0) && !(keynumber > 7.4f)) Gun(keynumber);
        if (!(keynumber < 12.2f) && !(keynumber > 13.4f)) Map(keynumber);
        if (!(keynumber < 14.2f) && !(keynumber > 16.4f)) Bank(keynumber);
    }

    /// <summary>
    /// bought stays null when no purchase went through; concatenating a null string adds nothing,
    /// so the log then ends after the colon.
    /// </summary>
    public static void TellMeStore(string word)
    {
        Debug.Log("you've just bought: " + word);
    }

    /// <summary>
    /// Sells armor and health at 80 coins for +50 and 140 coins for +100, each capped at 100; keys
    /// 8.2 and 8.4 open the Tapjoy offer wall and the Facebook bonus page instead.
    /// </summary>
    public static void Armor(float key)
    {
        int armor = PlayerPrefs.GetInt("armorStore");
        int health = PlayerPrefs.GetInt("healthStore");
        int coins = PlayerPrefs.GetInt("coinsStore");
        string bought = null;
        if (key == 8.2f)
        {
            bought = "GET FEE MONEEEEEEEEEEET";
            tapjoy();
        }
        else if (key == 8.4f)
        {
            facebook();
        }
        else if (key == 9.2f)
        {
            // The +50 pack needs armor below 100 and the +100 pack needs armor below 50, so a buy
            // never starts from a full bar.
            if (coins >= 80 && armor < 100)
            {
                coins -= 80;
                PlayerPrefs.SetInt("coinsStore", coins);
                armor += 50;
                bought = "Armor 50";
                // The cap trims any overshoot: armor 80 plus 50 gives 130, which is stored as 100.
                if (armor > 100) armor = 100;
                PlayerPrefs.SetInt("armorStore", armor);
                _gray[9] = false;
                _nomoney[9] = false;
            }
        }
        else if (key == 9.4f)
        {
            if (coins >= 140 && armor < 50)
            {
                coins -= 140;
                PlayerPrefs.SetInt("coinsStore", coins);
                armor += 100;
                bought = "Armor 100";
                if (armor > 100) armor = 100;
                PlayerPrefs.SetInt("armorStore", armor);
                _gray[26] = false;
                _nomoney[26] = false;
            }
        }
        else if (key == 10.2f)
        {
            if (coins >= 80 && health < 100)
            {
                coins -= 80;
                PlayerPrefs.SetInt("coinsStore", coins);
                health += 50;
                bought = "Health 50";
                if (health > 100) health = 100;
                PlayerPrefs.SetInt("healthStore", health);
                _gray[10] = false;
                _nomoney[10] = false;
            }
        }
        else if (key == 10.4f)
        {
            if (coins >= 140 && health < 50)
            {
                coins -= 140;
                PlayerPrefs.SetInt("coinsStore", coins);
                health += 100;
                bought = "Health 100";
                if (health > 100) health = 100;
                PlayerPrefs.SetInt("healthStore", health);
                _gray[27] = false;
                _nomoney[27] = false;
            }
        }
        else if (key == 11.2f)
        {
            // The combo takes 140 coins once the balance allows it; each stat gains 50 only if it
            // is below 100, then both are capped at 100.
            if (coins >= 140)
            {
                coins -= 140;
                PlayerPrefs.SetInt("coinsStore", coins);
                if (health < 100) health += 50;
                if (armor < 100) armor += 50;
                if (health > 100) health = 100;
                if (armor > 100) armor = 100;
                bought = "Armor 50 && Health 50";
                PlayerPrefs.SetInt("armorStore", armor);
                PlayerPrefs.SetInt("healthStore", health);
                _gray[11] = false;
                _nomoney[11] = false;
            }
        }
        else if (key == 11.4f)
        {
            // Each stat gains 100 only if it is below 50; for example, armor 30 and health 70
            // become 100 and 70 for 200 coins.
            if (coins >= 200)
            {
                coins -= 200;
                PlayerPrefs.SetInt("coinsStore", coins);
                if (health < 50) health += 100;
                if (armor < 50) armor += 100;
                if (health > 100) health = 100;
                if (armor > 100) armor = 100;
                bought = "Armor 100 && Health 100";
                PlayerPrefs.SetInt("armorStore", armor);
                PlayerPrefs.SetInt("healthStore", health);
                _nomoney[28] = false;
                _gray[28] = false;
            }
        }
        // Logs on every call, including calls where nothing was bought.
        TellMeStore(bought);
    }

    /// <summary>
    /// Buys a gun once, by setting "GUN_*" to 1, or buys one ammo charge by adding 1 to "charge_*",
    /// deducting the price on success; the .2 keys are guns and the .4 keys are ammo, with 0.2 and
    /// 0.4 going to Tapjoy and Facebook.
    /// </summary>
    public static void Gun(float key)
    {
        int hasMinigun = PlayerPrefs.GetInt("GUN_minigun");
        int hasShotgun = PlayerPrefs.GetInt("GUN_shotgun");
        int hasGrenade = PlayerPrefs.GetInt("GUN_grenade");
        int hasRocket = PlayerPrefs.GetInt("GUN_rocket");
        int hasAcid = PlayerPrefs.GetInt("GUN_acid");
        int hasGravy = PlayerPrefs.GetInt("GUN_gravy");
        int hasPlasma = PlayerPrefs.GetInt("GUN_plasma");
        int coins = PlayerPrefs.GetInt("coinsStore");
        string bought = null;
        if (key == 0.2f)
        {
            bought = "GET FREE MONEY";
            tapjoy();
        }
        else if (key == 1.2f)
        {
            // A gun is sold only if it is not already owned and the stored balance covers the
            // static cost.
            if (hasMinigun != 1 && coins >= minigunCost)
            {
                hasMinigun = 1;
                PlayerPrefs.SetInt("GUN_minigun", hasMinigun);
                // Writes a per-weapon "update_*" value along with ownership; buying ammo writes
                // the same value again.
                PlayerPrefs.SetInt("update_minigun", 200);
                coins -= minigunCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "MiniGun Gun";
                _gray[1] = false;
            }
        }
        else if (key == 2.2f)
        {
            if (hasShotgun != 1 && coins >= shotgunCost)
            {
                hasShotgun = 1;
                PlayerPrefs.SetInt("GUN_shotgun", hasShotgun);
                PlayerPrefs.SetInt("update_shotgun", 30);
                coins -= shotgunCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Shotgun Gun";
                _gray[2] = false;
            }
        }
        else if (key == 3.2f)
        {
            if (hasGrenade == 0 && coins >= grenadeCost)
            {
                hasGrenade = 1;
                PlayerPrefs.SetInt("GUN_grenade", hasGrenade);
                PlayerPrefs.SetInt("update_grenade", 20);
                coins -= grenadeCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Grenade Gun";
                _gray[3] = false;
            }
        }
        else if (key == 4.2f)
        {
            if (hasRocket != 1 && coins >= rocketCost)
            {
                hasRocket = 1;
                PlayerPrefs.SetInt("GUN_rocket", hasRocket);
                PlayerPrefs.SetInt("update_rocket", 15);
                coins -= rocketCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Rocket Gun";
                _gray[4] = false;
            }
        }
        else if (key == 5.2f)
        {
            if (hasAcid != 1 && coins >= acidCost)
            {
                hasAcid = 1;
                PlayerPrefs.SetInt("GUN_acid", hasAcid);
                PlayerPrefs.SetInt("update_acid", 30);
                coins -= acidCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Acid Gun";
                _gray[5] = false;
            }
        }
        else if (key == 6.2f)
        {
            if (hasGravy != 1 && coins >= gravyCost)
            {
                hasGravy = 1;
                PlayerPrefs.SetInt("GUN_gravy", hasGravy);
                PlayerPrefs.SetInt("update_gravy", 30);
                coins -= gravyCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Gravy Gun";
                _gray[6] = false;
            }
        }
        else if (key == 7.2f)
        {
            if (hasPlasma != 1 && coins >= plasmaCost)
            {
                hasPlasma = 1;
                PlayerPrefs.SetInt("GUN_plasma", hasPlasma);
                PlayerPrefs.SetInt("update_plasma", 1);
                coins -= plasmaCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Plasma Gun";
                _gray[7] = false;
            }
        }
        else if (key == 0.4f)
        {
            bought = "FACEBOOK";
            facebook();
        }
        else if (key == 1.4f)
        {
            minigunAmmo = PlayerPrefs.GetInt("charge_minigun");
            // With a charge of 4 the buy raises it to 5, and the next attempt is refused because 5
            // is above 4; Update then grays index 18.
            if (minigunAmmo <= 4 && coins >= minigunAmmoCost)
            {
                minigunAmmo++;
                PlayerPrefs.SetInt("charge_minigun", minigunAmmo);
                PlayerPrefs.SetInt("update_minigun", 200);
                coins -= minigunAmmoCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Minigun Ammo =" + minigunAmmo.ToString();
                _gray[18] = false;
            }
        }
        else if (key == 2.4f)
        {
            shotgunAmmo = PlayerPrefs.GetInt("charge_shotgun");
            if (shotgunAmmo <= 4 && coins >= shotgunAmmoCost)
            {
                shotgunAmmo++;
                PlayerPrefs.SetInt("charge_shotgun", shotgunAmmo);
                PlayerPrefs.SetInt("update_shotgun", 30);
                coins -= shotgunAmmoCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Shtogun Ammo = " + shotgunAmmo.ToString();
                _gray[19] = false;
            }
        }
        else if (key == 3.4f)
        {
            grenadeAmmo = PlayerPrefs.GetInt("charge_grenade");
            if (grenadeAmmo <= 4 && coins >= grenadeAmmoCost)
            {
                grenadeAmmo++;
                bought = "Grenade Ammo =" + grenadeAmmo.ToString();
                PlayerPrefs.SetInt("charge_grenade", grenadeAmmo);
                PlayerPrefs.SetInt("update_grenade", 20);
                coins -= grenadeAmmoCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                _gray[20] = false;
            }
        }
        else if (key == 4.4f)
        {
            rocketAmmo = PlayerPrefs.GetInt("charge_rocket");
            if (rocketAmmo <= 4 && coins >= rocketAmmoCost)
            {
                rocketAmmo++;
                PlayerPrefs.SetInt("charge_rocket", rocketAmmo);
                PlayerPrefs.SetInt("update_rocket", 15);
                coins -= rocketAmmoCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Rocket Ammo =" + rocketAmmo.ToString();
                _gray[21] = false;
            }
        }
        else if (key == 5.4f)
        {
            acidAmmo = PlayerPrefs.GetInt("charge_acid");
            if (acidAmmo <= 4 && coins >= acidAmmoCost)
            {
                acidAmmo++;
                PlayerPrefs.SetInt("charge_acid", acidAmmo);
                PlayerPrefs.SetInt("update_acid", 30);
                coins -= acidAmmoCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Acid Ammo =" + acidAmmo.ToString();
                _gray[22] = false;
            }
        }
        else if (key == 6.4f)
        {
            gravyAmmo = PlayerPrefs.GetInt("charge_gravy");
            if (gravyAmmo <= 4 && coins >= gravyAmmoCost)
            {
                gravyAmmo++;
                PlayerPrefs.SetInt("charge_gravy", gravyAmmo);
                PlayerPrefs.SetInt("update_gravy", 30);
                coins -= gravyAmmoCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Gravy Ammo =" + gravyAmmo.ToString();
                _gray[23] = false;
            }
        }
        else if (key == 7.4f)
        {
            plasmaAmmo = PlayerPrefs.GetInt("charge_plasma");
            if (plasmaAmmo <= 4 && coins >= plasmaAmmoCost)
            {
                plasmaAmmo++;
                PlayerPrefs.SetInt("charge_plasma", plasmaAmmo);
                PlayerPrefs.SetInt("update_plasma", 1);
                coins -= plasmaAmmoCost;
                PlayerPrefs.SetInt("coinsStore", coins);
                bought = "Plasma Ammo  =" + plasmaAmmo.ToString();
                _gray[24] = false;
            }
        }
        TellMeStore(bought);
    }

    /// <summary>
    /// Sells map unlocks: 13.2 costs 100 and sets "mapquick" to 32; 13.4 costs 200 and sets both
    /// "mapwifi" and "mapquick" to 32.
    /// </summary>
    public static void Map(float keynumber)
    {
        string bought = null;
        int coins = PlayerPrefs.GetInt("coinsStore");
        if (keynumber == 12.2f)
        {
            bought = "get free money";
            tapjoy();
            bought = " money ";
        }
        else if (keynumber == 12.4f)
        {
            bought = "FACEBOOK";
            facebook();
        }
        else if (keynumber == 13.2f)
        {
            _mapquick = PlayerPrefs.GetInt("mapquick");
            Debug.Log("QUICK" + _mapquick);
            // The quick-map sale needs the stored value to be exactly 2, not just anything other
            // than 32.
            if (coins >= 100 && _mapquick == 2)
            {
                _mapquick = 32;
                PlayerPrefs.SetInt("mapquick", _mapquick);
                bought = " MAPS QUICK GAME ";
                coins -= 100;
                PlayerPrefs.SetInt("coinsStore", coins);
            }
        }
        else if (keynumber == 13.4f)
        {
            _mapquick = PlayerPrefs.GetInt("mapquick");
            _mapwifi = PlayerPrefs.GetInt("mapwifi");
            // This bundle also sets "mapquick" even if it was already 32, and the full 200 coins
            // are charged either way.
            if (coins >= 200 && _mapwifi != 32)
            {
                _mapwifi = 32;
                _mapquick = 32;
                PlayerPrefs.SetInt("mapquick", _mapquick);
                PlayerPrefs.SetInt("mapwifi", _mapwifi);
                bought = " MAP WIFI && MAP QUICK GAME";
                coins -= 200;
                PlayerPrefs.SetInt("coinsStore", coins);
            }
        }
        TellMeStore(bought);
    }

    /// <summary>
    /// Sets a coin-pack label when the balance is at most 9999, and always caps a stored balance
    /// above 9999 back down to 9999.
    /// </summary>
    public static void Bank(float keynumber)
    {
        string bought = null;
        int coins = PlayerPrefs.GetInt("coinsStore");
        bool isFull;
        // For example, 10500 coins counts as full, so no label is set and the balance is written
        // back as 9999.
        if (coins > 9999) isFull = true; else isFull = false;
        if (keynumber == 14.2f)
        {
            tapjoy();
        }
        else if (keynumber == 14.4f)
        {
            bought = " Faceboooook";
            facebook();
        }
        else if (keynumber == 15.2f)
        {
            if (!isFull) bought = " + 100  Iron Dollars";
        }
        else if (keynumber == 15.4f)
        {
            if (!isFull) bought = " + 400  Iron Dollars";
        }
        else if (keynumber == 16.2f)
        {
            if (!isFull) bought = " + 900  Iron Dollars";
        }
        else if (keynumber == 16.4f)
        {
            if (!isFull) bought = " + 2000  Iron Dollars";
        }
        if (coins > 9999)
        {
            coins = 9999;
            PlayerPrefs.SetInt("coinsStore", coins);
        }
        TellMeStore(bought);
    }

    /// <summary>
    /// Shows the Tapjoy offer wall; it needs Start to have set tapjoyConnectInstance.
    /// </summary>
    public static void tapjoy()
    {
        tapjoyConnectInstance.Call("showOffers");
    }

    /// <summary>
    /// Called from Update every frame: while a query is pending it asks Tapjoy for the point total,
    /// and once a positive total has arrived it adds that total to "coinsStore" and spends the same
    /// number of points on Tapjoy.
    /// </summary>
    public void AddMoney()
    {
        bool hasPoints = false;
        coinsStore = PlayerPrefs.GetInt("coinsStore");
        if (queryingTapPoints)
        {
            // Each frame re-requests the points and checks whether the reply has arrived; only
            // then does it copy the total and stop polling.
            tapjoyConnectInstance.Call("getTapPoints");
            if (tapjoyConnectInstance.Call<bool>("didReceiveGetTapPointsData"))
            {
                numberCoins = tapjoyConnectInstance.Call<int>("getTapPointsTotal");
                queryingTapPoints = false;
            }
        }
        if (numberCoins > 0) hasPoints = true;
        if (hasPoints)
        {
            // Spending the points right after crediting them keeps the same points from being
            // added to the coin balance again.
            if (onetime == 0)
            {
                coinsStore += numberCoins;
                PlayerPrefs.SetInt("coinsStore", coinsStore);
                onetime++;
                tapjoyConnectInstance.Call("spendTapPoints", numberCoins);
            }
            else
            {
                coinsStore += 0;
            }
            if (numberCoins == 0)
            {
                hasPoints = false;
                onetime = 0;
            }
        }
    }

    /// <summary>
    /// Rereads all store preferences each frame, shows the balance in lables[0], and rebuilds the
    /// _nomoney and _gray flags that the UI reads.
    /// </summary>
    public void Update()
    {
        AddMoney();
        _mapquick = PlayerPrefs.GetInt("mapquick");
        _mapwifi = PlayerPrefs.GetInt("mapwifi");
        int armor = PlayerPrefs.GetInt("armorStore");
        int health = PlayerPrefs.GetInt("healthStore");
        int hasMinigun = PlayerPrefs.GetInt("GUN_minigun");
        int hasShotgun = PlayerPrefs.GetInt("GUN_shotgun");
        int hasGrenade = PlayerPrefs.GetInt("GUN_grenade");
        int hasRocket = PlayerPrefs.GetInt("GUN_rocket");
        int hasAcid = PlayerPrefs.GetInt("GUN_acid");
        int hasGravy = PlayerPrefs.GetInt("GUN_gravy");
        int hasPlasma = PlayerPrefs.GetInt("GUN_plasma");
        minigunAmmo = PlayerPrefs.GetInt("charge_minigun");
        shotgunAmmo = PlayerPrefs.GetInt("charge_shotgun");
        grenadeAmmo = PlayerPrefs.GetInt("charge_grenade");
        rocketAmmo = PlayerPrefs.GetInt("charge_rocket");
        acidAmmo = PlayerPrefs.GetInt("charge_acid");
        gravyAmmo = PlayerPrefs.GetInt("charge_gravy");
        plasmaAmmo = PlayerPrefs.GetInt("charge_plasma");
        int mapQuick = PlayerPrefs.GetInt("mapquick");
        int mapWifi = PlayerPrefs.GetInt("mapwifi");
        int minigunAmmoPrice = 3;
        int shotgunAmmoPrice = 3;
        int rocketAmmoPrice = 5;
        int grenadeAmmoPrice = 5;
        int acidAmmoPrice = 7;
        int gravyAmmoPrice = 7;
        int plasmaAmmoPrice = 7;
        coinsStore = PlayerPrefs.GetInt("coinsStore");
        lables[0].SetText("$ " + coinsStore.ToString());
        // Clears indices 0 to 39, then sets each unaffordable flag against a literal price that
        // matches the purchase methods, for example 30 for indices 1 and 2.
        for (int index = 0; index < 40; index++) _nomoney[index] = false;
        if (coinsStore < 30)
        {
            _nomoney[1] = true;
            _nomoney[2] = true;
        }
        else
        {
            _nomoney[1] = false;
            _nomoney[2] = false;
        }
        if (coinsStore < 50) _nomoney[3] = true; else _nomoney[3] = false;
        if (coinsStore < 70) _nomoney[4] = true; else _nomoney[4] = false;
        if (coinsStore < 60) _nomoney[5] = true; else _nomoney[5] = false;
        if (coinsStore < 70) _nomoney[6] = true; else _nomoney[6] = false;
        if (coinsStore < 80) _nomoney[7] = true; else _nomoney[7] = false;
        if (coinsStore < 80)
        {
            _nomoney[9] = true;
            _nomoney[10] = true;
        }
        else
        {
            _nomoney[9] = false;
            _nomoney[10] = false;
        }
        if (coinsStore < 140)
        {
            _nomoney[26] = true;
            _nomoney[27] = true;
            _nomoney[11] = true;
        }
        else
        {
            _nomoney[26] = false;
            _nomoney[27] = false;
            _nomoney[11] = false;
        }
        if (coinsStore < 200) _nomoney[28] = true; else _nomoney[28] = false;
        // An ammo slot grays once the charge is above 4 and ungrays only at 0; between 1 and 4 it
        // keeps its last value, which Gun clears on each purchase.
        if (minigunAmmo > 4) _gray[18] = true; else if (minigunAmmo == 0) _gray[18] = false;
        if (shotgunAmmo > 4) _gray[19] = true; else if (shotgunAmmo == 0) _gray[19] = false;
        if (grenadeAmmo > 4) _gray[20] = true; else if (grenadeAmmo == 0) _gray[20] = false;
        if (rocketAmmo > 4) _gray[21] = true; else if (rocketAmmo == 0) _gray[21] = false;
        if (acidAmmo > 4) _gray[22] = true; else if (acidAmmo == 0) _gray[22] = false;
        if (gravyAmmo > 4) _gray[23] = true; else if (gravyAmmo == 0) _gray[23] = false;
        if (plasmaAmmo > 4) _gray[24] = true; else if (plasmaAmmo == 0) _gray[24] = false;
        // Armor and health are compared with exact values of 0, 50 and 100, so a value such as 70
        // grays neither the +50 nor the +100 item.
        if (armor == 100) _gray[9] = true; else _gray[9] = false;
        if (armor == 50 || armor == 100) _gray[26] = true; else _gray[26] = false;
        if (health == 100) _gray[10] = true; else _gray[10] = false;
        if (health == 50 || health == 100) _gray[27] = true; else _gray[27] = false;
        // Grays the 50+50 combo in five cases: armor and health at (100,100), (50,100), (100,50),
        // (100,0) or (0,100).
        if (armor == 100 && health == 100 || (armor == 50 && health == 100 || (armor == 100 && health == 50 || (armor == 100 && health == 0 || armor == 0 && health == 100)))) _gray[11] = true; else _gray[11] = false;
        // The 100+100 combo is grayed in those same cases and also whenever armor or health is
        // exactly 50.
        if (armor == 50 || health == 50 || (armor == 100 && health == 100 || (armor == 50 && health == 100 || (armor == 100 && health == 50 || (armor == 100 && health == 0 || armor == 0 && health == 100))))) _gray[28] = true; else _gray[28] = false;
        if (hasMinigun == 1) _gray[1] = true; else _gray[1] = false;
        if (hasShotgun == 1) _gray[2] = true; else _gray[2] = false;
        if (hasGrenade == 1) _gray[3] = true; else _gray[3] = false;
        if (hasRocket == 1) _gray[4] = true; else _gray[4] = false;
        if (hasAcid == 1) _gray[5] = true; else _gray[5] = false;
        if (hasGravy == 1) _gray[6] = true; else _gray[6] = false;
        if (hasPlasma == 1) _gray[7] = true; else _gray[7] = false;
        // Ammo affordability uses local prices equal to the static ammo costs: 3, 3, 5, 5, 7, 7
        // and 7.
        if (coinsStore < minigunAmmoPrice) _nomoney[18] = true; else _nomoney[18] = false;
        if (coinsStore < shotgunAmmoPrice) _nomoney[19] = true; else _nomoney[19] = false;
        if (coinsStore < grenadeAmmoPrice) _nomoney[20] = true; else _nomoney[20] = false;
        if (coinsStore < rocketAmmoPrice) _nomoney[21] = true; else _nomoney[21] = false;
        if (coinsStore < acidAmmoPrice) _nomoney[22] = true; else _nomoney[22] = false;
        if (coinsStore < gravyAmmoPrice) _nomoney[23] = true; else _nomoney[23] = false;
        if (coinsStore < plasmaAmmoPrice) _nomoney[24] = true; else _nomoney[24] = false;
        if (coinsStore < 100) _nomoney[13] = true; else _nomoney[13] = false;
        if (coinsStore < 200) _nomoney[30] = true; else _nomoney[30] = false;
        if (mapQuick == 32) _gray[13] = true; else _gray[13] = false;
        if (mapWifi == 32) _gray[30] = true; else _gray[30] = false;
        // The four Bank pack indices are never marked unaffordable.
        _nomoney[15] = false;
        _nomoney[32] = false;
        _nomoney[16] = false;
        _nomoney[33] = false;
    }

    /// <summary>
    /// Adds 40 coins on the first call only, tracked by the "firstiron" counter, and opens a web
    /// page on every call.
    /// </summary>
    public static void iron()
    {
        int coins = PlayerPrefs.GetInt("coinsStore");
        int visits = PlayerPrefs.GetInt("firstiron");
        visits++;
        // The counter starts at 0 when the key is missing, so the bonus applies only when it
        // reaches 1.
        if (visits == 1)
        {
            coins += 40;
            PlayerPrefs.SetInt("coinsStore", coins);
        }
        AM_URL.OpenURL("http://www.game-site.example/");
        PlayerPrefs.SetInt("firstiron", visits);
    }

    /// <summary>
    /// Gives a one-time 40-coin bonus tracked by "firstfacebook" and opens the Facebook page;
    /// Armor, Gun, Map and Bank all call it, so they share one bonus.
    /// </summary>
    public static void facebook()
    {
        int coins = PlayerPrefs.GetInt("coinsStore");
        int visits = PlayerPrefs.GetInt("firstfacebook");
        Debug.Log(visits.ToString());
        visits++;
        // The balance is written back on every call, but it only changes on the first.
        if (visits == 1) coins += 40;
        PlayerPrefs.SetInt("coinsStore", coins);
        AM_URL.OpenURL("http://www.facebook.com/ExampleGamePage");
        PlayerPrefs.SetInt("firstfacebook", visits);
    }

    /// <summary>
    /// Runs before Start, so _this is set before any frame logic runs.
    /// </summary>
    public void Awake()
    {
        _this = this;
    }
}
