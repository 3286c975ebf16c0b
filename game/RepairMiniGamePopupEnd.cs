/*
 * When the end popup wakes, writes the energy earned in the repair mini-game into the label. After
 * a one-second delay, it then pops _tydysh up to full size.
 */
using Assets.Scripts.Com.Game;
using Rooms;
using UnityEngine;

public class RepairMiniGamePopupEnd : MonoBehaviour {
    /////////////////////////////////////////////////////////////
    #region Private Serialize Fields

    [SerializeField] private tk2dTextMesh _energyValue;
    [SerializeField] private GameObject _tydysh;

    #endregion

    /////////////////////////////////////////////////////////////

    private void Awake() {
        _energyValue.text = RepairMiniGameController.Instance.GetAddedEnergy().ToString();
        // The easeOutBack ease overshoots slightly before settling at scale one, which gives the
        // pop effect.
        LeanTween.scale(_tydysh, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack).setDelay(1);
    }
}
