/*
 * Shrinks the room GUI and blocks its colliders while a popup shows, then restores both when the
 * popup starts hiding. It also offers a static switch that shows or hides a separate GUIElement
 * list.
 */
using System.Linq;
using UnityEngine;

public class RoomGUIController : MonoBehaviour {
    /// <summary>
    /// Set in Awake; SetGUIState goes through it, so it only works after an instance has woken.
    /// </summary>
    private static RoomGUIController _instance;
    [SerializeField]
    private System.Collections.Generic.List<Transform> _GUIElements;
    [SerializeField]
    private System.Collections.Generic.List<GUIElement> _GUI;

    private void OnEnable() {
        PopupManager.OnStartShowAnimation += OnPopupShowHandler;
        PopupManager.OnPopupStartHide += OnPopupHideHandler;
    }

    private void OnDisable() {
        PopupManager.OnStartShowAnimation -= OnPopupShowHandler;
        PopupManager.OnPopupStartHide -= OnPopupHideHandler;
    }

    private void Awake() {
        _instance = this;
    }

    private void OnPopupShowHandler() {
        // Until the tutorial is complete, popups leave the GUI at full size and clickable. The
        // hide handler scales back up and re-enables colliders in every case.
        if (TamaTutorialManager.IsTutorialComplete) {
            SetScaleTo(1, 0);
            foreach (var a in _GUIElements) {
                // Elements without a Collider are only scaled.
                if (a.GetComponent<Collider>() != null) { a.GetComponent<Collider>().enabled = false; }
            }
        }
    }

    private void OnPopupHideHandler() {
        SetScaleTo(0, 1);
        foreach (var a in _GUIElements) {
            if (a.GetComponent<Collider>() != null) { a.GetComponent<Collider>().enabled = true; }
        }
    }

    /// <summary>
    /// Scales x and y of every element together over 0.2 seconds and keeps each element's own z.
    /// For example, from 1 to 0 a half-way update gives (0.5, 0.5, z).
    /// </summary>
    private void SetScaleTo(float from, float to) {
        LeanTween.value(gameObject, from, to, 0.2f).setEase(LeanTweenType.linear).setOnUpdate(scale => {
            _GUIElements.ForEach(a => {
                a.localScale = new Vector3(scale, scale, a.localScale.z);
            });
        });
    }

    #region Public Methods

    /// <summary>
    /// isTimed is passed unchanged to each element's show or hide call.
    /// </summary>
    public static void SetGUIState(bool state, bool isTimed) {
        if (state) {
            _instance._GUI.ForEach(a => { a.ShowGUIElement(isTimed); });
        }
        else {
            _instance._GUI.ForEach(a => { a.HideGUIElement(isTimed); });
        }
    }

    #endregion Public Methods
}
