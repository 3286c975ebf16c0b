/*
 * On start, hides the mini-game GUI and shows a cup popup matching the current mini-game. The cup
 * count for that game's area picks the sprite. The popup prefab is loaded from Resources and
 * placed under _cupParent at zero local offset and unit scale.
 */
using UnityEngine;
using Rooms;

public class MiniGameCupPopup : MonoBehaviour {
    [SerializeField]
    private Transform _cupParent;

    private void Start() {
        FindObjectOfType<MIniGamesGUIController>().HideGUI();
        string cupPath = string.Empty;
        int getCupCount = 0;
        // The level ID is looked up from the loaded scene's name, and each of the three mini-games
        // maps to its own cup prefab and stored cup counter.
        switch (LevelChangerFramework.LevelDictionary.GetIDByName(Application.loadedLevelName)) {
            case LevelChangerFramework.LevelID.FlyMiniGame:
                cupPath = "Popups/Cups/FlyCup";
                getCupCount = GlobalValues.CupCount_MainScreen;
                break;
            case LevelChangerFramework.LevelID.RopeMiniGame:
                cupPath = "Popups/Cups/ShipCup";
                getCupCount = GlobalValues.CupCount_Ship;
                break;
            case LevelChangerFramework.LevelID.LampsMiniGame:
                cupPath = "Popups/Cups/DeviceCup";
                getCupCount = GlobalValues.CupCount_Devices;
                break;
        }
        // Parenting first and then resetting local position and scale makes the popup sit exactly
        // on _cupParent, whatever its world transform.
        var window = Instantiate(Resources.Load(cupPath)) as GameObject;
        window.transform.parent = _cupParent;
        window.transform.localPosition = Vector3.zero;
        window.transform.localScale = Vector3.one;
        // A count of 1, 2 or 3 picks sprite index 0, 1 or 2. For example, two cups on the ship
        // show sprite 1. Any other count keeps the prefab's own sprite.
        switch (getCupCount) {
            case 1:
                window.GetComponent<tk2dSprite>().SetSprite(0);
                break;
            case 2:
                window.GetComponent<tk2dSprite>().SetSprite(1);
                break;
            case 3:
                window.GetComponent<tk2dSprite>().SetSprite(2);
                break;
        }       
    }
}
