/*
 * Positions the map scroll when the map opens. During the tutorial it jumps to the end, scrolls
 * back to the top and starts stars on the baby-monitor gift. After the tutorial it scrolls to the
 * device or ship room if LevelToScroll names one. Otherwise it jumps to a chosen item and starts
 * its stars, then shows a rich media ad. LevelToScroll is reset to Logo after use, so the next
 * opening takes the default case.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com;
using LevelChangerFramework;
using Rooms;
using UnityEngine;

public class MapScrollStartManager : MonoBehaviour {
    public static LevelID LevelToScroll;

    [SerializeField]
    private List<MapPopupButton> _gifts = new List<MapPopupButton>();

    [SerializeField]
    private ScrollableArea _scrollableArea;

    [SerializeField]
    private GameObject _blackLine;

    [SerializeField]
    private GameObject _roomStarAnim;
    
    [SerializeField]
    private Transform _ship;
    [SerializeField]
    private Transform _device;
	
	System.Collections.IEnumerator Start () {
        if(!TamaTutorialManager.IsTutorialComplete)
        {
            _blackLine.SetActive(false);
            _scrollableArea.RoomGoToEndPos();
            yield return new WaitForSeconds(1);
            _scrollableArea.AutomaticScrollToPos(0f, 9f);
            yield return new WaitForSeconds(3.3f);

            _gifts.FirstOrDefault(a => a.ItemType == RoomRepairedDetail.TableBabyMonitor).StarsAnim();

            LevelToScroll = LevelID.Logo;
        }
        else
        {
            switch(LevelToScroll) {
                case LevelID.DeviceScene:
                    StartCoroutine(ScrollToRoom(10.8f, _device));
                    break;
                case LevelID.ShipScene:
                    StartCoroutine(ScrollToRoom(27f, _ship));
                    break;
                default:

                    var data = GetDetailData();

                    if(data != null) {
                        var wp = _gifts.FirstOrDefault(a => a.ItemType == data.Detail);
                        if(wp != null) {
                            // The button's local y is negated and offset by 3 to get the scroll
                            // position: a button at y = 12 gives -15.
                            _scrollableArea.RoomSetNewPos(-wp.transform.localPosition.y - 3f);
                            yield return new WaitForSeconds(1f);
                            wp.StarsAnim();
                        }
                    }
                
                break;
            }
            LevelToScroll = LevelID.Logo;
            CytaVanSdkBinding.Instance.AMRichMediaShow(string.Empty);
        }
	}

    /// <summary>
    /// Picks the item to focus, falling back in order: the locked item named by
    /// CurrentRepairDetail, a locked item of the current level, any locked item, then the
    /// dictionary's first item.
    /// </summary>
    private RoomRepairedDetailData GetDetailData() {
        var data = RoomRepairedDetailDictionary.Items.FirstOrDefault(a => (a.Detail == CurrentRepairDetail) && !a.Unlocked);

        if(data == null) {
            data = RoomRepairedDetailDictionary.Items.FirstOrDefault(a => a.Level == LevelManager.CurrentLevel && !a.Unlocked);

            if(data == null) {
                data = RoomRepairedDetailDictionary.Items.FirstOrDefault(a => !a.Unlocked);

                if(data == null) {
                    data = RoomRepairedDetailDictionary.Items[0];
                }
            }
        }
        return data;
    }

    /// <summary>
    /// GiftButton sets this to none before opening the map.
    /// </summary>
    public static RoomRepairedDetail CurrentRepairDetail;

    /// <summary>
    /// Waits 1.8 s after starting the scroll, then shows the room star effect at the given room
    /// marker.
    /// </summary>
    private System.Collections.IEnumerator ScrollToRoom(float posY, Transform pos) {
        _scrollableArea.AutomaticScrollToPos(posY, 1.5f);
        yield return new WaitForSeconds(1.8f);
        _roomStarAnim.SetActive(true);
        _roomStarAnim.transform.position = pos.position;
    }
}
