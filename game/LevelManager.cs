/*
 * Loads scenes behind a door-closing transition, with an optional full-screen ad in between.
 * LoadLevel caches the target, subscribes a one-shot handler to the doors' close event and closes
 * the gate. When the doors finish, the handler either waits for the ad to close or goes straight
 * to CompleteLoading, which starts the asynchronous scene load. IsLoading blocks further LoadLevel
 * calls until OnLevelWasLoaded clears it.
 */
using UnityEngine;
using LevelChangerFramework;

public class LevelManager : AbstractGameController
{
  private static LevelID _cachedLevelID;
  private static AsyncOperation asyncLevelLoad;

  public static bool IsAdShowedOnLastLoad;

  #region Properties

  private static LevelManager instance = null;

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

  public static bool IsLoading { get; private set; }

  public static LevelID CurrentLevel
  {
    get
    {
      return LevelDictionary.GetIDByName(Application.loadedLevelName);
    }
  }

  #endregion

  #region Regular functions

  protected override void Init()
  {
    if (instance != null) { Destroy(gameObject); return; }

    instance = this;

    DontDestroyOnLoad(gameObject);
  }

  private static bool _isShowAd = false;

  /// <summary>
  /// The outer else pairs with if (_isShowAd) and the inner else with the ad call, so
  /// CompleteLoading runs at once unless an ad was requested and actually shown.
  /// </summary>
  private static void DoorCloseHandler()
  {
    DoorsController.OnDoorsCompleteClose -= DoorCloseHandler;

    if (_isShowAd)
      if (AdvertismentController.ShowFullScreenAd())
      {
        IsAdShowedOnLastLoad = true;
        AdvertismentController.onFullScreenAdClosed += CompleteLoading;
      }
      else
      {
        IsAdShowedOnLastLoad = false;
        CompleteLoading();
      }
    else
    {
      IsAdShowedOnLastLoad = false;
      CompleteLoading();
    }
  }

  private static void CreateManagerObject()
  {
    GameObject t_obj = new GameObject("~LevelManager", typeof(LevelManager));
  }

  /// <summary>
  /// Skips the doors, the ad and the IsLoading guard, loading the scene synchronously.
  /// </summary>
  public static void LoadLevelImmidiate(LevelID id)
  {
    if (instance == null) CreateManagerObject();

    string lvlName = LevelDictionary.GetLevelNameByID(id);
      
    Application.LoadLevel(lvlName);
  }

  public static void LoadLevel(LevelID id, bool isShowAd = false)
  {
    if (instance == null) CreateManagerObject();

    if (!IsLoading)
    {
      _cachedLevelID = id;
      _isShowAd = isShowAd;

      DoorsController.OnDoorsCompleteClose += DoorCloseHandler;
      DoorsController.CloseGate();

      ChangeLoadState(true);
    }
  }

  private static void ChangeLoadState(bool newState)
  {
    IsLoading = newState;
  }

  private static void CompleteLoading()
  {
    AdvertismentController.onFullScreenAdClosed -= CompleteLoading;

    TimeService.DefaultTime();
    // Runs before the new scene loads, so CurrentLevel still names the level being left.
    SpecialMovesService.ChangeParams(CurrentLevel);

    string lvlName = LevelDictionary.GetLevelNameByID(_cachedLevelID);
    
    asyncLevelLoad = Application.LoadLevelAsync(lvlName);
  }

  private void OnLevelWasLoaded(int lvl)
  {
    ChangeLoadState(false);
    TimeService.DefaultTime();
  }

  #endregion

}
