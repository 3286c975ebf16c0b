/*
 * Stores the currently loaded level in VoicePlaybackController.LevelToBack before the base handler
 * changes level, so BackToTamaButton can return to it.
 */
using Com;
using UnityEngine;

public class VoicePlaybackSceneLoad : LevelChangerButton
{
    #region Methods

    protected override void OnClickHandler()
    {
        VoicePlaybackController.LevelToBack = LevelChangerFramework.LevelDictionary.GetIDByName(Application.loadedLevelName);
        
        base.OnClickHandler();
    }

    #endregion
}
