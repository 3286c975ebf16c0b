/*
 * A back button in the repair mini game that loads the level stored in
 * RepairMiniGameController.LevelToBack.
 */
using UnityEngine;
using Assets.Scripts.Com.Game;

namespace Assets.Scripts.Com.Game 
{	
	public class RepairMiniGameBackButton : AbstractGUIButton
	{
		
		protected override void OnClickHandler ()
		{
			LevelManager.LoadLevel(RepairMiniGameController.LevelToBack, true);
		}
	}
}
