/*
 * Label that shows the controller's energy multiplier as "x" plus the number, for example x3,
 * rewritten each time OnEnergyMultiplierUpdated fires. Until the first rise the mesh keeps its
 * scene text.
 */
namespace FlyMiniGame.GUI
{
    public class FlyEnergyMultiplierLabel : FlyLabel
    {
        private string _multiplier = "x";

        protected override void Start()
        {
            base.Start();
            _gameController.OnEnergyMultiplierUpdated += Handler;
        }

        private void OnDestroy()
        {
            // The null check covers a Start that never ran or found no controller.
            if (_gameController != null) _gameController.OnEnergyMultiplierUpdated -= Handler;
        }

        protected override void Handler ()
        {
            _formattedText = $"{_multiplier}{_gameController.EnergyMultiplier}";
            UpdateView();
        }
    }
}
