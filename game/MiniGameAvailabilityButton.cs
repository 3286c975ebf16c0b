/*
 * Scroll-area button that loads a mini-game level, optionally behind a one-time energy price. A
 * locked game costs _priceToUnlock energy after a confirmation dialog. With too little energy, the
 * button checks the connection and offers an in-app energy purchase. The unlock state is stored in
 * PlayerPrefs under the inspector-set _prefsName.
 */
using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using UnityEngine;

public class MiniGameAvailabilityButton : ScrollableAreaButton
{
    [SerializeField] protected LevelID _levelToLoad;
    [SerializeField] private int _priceToUnlock = 1000;
    [SerializeField] private bool _needToUnlock;
    [SerializeField] private string _prefsName;
    [SerializeField] private GameObject _lock;

    public static LevelID LevelToBack;

    public static MobileSystemDialog WantToUnlockGame = new MobileSystemDialog("Внимание!",
        "Вы действительно хотите открыть новую миниигру за {0} энергии?", "Да", "Нет");

    public bool IsLocked
    {
        // Storage is inverted: 0, or no stored value, means locked and 1 means unlocked, so
        // assigning false writes 1.
        get { return PlayerPrefs.GetInt(_prefsName, 0) == 0 ? true : false; }
        set { PlayerPrefs.SetInt(_prefsName, value ? 0 : 1); }
    }

    private void Start()
    {
        if (_needToUnlock && IsLocked)
            _lock.SetActive(true);
    }

    protected override void ButtonAction()
    {
        if (!_needToUnlock)
        {
            LoadMiniGame();
        }
        else if (IsLocked)
        {
            if (GlobalValues.Energy >= _priceToUnlock)
            {
                WantToUnlockGame.Show(UnlockGame, null, _priceToUnlock.ToString());
                return;
            }
            // No failure callback is passed, so nothing happens when the connection check fails.
            InternetConnection.CheckConnection(OnEnternetSuccesses, null);
        }
        else
        {
            LoadMiniGame();
        }
    }

    private void OnEnternetSuccesses()
    {
        InAppController.TryToBuyEnergy(_priceToUnlock, NotBought);
    }

    private void NotBought()
    {
        SceneSoundManager.SoundPlayRandom("Нехватает энергии");
    }


    private void UnlockGame()
    {
        IsLocked = false;
        _lock.SetActive(false);
        // The Energy setter clamps the result at 0 and broadcasts the change.
        GlobalValues.Energy -= _priceToUnlock;
    }

    private void LoadMiniGame()
    {
        // The current scene's ID is stored in the static LevelToBack before the mini-game loads.
        LevelToBack = LevelDictionary.GetIDByName(Application.loadedLevelName);
        LevelManager.LoadLevel(_levelToLoad);
    }
}
