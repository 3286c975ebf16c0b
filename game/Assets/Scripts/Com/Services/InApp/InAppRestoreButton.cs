/*
 * Shows the store-connection indicator, checks the internet, then restores purchases; the button
 * starts hidden.
 */
namespace Assets.Scripts.Com.Services.InApp
{
	public class InAppRestoreButton : ScrollableAreaButton
	{
		private void Awake()
		{
			gameObject.SetActive (false);
		}

		protected override void ButtonAction()
		{
			InAppController.ShowConnectionToStore ();
			// On failure the indicator is hidden again, since no restore will follow.
			InternetConnection.CheckConnection (InternetSucces, InternetFailed, InternetConnection.ConnectionLostMessage.restore);
		}

		private void InternetSucces()
		{
			InAppController.RestorePurchases ();
		}

		protected void InternetFailed()
		{
			InAppController.HideConnectionToStore ();
		}

	}
}
