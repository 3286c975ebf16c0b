/*
 * Returns to the stored level, or uses the base level changer behaviour when the stored level is
 * Logo.
 */
using UnityEngine;
using LevelChangerFramework;

public class MiniGameBackButton : LevelChangerButton {

	protected override void OnClickHandler () {
		if (MiniGameAvailabilityButton.LevelToBack==LevelID.Logo)
			base.OnClickHandler();
		else LevelManager.LoadLevel(MiniGameAvailabilityButton.LevelToBack, _isShowAdOnLoad);
	}

}
