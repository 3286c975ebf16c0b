/*
 * Shows at most one popup at a time, loaded by type from Resources. On first use ShowPopup creates
 * the manager and its input-blocking collider. It then calls SetControlState(false) on the
 * Tamagochi input controller if present, raises OnStartShowAnimation, instantiates the prefab and
 * starts its Show with CompleteShow as callback while dimming the screen. HidePopup starts the
 * popup's Hide with CompleteHide, which restores input, destroys the popup and raises OnPopupHide.
 * IsAnimating is true between each start and its completion callback.
 */
using UnityEngine;
using System;

using PopupFramework;

public sealed class PopupManager : AbstractGameController
{
  private static PopupManager instance = null;

  private static BoxCollider BlockCollider;

  public static event Action OnStartShowAnimation;
  public static event Action OnPopupShow;
  public static event Action OnPopupStartHide;
  public static event Action<bool> OnPopupHide;

  public static bool IsInited
  {
    get
    {
      if (instance != null)
      {
        return true;
      }
      else return false;
    }
  }
	
  public static bool IsWindowShowed
  {
    get
    {
      if (_currentPopup != null)
      {
        return true;
      }
      else return false;
    }
  }

  public static bool IsAnimating { get; private set; }

  protected override void Init()
  {
    if (instance != null) Destroy(gameObject);

    instance = this;

    DontDestroyOnLoad(gameObject);
  }

  private void OnEnable()
  {
    AndroidBackButton.OnBackButtonClick += BackButtonClick;
  }

  private void OnDisable()
  {
    AndroidBackButton.OnBackButtonClick -= BackButtonClick;
  }

  /// <summary>
  /// Hides an open popup on the Android back button and marks the press processed; a press already
  /// handled elsewhere, or one made with no popup open, is left alone.
  /// </summary>
  private void BackButtonClick()
  {
    if (AndroidBackButton.IsProcessed)
    {
      AndroidBackButton.DebugMessage("POPUP_MANAGER: return already processed");
      return;
    }
    else if (!IsWindowShowed)
    {
      AndroidBackButton.DebugMessage("POPUP_MANAGER: return doesn't exist opened popup");
      return;
    }
    else
    {
      AndroidBackButton.IsProcessed = true;
      
      HidePopup();

      AndroidBackButton.DebugMessage("POPUP_MANAGER: Hide popup");
    }
  }

  /// <summary>
  /// The blocking collider starts disabled and is switched on only while a popup is shown.
  /// </summary>
  private static void CreateManagerObject()
  {
    GameObject obj = new GameObject("~PopupManager", typeof(PopupManager));
    obj.transform.position = new Vector3(0f, 0f, -80f);
    obj.layer = 8;
    BlockCollider = obj.AddComponent<BoxCollider>();
    BlockCollider.size = new Vector3(15f, 12f, 1f);
    BlockCollider.enabled = false;
  }

  private static PopupType _cachedPopupType;

  public static void ShowPopup(PopupType type)
  {
    if (!IsInited)
      CreateManagerObject();

    // A request made while a popup is open, or still hiding, is dropped, not queued.
    if (_currentPopup == null)
    {
      _cachedPopupType = type;

      if (Tamagochi.TamaInputController.instance != null)
        Tamagochi.TamaInputController.instance.SetControlState(false);

      BlockCollider.enabled = true;
      

      if (OnStartShowAnimation != null)
        OnStartShowAnimation();

      _currentPopup = requestedPopup(type);

      _currentPopup.Show(CompleteShow);
      BlackScreenManager.Show(0.2f, BlackScreenManager.BlackScreenMode.black);

      SetAnimatingState(true);
    }
  }

  private static void SetAnimatingState(bool newState)
  {
    IsAnimating = newState;
  }

  private static void CompleteShow()
  {
    SetAnimatingState(false);

    if (OnPopupShow != null)
      OnPopupShow();
  }

  private static void CompleteHide()
  {
    if (Tamagochi.TamaInputController.instance != null)
      Tamagochi.TamaInputController.instance.SetControlState(true);

    Destroy(_currentPopup.gameObject);
    _currentPopup = null;

    SetAnimatingState(false);

    // OnPopupHide gets false only when the closed popup was Map and GiftController.IsBought is
    // set; otherwise it gets true.
    if (_cachedPopupType == PopupType.Map && GiftController.IsBought)
    { if (OnPopupHide != null) OnPopupHide(false); }
    else { if (OnPopupHide != null) OnPopupHide(true); }
  }

  private static PopupWindow _currentPopup = null;

   /// <summary>
   /// The prefab at the looked-up path must carry a PopupWindow on its root object, since that
   /// component is what Show and Hide are called on.
   /// </summary>
   private static PopupWindow requestedPopup(PopupType type)
  {
    string popupPath = PopupDictionary.GetResourcePath(type);
    GameObject prefab =
      (GameObject)Resources.Load(popupPath);
    GameObject popupObj =
      Instantiate(prefab);
    
    return popupObj.GetComponent<PopupWindow>();
  }

  public static void HidePopup()
  {
    // Raised even when no popup is open.
    if (OnPopupStartHide != null)
      OnPopupStartHide();

    if (_currentPopup != null)
    {
      BlockCollider.enabled = false;

      // Set before Hide, since a hide state may complete at once.
      SetAnimatingState(true);

      _currentPopup.Hide(CompleteHide);
      BlackScreenManager.Hide();
    }
  }

  /// <summary>
  /// The blocker is switched off after every scene load.
  /// </summary>
  private void OnLevelWasLoaded(int level)
  {
    BlockCollider.enabled = false;
  }
}
