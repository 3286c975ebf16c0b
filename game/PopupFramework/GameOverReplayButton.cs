/*
 * Restarts the current mini game by reloading the loaded scene through its level ID, after calling
 * TimeService.DefaultTime.
 */
using UnityEngine;

namespace PopupFramework {
	public class GameOverReplayButton : AbstractGUIButton {

		protected override void OnClickHandler () {
			TimeService.DefaultTime();
            LevelManager.LoadLevel(LevelChangerFramework.LevelDictionary.GetIDByName(Application.loadedLevelName), true);
		}

	}

}
