/*
 * Level identifiers with explicit numbers from 0 to 10, declared out of numeric order, so
 * MainScene is 0 and Logo is 4.
 */
using UnityEngine;

namespace LevelChangerFramework
{
	public enum LevelID
	{
		Logo = 4,
		MainScene = 0,
		ShipScene,
		DeviceScene = 3,
		FlyMiniGame = 2,
		RopeMiniGame = 5,
		LampsMiniGame,
		RepairMiniGame,
		CatchTheObjectsMiniGame = 10,
		VoicePlayback = 9,
		MainSceneTutor = 8
	}
}
