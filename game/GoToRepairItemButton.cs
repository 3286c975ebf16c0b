using System.Linq;
using Rooms;
using UnityEngine;

/// <summary>
/// Room button that is shown while the room has an unlocked broken item; a click moves the room to
/// that item.
/// </summary>
public class GoToRepairItemButton : AbstractGUIButton
{
    private const float MoveTime = 1f;

    private static GoToRepairItemButton _instance;

    private RoomRepairedDetailData _item;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Uses the last instance to run Awake and throws if none exists.
    /// </summary>
    public static void Refresh()
    {
        _instance._item = RoomRepairedDetailDictionary.Items.FirstOrDefault(a => a.Level == LevelManager.CurrentLevel && a.Unlocked && a.Broken);
        _instance.gameObject.SetActive(_instance._item != null);
    }

    protected override void OnClickHandler()
    {
        RoomMoveController.MoveToItem(_item.Detail, MoveTime);
    }
}
