/*
 * Shows one tutorial step. After one delay the step's GUI element appears. After a second delay a
 * pointer gesture is placed on a target found by reference or by tag, unless SetComplete has been
 * called by then.
 */
using System.Collections;
using UnityEngine;

public class TamaTutorialPhaseAction : MonoBehaviour
{
    #region fields
    [SerializeField]
    private GUIElement _guiObj;
    [SerializeField]
    private Transform _tutorialGestureWp;
    [SerializeField]
    private string _tutorialGestureTag;

    private bool _isComplete = false;

    [SerializeField]
    private float _showGuiObjDelay = 1.0f;
    [SerializeField]
    private float _showGestureDelay = 1.0f;
    #endregion

    #region Methods

    public void Init()
    {
        StartCoroutine(ShowTutorAction());
    }

    IEnumerator ShowTutorAction()
    {
        yield return new WaitForSeconds(_showGuiObjDelay);
        if (_guiObj != null)
        {
            _guiObj.ShowGUIElement(true);
        }
        
        yield return new WaitForSeconds(_showGestureDelay);
        if (!_isComplete)
        {
            // The tag lookup runs only when no transform was assigned, and its result is kept for
            // later runs.
            if (_tutorialGestureWp == null && !string.IsNullOrEmpty(_tutorialGestureTag))
            {
                _tutorialGestureWp = GameObject.FindGameObjectWithTag(_tutorialGestureTag).transform;
            }

            if (_tutorialGestureWp != null)
            {
                TamaTutorialManager.TutorialGestureShow(_tutorialGestureWp.position);
            }
        }
    }

    public void SetComplete()
    {
        // This is checked only after the gesture delay; by then the GUI element has already been
        // shown.
        _isComplete = true;
    }
    #endregion
}
