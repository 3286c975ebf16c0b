/*
 * Keeps the fly mini-game HUD in step with game state. The progress bar shows current health over
 * max health; it is refreshed on init and on every GlobalValues change. The dead screen appears
 * when the game controller reports a false state, and both subscriptions exist only while the
 * component is enabled.
 */
using UnityEngine;

namespace FlyMiniGame
{
    public class FlyGUIController : AbstractGameController
    {
        [SerializeField] private GameObject _deadScreen;
        [SerializeField] private tk2dUIProgressBar _progressBar;

        protected override void Init()
        {
            UpdateProgressBarValue();
        }

        private void OnEnable()
        {
            FlyGameController.instance.OnGameStateChange += ShowDeadWindow;
            GlobalValues.OnValuesChanged += UpdateProgressBarValue;
        }

        private void OnDisable()
        {
            FlyGameController.instance.OnGameStateChange -= ShowDeadWindow;
            GlobalValues.OnValuesChanged -= UpdateProgressBarValue;
        }

        private void ShowDeadWindow(bool state)
        {
            // Only a false state touches the screen, and it always activates it; a true state
            // never hides it again.
            if(!state)
                _deadScreen.SetActive(!state);
        }

        private void UpdateProgressBarValue()
        {
            // The float cast keeps the ratio fractional, so 3 health of 4 gives 0.75.
            _progressBar.Value = (float)GlobalValues.Health / GlobalValues.MaxHealth;
        }
    }
}
