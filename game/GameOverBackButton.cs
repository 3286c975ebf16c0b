/*
 * A game over button that calls TimeService.DefaultTime and then returns to
 * MiniGameAvailabilityButton.LevelToBack.
 */
using UnityEngine;
using LevelChangerFramework;

public class GameOverBackButton : AbstractGUIButton {
	
	[SerializeField]
	protected LevelID _levelToLoad;
	
	protected override void OnClickHandler()
	{
		TimeService.DefaultTime();
        LevelManager.LoadLevel(MiniGameAvailabilityButton.LevelToBack, true);
	}

}
