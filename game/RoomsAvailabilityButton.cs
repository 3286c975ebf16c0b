/*
 * Scroll-area button for entering a room level that may need unlocking with keys. On Start it
 * fetches the room's availability record and either shows the price and lock or hides them. Clicks
 * count only once the tutorial is complete. A click then loads the room, or hides the popup if the
 * room is already current, or asks to spend keys. With too few keys it checks the connection and
 * offers a key purchase. Unlocking raises OnUnlockRoom, stores availability, deducts the keys and
 * loads the level.
 */
using System;
using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using UnityEngine;

public class RoomsAvailabilityButton : ScrollableAreaButton
{
    [SerializeField] protected LevelID _levelToLoad;
    [SerializeField] private tk2dTextMesh _priceLabel;
    [SerializeField] private tk2dSprite _buttonSprite;
    [SerializeField] private GameObject _lockerState;

    public static MobileSystemDialog WantToUnlockRoom = new MobileSystemDialog("Внимание!",
        "Вы действительно хотите открыть новую локацию за {0} ключей?", "Да", "Нет");

    public static event Action OnUnlockRoom;

    private RoomsAvailabilityData _availabilityData;

    private const int AvailabileButtonSpriteId = 5;
    private const int NotAvailabileButtonSpriteId = 4;

    private void Start()
    {
        _availabilityData = RoomsAvailabilityDictionary.GetAvailabilityData(_levelToLoad);
        RefreshState();
    }

    private void RefreshState()
    {
        if (_availabilityData.IsAvailability)
        {
            _priceLabel.GetComponent<Renderer>().enabled = false;
            _buttonSprite.GetComponent<Renderer>().enabled = false;
            if(_lockerState != null)
                _lockerState.SetActive(false);
        }
        else
        {
            _priceLabel.text = _availabilityData.Price.ToString();
            if (_lockerState != null)
                _lockerState.SetActive(true);
        }
    }

    protected override void ButtonAction()
    {
        if (TamaTutorialManager.IsTutorialComplete)
        {
            if (_levelToLoad != LevelManager.CurrentLevel)
                ButtonClick();
            else
                PopupManager.HidePopup();
        }
    }

    private void ButtonClick()
    {
        // The price test is strictly greater, so holding exactly the price is enough: 50 keys open
        // a 50-key room and leave 0.
        if (_availabilityData.IsAvailability)
            LevelManager.LoadLevel(_levelToLoad);
        else if(_availabilityData.Price > GlobalValues.Key)
            TryToBuyKeys();
        else
            WantToUnlockRoom.Show(UnlockRoom, null, _availabilityData.Price.ToString());
    }

    private void TryToBuyKeys()
    {
        // A failed connection and a declined purchase play the same sound clip.
        InternetConnection.CheckConnection(OnEnternetSuccesses, OnEnternetFailed);
    }

    private void OnEnternetFailed()
    {
        SceneSoundManager.SoundPlayRandom("Мало ключей");
    }

    private void OnEnternetSuccesses()
    {
        InAppController.TryToBuyKeys(_availabilityData.Price, NotBought);
    }

    private void NotBought()
    {
        SceneSoundManager.SoundPlayRandom("Мало ключей");
    }

    private void UnlockRoom()
    {
        // Subscribers are notified before the unlock is saved, so at this point they still read
        // the room as unavailable.
        if(OnUnlockRoom != null)
            OnUnlockRoom();
        _availabilityData.SetRoomAvalibale(true);
        GlobalValues.Key -= _availabilityData.Price;
        RefreshState();
        LevelManager.LoadLevel(_levelToLoad);
    }
}
