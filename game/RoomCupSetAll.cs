using UnityEngine;

/// <summary>
/// Отладочный класс. расставить во всех сценах карточки головоломки
/// </summary>
public class RoomCupSetAll : AbstractGUIButton {

    /// <summary>
    /// Fills every room's cup count to 3, the highest value MiniGameCupPopup handles.
    /// </summary>
    protected override void OnClickHandler() {
        GlobalValues.CupCount_MainScreen = GlobalValues.MaxCups;
        GlobalValues.CupCount_Ship = GlobalValues.MaxCups;
        GlobalValues.CupCount_Devices = GlobalValues.MaxCups;
    }
}
