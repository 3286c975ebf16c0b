/*
 * Fades a full-screen overlay sprite in and out by tweening its colour between a transparent value
 * and a visible one. The public Show picks the colour pair: black at 70% alpha or opaque white. It
 * also caches the duration, which a later parameterless Hide reuses. Show and Hide both create the
 * host object and the overlay from the "BlackScreen" resource when no instance is registered. All
 * state is static, so every caller shares one overlay.
 */
using UnityEngine;

public class BlackScreenManager : AbstractGameController
{
  public enum BlackScreenMode 
  { black, white };

  private const float _defaultTime = 0.2F;

  private static Color _showBlackColor = new Color(0f, 0f, 0f, 0.7f);
  private static Color _hideBlackColor = new Color(0f, 0f, 0f, 0f);

  private static Color _showWhiteColor = new Color(1f, 1f, 1f, 1f);
  private static Color _hideWhiteColor = new Color(1f, 1f, 1f, 0f);

  /// <summary>
  /// Set only by the public Show; Hide fades from _showColor to _hideColor, so it uses whatever
  /// pair the last Show chose.
  /// </summary>
  private static Color _showColor;
  private static Color _hideColor;

  private static BlackScreenManager instance = null;

  private static SpriteRenderer _screenFiller;

  /// <summary>
  /// Duration of the last public Show, reused by Hide(); for example PopupManager shows with 0.2,
  /// so its later Hide() also takes 0.2 seconds.
  /// </summary>
  private static float _cachedTime = 0.5F;

  private static bool _isShowed = false;

  #region Regular functions

  protected override void Init()
  {
    if (instance != null) Destroy(gameObject);

    instance = this;

    DontDestroyOnLoad(gameObject);
  }

  private static void InitGameObject()
  {
    GameObject t_obj = new GameObject("~BlackScreenManager", typeof(BlackScreenManager));
    
    GameObject t_objScreenFiller = (GameObject)Resources.Load("BlackScreen");
    t_objScreenFiller = Instantiate(t_objScreenFiller);
    t_objScreenFiller.transform.SetParent(t_obj.transform);

    _screenFiller = t_objScreenFiller.GetComponent<SpriteRenderer>();
  }

  public static void Show(float time, BlackScreenMode mode)
  {
    switch (mode)
    {
      case BlackScreenMode.black:
        _showColor = _showBlackColor;
        _hideColor = _hideBlackColor;
        break;
      case BlackScreenMode.white:
        _showColor = _showWhiteColor;
        _hideColor = _hideWhiteColor;
        break;
    }

    _cachedTime = time;
    Show(_cachedTime);
  }

  private static void Show(float newTime)
  {
    if (instance == null) InitGameObject();

    _isShowed = true;

    // Estimated time keeps the fade running in real time, so it still plays while the game is
    // paused.
    LeanTween.value(_screenFiller.gameObject, _hideColor, _showColor, newTime)
      .setUseEstimatedTime(true)
    .setOnUpdate(color => { _screenFiller.color = color; });
  }

  public static void Hide()
  {
    Hide(_cachedTime);
  }

  public static void Hide(float newTime)
  {
    if (instance == null) InitGameObject();

    _isShowed = false;

    // A Show fade still running would otherwise finish after this one and leave the screen dimmed.
    LeanTween.cancel(_screenFiller.gameObject);
    LeanTween.value(_screenFiller.gameObject, _showColor, _hideColor, newTime)
      .setUseEstimatedTime(true)
    .setOnUpdate(color => { _screenFiller.color = color; });
  }

  private void OnLevelWasLoaded(int lvl)
  {
    if (_isShowed)
      Hide(0.05f);

    if (TimeService.IsPaused)
      TimeService.DefaultTime();
  }

  #endregion

}
