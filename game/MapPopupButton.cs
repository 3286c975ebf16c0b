/*
 * Represents one repairable item on the map. At start it looks up the item's data by ItemType and
 * its room's availability, then shows the energy price. Refresh sets clickability, price, gift
 * box, item and repair icon to match. A click counts only after the tutorial or for the baby
 * monitor. It unlocks a locked item with energy, or goes to an in-app energy purchase when energy
 * is short and the device is online. For a broken item it loads the repair mini game. Room-unlock
 * events call Refresh while the button is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Com.Game;
using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using Rooms;
using UnityEngine;
using Random = UnityEngine.Random;

public class MapPopupButton : ScrollableAreaButton {

    [SerializeField]
    public RoomRepairedDetail ItemType;
    [SerializeField]
    private tk2dTextMesh _energyPrice;

    [SerializeField]
    private GameObject _giftGO;
    [SerializeField]
    private GameObject _itemGO;
    [SerializeField]
    private GameObject _repairIconGO;
    [SerializeField]
    private GameObject _priceGO;

    private RoomRepairedDetailData _itemData;
    private RoomsAvailabilityData _availabilityData;

    protected override void OnEnable() {
        base.OnEnable();
        RoomsAvailabilityButton.OnUnlockRoom += Refresh;
    }

    protected override void OnDisable() {
        base.OnDisable();
        RoomsAvailabilityButton.OnUnlockRoom -= Refresh;
    }

    private void Start() {
        // Start relies on an entry for ItemType in the dictionary, since the next line reads its
        // Level.
        _itemData = RoomRepairedDetailDictionary.Items.Find(a => a.Detail == ItemType);
        _availabilityData = RoomsAvailabilityDictionary.GetAvailabilityData(_itemData.Level);

        _energyPrice.text = _itemData.Price.Energy.ToString();

        Refresh();
    }

    private void Refresh() {
        // The collider and price are shown only while the item's room is available.
        if(_availabilityData.IsAvailability)
        {
            GetComponent<Collider>().enabled = true;
            _priceGO.SetActive(true);
        }
        else
        {
            GetComponent<Collider>().enabled = false;
            _priceGO.SetActive(false);
        }

        // A locked item shows the gift box; an unlocked one shows the item, plus the repair icon
        // when it is broken.
        if(_itemData.Unlocked) {
            _giftGO.SetActive(false);
            _itemGO.SetActive(true);
            if(_itemData.Broken) {
                _repairIconGO.SetActive(true);
            } else {
                _repairIconGO.SetActive(false);
            }
        } else {
            _giftGO.SetActive(true);
            _itemGO.SetActive(false);
        }
    }

    protected override void ButtonAction() {
        // Before the tutorial is complete only the baby monitor responds, and an unlocked working
        // item does nothing.
        if(TamaTutorialManager.IsTutorialComplete || ItemType == RoomRepairedDetail.TableBabyMonitor) {
            if(!_itemData.Unlocked) {
                TryToUnlock();
            } else if(_itemData.Broken) {
                GoToRepair();
            }
        }
    }

    private void TryToUnlock() {
        // When energy is short the result depends on connectivity: online offers an energy
        // purchase, offline only plays the low-energy sound.
        if(_itemData.Price.Energy > GlobalValues.Energy) {
            InternetConnection.CheckConnection(OnEnternetSuccesses, OnEnternetFailed);
            return;
        }
        GlobalValues.Energy -= _itemData.Price.Energy;
        BuyComplite();
    }

    private void OnEnternetFailed() {
        SceneSoundManager.SoundPlayRandom("Нехватает энергии");
    }

    private void OnEnternetSuccesses() {
        InAppController.TryToBuyEnergy(_itemData.Price.Energy, () => { SceneSoundManager.SoundPlayRandom("Нехватает энергии"); });
    }

    private void BuyComplite() {
        if(TamaTutorialManager.CurrentPhase == TamaTutorialPhase.phaseUnlockGift) {
            TamaTutorialManager.TutorialPhaseComplete();
        }

        // For the current level the popup is also closed and GiftController.IsBought set; for
        // other levels the map stays open and only refreshes.
        GiftController.UnlockGift(_itemData, _itemData.Level == LevelManager.CurrentLevel);

        if(_itemData.Level == LevelManager.CurrentLevel) {
            GiftController.IsBought = true;
            PopupManager.HidePopup();
        }

        Refresh();
        SceneSoundManager.SoundPlayRandom("Тыдыщь", 0f);
    }

    private void GoToRepair() {
        // These statics tell the mini game which item to repair and which level to return to
        // afterwards.
        RepairMiniGameController.LevelToBack = _itemData.Level;
        RepairMiniGameController.Item = ItemType;
        TamaGameManager.ItemToRepair = ItemType;

        LevelManager.LoadLevel(LevelID.RepairMiniGame);
    }

    public void StarsAnim() {
        StartCoroutine(FireworkAnim());
    }

    /// <summary>
    /// Spawns a small firework on the gift box every second by restarting itself, so it runs while
    /// this object stays active.
    /// </summary>
    private IEnumerator FireworkAnim() {
        var firework = Instantiate(TamaSceneController.Instance.FireworkSmallPrefab);
        firework.transform.parent = _giftGO.transform;
        firework.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(1);
        StartCoroutine(FireworkAnim());
    }
}
