/*
 * Lets the player continue a lost game by watching a reward ad, shown in place of the replay
 * button when an ad can be played.
 */
using UnityEngine;
using PopupFramework;

public class MiniGameContinueByAdButton : AbstractGUIButton {

	[SerializeField] GameObject _replayButton;

	protected override void OnEnable ()
	{
		base.OnEnable ();
		AdvertismentController.onRewardAdContinueGame += OnCompliteAdForContinue;
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		AdvertismentController.onRewardAdContinueGame -= OnCompliteAdForContinue;
	}


	void Awake () {
		// Exactly one of this button and the replay button stays active.
		if (AdvertismentController.RewardAdIsAvailable() && InternetConnection.IsInternetExists) {
			_replayButton.SetActive(false);
			this.gameObject.SetActive(true);
		}
		else {
			_replayButton.SetActive(true);
			this.gameObject.SetActive(false);
		}

	}

	protected override void OnClickHandler ()
	{
		InternetConnection.CheckConnection(WatchAdsAction);
	}

	void WatchAdsAction () {
		if (AdvertismentController.RewardAdIsAvailable())
			AdvertismentController.ShowRewardAd("continue_game");
	}

	void OnCompliteAdForContinue () {
		// The collider is disabled to stop repeat clicks. The flag is set after HidePopup because
		// the hide state clears it on Enter; set after that, it keeps the back level from loading.
		GetComponent<Collider>().enabled = false;
		PopupManager.HidePopup();
        PopupGameOverHideState.IsRewardAdOnEnd = true;
	}

}
