/*
 * Logo-scene startup: keeps the screen awake, runs the first-start check, calls HideToAlpha on
 * each logo sprite after one second, then loads MainScene without an ad 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LevelChangerFramework;

public class LogoController : MonoBehaviour
{
  [SerializeField]
  private List<tk2dSprite> _ralvomexLogo;

  #region Regular functions

  private IEnumerator Start()
  {
    Screen.sleepTimeout = SleepTimeout.NeverSleep;
    StatisticController.CheckFirstStart();

    yield return new WaitForSeconds(1F);

    _ralvomexLogo.ForEach(a => a.HideToAlpha(0.5F, null));

    yield return new WaitForSeconds(1.5F);

    LevelManager.LoadLevel(LevelID.MainScene, false);
  }

  #endregion
}
