/*
 * Picks the next locked gift for this scene's level, keeps it in the static ItemData and announces
 * it through OnGiftShow. It also unlocks gifts on request. Awake must run before any NewGift call,
 * because NewGift reaches the scene object only through the static Instance. UnlockGift marks the
 * entry unlocked and raises OnUnlockItem. When the gift belongs to this scene, it also hides the
 * GUI and fixik models, moves to the item and calls NewGift, so the next locked entry takes the
 * unlocked one's place.
 */
using UnityEngine;
using System.Collections.Generic;
using LevelChangerFramework;
using System.Linq;
using Rooms;

public class GiftController : MonoBehaviour
{
    [SerializeField]
    LevelID _level;
    [SerializeField]
    GameObject _giftButton;
    [SerializeField]
    GameObject _mapButton;

    public static RoomRepairedDetailData ItemData;

    public static bool IsBought;

    static public GiftController Instance = null;

    public static event System.Action<RoomRepairedDetail> OnGiftShow;
    public static event System.Action<RoomRepairedDetail> OnUnlockItem;

    List<BrokenDetail> _brokenDetails = new List<BrokenDetail>();

    void Awake()
    {
        Instance = this;

        _brokenDetails = FindObjectsOfType<BrokenDetail>().ToList();
        ItemData = null;
    }

    void ShowGift(bool isAnimated)
    {
        // Takes the first entry for this level whose Unlocked is false, so an entry that was just
        // unlocked is skipped and the following one is chosen. Once every entry for the level is
        // unlocked, ItemData becomes null and no event is raised.
        ItemData = RoomRepairedDetailDictionary.Items.FirstOrDefault(a => a.Level == _level && !a.Unlocked);
        if (ItemData != null)
        {
            if (OnGiftShow != null) OnGiftShow(ItemData.Detail);
        }
        else
        {
        }
    }

    public static void NewGift(bool isAnimated)
    {
        Instance.ShowGift(isAnimated);
    }

    public static void UnlockGift(RoomRepairedDetailData itemData, bool isGiftOnThisScene)
    {
        if (itemData != null)
        {
            itemData.Unlocked = true;
            if (OnUnlockItem != null) OnUnlockItem(itemData.Detail);

            if (isGiftOnThisScene)
            {
                RoomGUIController.SetGUIState(false, true);
                TamaSceneController.HideFixik();
                RoomMoveController.MoveToItem(itemData.Detail, 0.2f);

                NewGift(true);
            }
        }
    }
}
