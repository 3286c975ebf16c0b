/*
 * Close button that ignores clicks until two real-time seconds after Start; the 0-to-1 tween only
 * serves as a timer that unlocks the base click handling.
 */
using UnityEngine;

public class CupPopupCloseButton : PopupCloseButton
{
  private bool _isActive = false;
  private float _closeDelayTime = 2.0f;

  #region Regular functions
  
  private void Start()
  { 
    LeanTween.value(gameObject, 0f, 1f, _closeDelayTime)
      .setOnComplete(() => _isActive = true)
      .setUseEstimatedTime(true);
  }

  protected override void OnClickHandler()
  {
    if (_isActive)
    {
      base.OnClickHandler();
    }
  }
  #endregion
}
