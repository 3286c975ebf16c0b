/*
 * Sends the player back to the level stored before the voice scene was opened.
 */
namespace Com
{
    public class BackToTamaButton : LevelChangerButton
    {
        #region Methods

        protected override void OnClickHandler()
        {
            _levelToLoad = VoicePlaybackController.LevelToBack;
            base.OnClickHandler();
        }

        #endregion
    }
}
