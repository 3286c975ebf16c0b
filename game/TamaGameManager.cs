/*
 * Runs the per-load setup of a room scene from Init. It checks items for breakage unless a repair
 * is pending, refreshes broken parts and the gift, and then takes exactly one of three paths. A
 * pending repaired item makes the view jump to that item. A pending cup for this scene moves the
 * world to a room waypoint and raises OnRewardCup. Otherwise the character is activated and either
 * a daily bonus or an AMRichMediaShow call follows. The bonus timestamp is kept in PlayerPrefs as
 * DateTime.ToBinary text, with a copy cached in a static field.
 */
using System.Collections.Generic;
using UnityEngine;
using Rooms;
using LevelChangerFramework;
using System.Linq;
using System;

public class TamaGameManager : AbstractSceneState
{
    private const string LastBonusTimeName = "BONUSTIME";

    [SerializeField] Transform _world;
    [SerializeField] List<Transform> _roomsWp;

    public static RoomRepairedDetail ItemToRepair = RoomRepairedDetail.none;

    private static bool IsAppStart = true;

    public static event System.Action<int> OnRewardCup;

    int _cupToReward = 0;

    /// <summary>
    /// Repair return, cup reward, daily bonus and rich-media ad are mutually exclusive on each load;
    /// the ad is skipped when one was already shown on the last load.
    /// </summary>
    public override void Init()
    {
        if (ItemToRepair == RoomRepairedDetail.none)
        {
            BrokeItemController.CheckBroke();
        }

        GoToRepairItemButton.Refresh();
        TamaSceneController.RefreshBrokenItems();
        GiftController.NewGift(false);

        if (CheckRepairedItem())
        {
            JumpToItem();

            if (!LevelManager.IsAdShowedOnLastLoad)
            {
                CytaVanSdkBinding.Instance.AMRichMediaShow(string.Empty);
            }
        }
        else if (CheckCup())
        {
            RewardCup();
        }
        else
        {
            if (!TamaSceneController.IsLevelPresentation)
            {
                TamaSceneController.ActivateTamaCharacterStateController();
            }

            if (CheckDailyBonus())
            {
                RewardDailyBonus();
            }
            else if (!LevelManager.IsAdShowedOnLastLoad)
            {
                CytaVanSdkBinding.Instance.AMRichMediaShow(string.Empty);
            }
        }
    }

    static DateTime _cachedTime;
    static public DateTime LastBonusTime
    {
        get
        {
            return _cachedTime;
        }
        set
        {
            _cachedTime = value;
            // The setter persists every assignment immediately as the ToBinary long written as
            // text, so CheckDailyBonus can read it back with long.Parse and DateTime.FromBinary.
            PlayerPrefs.SetString(TamaGameManager.LastBonusTimeName, _cachedTime.ToBinary().ToString()); 
        }
    }

    private bool IsTimeToBonus()
    {
        DateTime now = DateTime.Now;
        // TimeSpan.Days truncates, so a bonus needs at least 24 full hours since the last one: 23
        // h 59 min gives 0 and returns false. The timestamp moves to now only when a bonus is
        // granted, so failed checks don't push the next bonus further away.
        if ((now - LastBonusTime).Days > 0)
        {
            LastBonusTime = DateTime.Now;
            return true;
        }
        return false;
    }

    private bool CheckDailyBonus()
    {
        // The cache is reloaded first because IsTimeToBonus reads LastBonusTime, whose getter
        // returns only this field. With no saved key, the default "0" gives
        // DateTime.FromBinary(0), so the elapsed span is very large and the first eligible check
        // grants a bonus.
        _cachedTime = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(TamaGameManager.LastBonusTimeName, "0")));

        // On the first start, the && skips IsTimeToBonus entirely, so no bonus is given and no
        // timestamp is written.
        if (!GlobalValues.IsFirstStart && IsTimeToBonus())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void RewardDailyBonus()
    {
        PopupManager.ShowPopup(PopupType.DailyBonus);
        BrokeItems();
    }

    bool CheckRepairedItem()
    {
        if (ItemToRepair != RoomRepairedDetail.none)
        {
            return true;
        }
        return false;
    }

    void JumpToItem()
    {
        // The 0.8 s hide delay here, against 4 s in RewardCup, sets how long the fixik stays away
        // before it jumps down.
        TamaSceneController.RewardCup(0.8f);
        RoomMoveController.MoveToItem(ItemToRepair);
        // Cleared after the move, so the next load goes through the breakage check again instead
        // of repeating the jump.
        ItemToRepair = RoomRepairedDetail.none;
    }

    bool CheckCup()
    {
        // The value for the current scene is copied, and then all three global counters are
        // zeroed. A pending cup is therefore rewarded on one load only, and pending values for the
        // other scenes are cleared too.
        _cupToReward = 0;
        switch (LevelDictionary.GetIDByName(Application.loadedLevelName))
        {
            case (LevelID.MainScene):
                _cupToReward = GlobalValues.CupToReward_MainScreen;
                break;
            case (LevelID.ShipScene):
                _cupToReward = GlobalValues.CupToReward_Ship;
                break;
            case (LevelID.DeviceScene):
                _cupToReward = GlobalValues.CupToReward_Devices;
                break;

        }

        GlobalValues.CupToReward_MainScreen = 0;
        GlobalValues.CupToReward_Ship = 0;
        GlobalValues.CupToReward_Devices = 0;

        if (_cupToReward != 0)
        {
            return true;
        }
        return false;
    }

    void RewardCup()
    {
        TamaSceneController.RewardCup(4f);
        // The cup value doubles as the index into _roomsWp, so the list must have more entries
        // than the largest cup value.
        _world.position = _roomsWp[_cupToReward].position;
        if (OnRewardCup != null) OnRewardCup(_cupToReward);
    }

    private void BrokeItems()
    {
        // Brings the broken count up to half of the unlocked items (integer division), with at
        // most 15 new breaks. For example, 10 unlocked with 2 broken gives 10 / 2 - 2 = 3 new
        // breaks. 7 unlocked with 5 broken gives 3 - 5 = -2, which is clamped to 0.
        int brokeCount = Mathf.Clamp(RoomRepairedDetailDictionary.Items.Count(a => a.Unlocked) / 2 - RoomRepairedDetailDictionary.Items.Count(a => a.Unlocked && a.Broken), 0, 15);

        var items = RoomRepairedDetailDictionary.Items.Where(a => a.Unlocked && !a.Broken).ToList();

        for (var i = 0; i < brokeCount; i++)
        {
            // Removing each picked entry keeps the picks distinct. The pool holds unlocked minus
            // broken entries, which is never fewer than brokeCount, so Random.Range always has an
            // entry to choose.
            var randElem = UnityEngine.Random.Range(0, items.Count);
            items[randElem].Broken = true;
            items.RemoveAt(randElem);
        }
    }
}
