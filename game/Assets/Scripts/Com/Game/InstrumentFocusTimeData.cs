/*
 * Tracks how long, in seconds, a dragged instrument has stayed over one broken part; a new record
 * starts at zero.
 */
namespace Assets.Scripts.Com.Game {
	public class InstrumentFocusTimeData {
		public BaseBrokenPart BrokenPart;
		public float FocusTime;
		public InstrumentFocusTimeData (BaseBrokenPart brokenPart) {
			BrokenPart = brokenPart;
			FocusTime = 0f;
		}

	}

}
