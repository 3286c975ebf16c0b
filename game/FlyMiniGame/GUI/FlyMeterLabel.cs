/*
 * Label that rewrites itself as "Meters:" plus the count each time OnMetersIncreased fires, for
 * example Meters:42.
 */
namespace FlyMiniGame.GUI
{
    public class FlyMeterLabel : FlyLabel 
    {
        private const string _metersStr = "Meters";

        protected override void Start()
        {
            base.Start();
            _gameController.OnMetersIncreased += Handler;
        }

        private void OnDestroy()
        {
            if (_gameController != null) _gameController.OnMetersIncreased -= Handler;
        }


        protected override void Handler ()
        {
            _formattedText = $"{_metersStr}:{_gameController.Meters.ToString()}";
            UpdateView();
        }
    }
}
