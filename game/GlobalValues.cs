/*
 * Keeps the player's persistent counters and flags in PlayerPrefs behind static properties:
 * energy, health, keys, tutorial completion, cup counts per screen and the first-start flag. Each
 * getter reads the stored integer with a default, so nothing needs setting up before first use.
 * Setters clamp or filter the value and write it, and the counters raise OnValuesChanged so the UI
 * can re-read. The health limit and the energy multiplier are looked up from purchase state on
 * every access, so a recorded purchase takes effect at once.
 */
using UnityEngine;
using System;

public class GlobalValues
{
    private const string AppFirstStartPrefs = "IS_APP_FIRST_START";

    private const string energy_PrefsName = "ENERGY";
    private const string health_PrefsName = "HEALTH";
    private const string key_prefsName = "KEY";

    private const string tutorial_flyPrefsName = "FLYTUTORIAL";
    private const string tutorial_ropePrefsName = "ROPETUTORIAL";
    private const string tutorial_lampsPrefsName = "LAMPSTUTORIAL";
    private const string tutorial_catchTheObjectPrefsName = "CATCHTUTORIAL";
    /// <summary>
    /// Energy starts at 400 when nothing is stored, and any energy written is clamped to 0..999999.
    /// </summary>
    private static int _energyDefautValue = 400;
    private static int _maxEnergy = 999999;
    private static int _maxHealthDefault = 3;
    private static int _maxHealthUpgraded = 5;
    private static int _energyMultiplierDefault = 1;
    private static int _energyMultiplierUpgraded = 2;

    private const string energyMultiplier_prefsName = "ENERGYUPGRADEMULT";
    private const string upgradeHealth_prefsName = "HEALTHUPGRADE";

    public const int MaxCups = 3;
    public static int CupToReward_MainScreen = 0;
    private const string openedCupsMainScreen_prefsName = "CUPS_MAINSCREEN";
    public static int CupToReward_Ship = 0;
    private const string openedCupsShip_prefsName = "CUPS_SHIP";
    public static int CupToReward_Devices = 0;
    private const string openedCupsDevices_prefsName = "CUPS_DEVICES";

    /// <summary>
    /// Evaluated on each read: 5 when the hearts upgrade is owned, 3 otherwise. Health uses it for
    /// both its default and its clamp.
    /// </summary>
    private static int _maxHealth
    {
        get { return Assets.Scripts.Com.Services.InApp.InAppDictionary.IsHeartsUpgrade() ? _maxHealthUpgraded : _maxHealthDefault; }
    }

    private static int _energyMultiplier
    {
        // 2 with the energy-multiplier purchase, 1 without.
        get { return Assets.Scripts.Com.Services.InApp.InAppDictionary.IsEnergyMultiplier() ? _energyMultiplierUpgraded : _energyMultiplierDefault; }
    }

    // IS FIRST APP START //////////////////////////////////

    private static int State = PlayerPrefs.GetInt(AppFirstStartPrefs, 0);

    public static bool IsFirstStart
    {
        get
        {
            // State is loaded once, when the class initializes, and is never reassigned. On a
            // fresh install every read in that session therefore returns true. The stored 1 only
            // changes State at a later initialization.
            if (State == 0)
            {
                PlayerPrefs.SetInt(AppFirstStartPrefs, 1);
                return true;
            }
            PlayerPrefs.SetInt(AppFirstStartPrefs, 1);
            return false;
        }
    }

    // ENERGY SECTION /////////////////////////////////

    public static event Action OnValuesChanged;

    public static int Energy
    {
        get { return LoadIntPrefs(energy_PrefsName, _energyDefautValue); }
        set 
        { 
            // Clamped before saving, e.g. 150 - 200 = -50 stores 0. The broadcast fires on every
            // set, even when the stored value does not change.
            SaveIntPrefs(energy_PrefsName, Mathf.Clamp(value, 0, _maxEnergy));
            ValuesChangeBroadcast();
        }
    }

    public static int Health
    {
        get { return LoadIntPrefs(health_PrefsName, _maxHealth); }
        set 
        { 
            // The upper bound is the maximum at the time of the write: 7 stores 5 with the hearts
            // upgrade and 3 without it.
            SaveIntPrefs(health_PrefsName, Mathf.Clamp(value, 0, _maxHealth));
            ValuesChangeBroadcast();
        }
    }

    public static int Key
    {
        // Keys start at 30 when nothing is stored.
        get { return LoadIntPrefs(key_prefsName, 30); }
        set
        {
            // A negative value is dropped without saving or broadcasting. There is no upper bound.
            if (value >= 0)
            {
                SaveIntPrefs(key_prefsName, value);
                ValuesChangeBroadcast();
            }
        }
    }

    //TUTORIAL SECTION////////////////////////////////////////////////////////////////

    public static bool NeedFlyTutorial
    {
        get
        {
            return LoadIntPrefs(tutorial_flyPrefsName, 0) == 0;
        }
        // Only false is acted on, and it stores 1. Assigning true leaves the stored 1 in place, so
        // a finished tutorial stays finished. The other three tutorial flags follow the same
        // pattern with their own keys.
        set { if (!value) SaveIntPrefs(tutorial_flyPrefsName, 1); }
    }

    public static bool NeedRopeTutorial
    {
        get
        {
            return LoadIntPrefs(tutorial_ropePrefsName, 0) == 0;
        }
        set { if (!value) SaveIntPrefs(tutorial_ropePrefsName, 1); }
    }

    public static bool NeedLampsTutorial
    {
        get
        {
            return LoadIntPrefs(tutorial_lampsPrefsName, 0) == 0;
        }
        set { if (!value) SaveIntPrefs(tutorial_lampsPrefsName, 1); }
    }

    public static bool NeedCatchTutorial
    {
        get
        {
            return LoadIntPrefs(tutorial_catchTheObjectPrefsName, 0) == 0;
        }
        set { if (!value) SaveIntPrefs(tutorial_catchTheObjectPrefsName, 1); }
    }

    /// MAIN SCREEN CUPS////////////////////

    public static int CupCount_MainScreen
    {
        get { return LoadIntPrefs(openedCupsMainScreen_prefsName, 0); }
        set
        {
            // Counts are bounded by MaxCups, e.g. 5 becomes 3 and -1 becomes 0.
            int cup = Mathf.Clamp(value, 0, MaxCups);
            SaveIntPrefs(openedCupsMainScreen_prefsName, cup);
            ValuesChangeBroadcast();
        }
    }

    //SHIP CUPS////////////////////////

    public static int CupCount_Ship
    {
        get { return LoadIntPrefs(openedCupsShip_prefsName, 0); }
        set
        {
            int cup = Mathf.Clamp(value, 0, MaxCups);
            SaveIntPrefs(openedCupsShip_prefsName, cup);
            ValuesChangeBroadcast();
        }
    }

    ///DEVICES SCREEN CUPS/////////////////////////

    public static int CupCount_Devices
    {
        get { return LoadIntPrefs(openedCupsDevices_prefsName, 0); }
        set
        {
            int cup = Mathf.Clamp(value, 0, MaxCups);
            SaveIntPrefs(openedCupsDevices_prefsName, cup);
            ValuesChangeBroadcast();
        }
    }


    /// VALUES FROM INAPP SHOP ////////////////////////

    public static int MaxHealth
    {
        get { return _maxHealth; }
    }

    public static int MaxEnergy
    {
        get { return _maxEnergy; }
    }

    public static int EnergyMultiplier
    {
        get { return _energyMultiplier; }
    }

    private static void ValuesChangeBroadcast()
    {
        // One event covers every kind of value, so subscribers re-read what they need. The null
        // check skips raising it when nobody has subscribed.
        if (OnValuesChanged != null)
            OnValuesChanged();
    }

    // SAVE // LOAD PREFS /////////////////////////////

    private static void SaveIntPrefs(string prefsName, int value)
    {
        PlayerPrefs.SetInt(prefsName, value);
    }

    private static int LoadIntPrefs(string prefsName, int defaultValue)
    {
        return PlayerPrefs.GetInt(prefsName, defaultValue);
    }
}
