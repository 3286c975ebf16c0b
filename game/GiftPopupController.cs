/*
 * Drives the purchase step of a gift popup for the item in GiftController.ItemData. On start it
 * shows the key and energy prices and places the item's prefab, loaded from Resources, under the
 * item slot. Each button tries to pay in one currency. A successful payment sets the static
 * IsBought flag, advances the tutorial if it is on the unlock-gift phase and unlocks the gift. It
 * then animates the buttons and gift box out and the item in, and closes the popup three seconds
 * later.
 */
using UnityEngine;

public class GiftPopupController : MonoBehaviour {
    public static bool IsBought = false;

    [SerializeField]
    private tk2dTextMesh _keyPrice;
    [SerializeField]
    private tk2dTextMesh _energyPrice;

    [SerializeField]
    private tk2dUIItem _keyButton;
    [SerializeField]
    private tk2dUIItem _energyButton;

    [SerializeField]
    private GameObject _giftGO;
    [SerializeField]
    private GameObject _itemGO;
    [SerializeField]
    private GameObject _tydyshGO;

    private void OnEnable() {
        // Handlers are attached on enable and removed on disable, so clicks are handled only while
        // the popup is active.
        _keyButton.OnClick += BuyWithKeys;
        _energyButton.OnClick += BuyWithEnergy;        
    }

    private void OnDisable() {
        _keyButton.OnClick -= BuyWithKeys;
        _energyButton.OnClick -= BuyWithEnergy;

    }

    private void Start() {
        // IsBought is static, so it is reset here for each new popup before any purchase.
        IsBought = false;

        _keyPrice.text = GiftController.ItemData.Price.Key.ToString();
        _energyPrice.text = GiftController.ItemData.Price.Energy.ToString();

        var go = Instantiate(Resources.Load(GiftController.ItemData.GiftResourcesPath)) as GameObject;
        go.transform.parent = _itemGO.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        
    }

    private void BuyWithKeys() {
        // The balance only has to equal the price: a price of 3 with 3 keys is accepted and leaves
        // 0.
        if(GiftController.ItemData.Price.Key > GlobalValues.Key) {
            SceneSoundManager.SoundPlayRandom("Мало ключей");
            return;
        }
        GlobalValues.Key -= GiftController.ItemData.Price.Key;
        BuyComplite();
    }
    private void BuyWithEnergy() {
        if(GiftController.ItemData.Price.Energy > GlobalValues.Energy) {
            SceneSoundManager.SoundPlayRandom("Нехватает энергии");
            return;
        }
        GlobalValues.Energy -= GiftController.ItemData.Price.Energy;
        BuyComplite();
    }

    private void BuyComplite() {
        IsBought = true;

        if(TamaTutorialManager.CurrentPhase == TamaTutorialPhase.phaseUnlockGift)
        {
            TamaTutorialManager.TutorialPhaseComplete();
        }

        // The second argument is true only when the gift belongs to the level that is currently
        // loaded.
        GiftController.UnlockGift(GiftController.ItemData, GiftController.ItemData.Level == LevelManager.CurrentLevel);

        // Turning off both colliders prevents a second purchase while the closing animations run.
        _keyButton.GetComponent<Collider>().enabled = false;
        _energyButton.GetComponent<Collider>().enabled = false;

        LeanTween.scale(_keyButton.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack);
        LeanTween.scale(_energyButton.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack);

        LeanTween.scale(_giftGO.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack);
        // The 0.3 s delay starts the reveal once the buttons and gift box have finished shrinking.
        LeanTween.scale(_tydyshGO.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack).setDelay(0.3f);
        LeanTween.scale(_itemGO.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack).setDelay(0.3f);

        
        SceneSoundManager.SoundPlayRandom("Тыдыщь", 0f);
        Invoke("ClosePopup", 3f);
    }

    private Object GetWindowPrefab() {
        return Resources.Load("Popups/RepairItems/_Windows/GiftWindow");
    }

    private void ClosePopup() {
        PopupManager.HidePopup();
    }
}
