/*
 * Button that, when clicked, asks LevelManager to load its configured level, optionally showing a
 * full-screen ad first; LevelManager ignores clicks made during another load.
 */
using UnityEngine;
using LevelChangerFramework;

public class LevelChangerButton : AbstractGUIButton
{
  [SerializeField]
  protected LevelID _levelToLoad;

  [SerializeField]
  protected bool _isShowAdOnLoad;

  protected override void OnClickHandler()
  {
    LoadLevel();
  }

  protected void LoadLevel()
  {
    LevelManager.LoadLevel(_levelToLoad, _isShowAdOnLoad);
  }
}
