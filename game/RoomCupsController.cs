/*
 * Shows as many cups as the saved count for this room's level, both on start and whenever the
 * scene controller raises its cup-refresh event.
 */
using System.Collections.Generic;
using LevelChangerFramework;
using UnityEngine;

public class RoomCupsController : MonoBehaviour {

    [SerializeField]
    private LevelID _level;

    [SerializeField]
    private List<RoomCup> _cups;

    private void OnEnable() {
        TamaSceneController.OnCupRefresh += Refresh;
    }

    private void OnDisable() {
        TamaSceneController.OnCupRefresh -= Refresh;
    }

    private void Start() {
        Refresh();
    }

    private void Refresh() {
        // Levels other than the three listed keep a count of 0, so no cups are shown for them.
        int cupCount = 0;
        switch(_level) {
            case LevelID.MainScene:
                cupCount = GlobalValues.CupCount_MainScreen;
                break;
            case LevelID.ShipScene:
                cupCount = GlobalValues.CupCount_Ship;
                break;
            case LevelID.DeviceScene:
                cupCount = GlobalValues.CupCount_Devices;
                break;
        }
        // Refresh only shows cups, revealing the first cupCount entries in list order.
        for(int i = 0; i < cupCount; i++) {
            _cups[i].ShowCup();
        }
    }
}
