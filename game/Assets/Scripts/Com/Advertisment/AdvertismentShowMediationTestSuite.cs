/*
 * A hidden gesture for the ad SDK's mediation test suite. Holding a press longer than 10 seconds
 * arms it; the next press shows the suite and disarms it. Each new press restarts the timer from
 * zero.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Advertisment
{
	public class AdvertismentShowMediationTestSuite : AbstractToucheObject 
	{
		private bool _isPressed;
		private bool _isReadyToShow;
		private float _pressedTimer;
		
		protected override void  StartDragEvent()
		{
			if(_isReadyToShow)
			{
				AdvertismentController.DebugMessage("Show Mediation Test Suite");
				Heyzap.HeyzapAds.ShowMediationTestSuite();
				_isReadyToShow = false;
			}else
			{
				_isPressed = true;
				_pressedTimer = 0f;
			}
		}

		protected override void  EndDragEvent()
		{
			_isPressed = false;
		}

		private void Update()
		{
			if(_isPressed)
			{
				_pressedTimer += Time.deltaTime;

				if(_pressedTimer > 10f)
				{
					_isReadyToShow = true;
				}
			}
		}
	}
}
