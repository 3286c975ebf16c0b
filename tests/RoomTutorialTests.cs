/*
 * Plays the room tutorial by clicking the object each phase waits for, carrying it from its first
 * phase through to free play. It also checks that a locked item opens the map popup only once the
 * tutorial is over. Phase reads TamaTutorialManager.CurrentPhase, so each assertion sees the phase
 * left by the click just before it.
 */
using Rooms;
using UnityEngine;
using Xunit;

public class RoomTutorialTests : GameTest
{
	private static TamaTutorialPhase Phase { get { return TamaTutorialManager.CurrentPhase; } }

	[Fact]
	public void TutorialWalksItsPhasesByTheirActionsToFreeGame()
	{
		RoomScene.Launch();
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseGift;
		var room = RoomScene.Enter();
		// Entering with phaseGift set still starts the tutorial at phaseNolikBody, with the gift
		// hidden. After 2.1 s the gesture hint sits on the torso and then hides after the torso
		// click.
		Assert.Equal(TamaTutorialPhase.phaseNolikBody, Phase);
		Assert.Equal(Vector3.zero, room.Gift.transform.localScale);
		Host.Run(2.1f);
		Assert.True(room.Gesture.activeSelf);
		Assert.Equal(room.Torso.transform.position, room.Gesture.transform.position);

		Click(room.Torso.transform);
		Assert.Equal(TamaTutorialPhase.phaseNolikHead, Phase);
		Assert.False(room.Gesture.activeSelf);
		Click(room.Head.transform);
		Assert.Equal(TamaTutorialPhase.phaseMoveLeft, Phase);

		// The Left click made before the 2 s wait leaves the phase at phaseMoveLeft; the same
		// click after the wait moves it on.
		Click(room.Left.transform);
		Assert.Equal(TamaTutorialPhase.phaseMoveLeft, Phase);
		Host.Run(2);
		Click(room.Left.transform);
		Assert.Equal(TamaTutorialPhase.phaseMoveRight, Phase);
		Host.Run(2);
		Click(room.Right.transform);
		Assert.Equal(TamaTutorialPhase.phaseGift, Phase);
		Host.Run(2);
		Click(room.Gift.transform);
		Assert.Equal(TamaTutorialPhase.phaseUnlockGift, Phase);

		Host.Run(1);
		// Unlocking TableBabyMonitor in its slot moves the tutorial to phaseGoToItem, leaves
		// energy at 300 and marks the detail unlocked. Clicking the item then loads
		// RepairMiniGame, where the phase is already phaseFreeGame.
		Click(GameObject.Find("TableBabyMonitorSlot").transform);
		Assert.Equal(TamaTutorialPhase.phaseGoToItem, Phase);
		Assert.Equal(300, GlobalValues.Energy);
		Assert.True(RoomRepairedDetailDictionary.FindDetailByEnum(RoomRepairedDetail.TableBabyMonitor).Unlocked);
		Host.Run(1);
		Assert.False(PopupManager.IsWindowShowed);

		Click(room.Details[RoomRepairedDetail.TableBabyMonitor]);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "RepairMiniGame" && !LevelManager.IsLoading, 5));
		Assert.Equal(TamaTutorialPhase.phaseFreeGame, Phase);

		Click(GameObject.Find("Back").transform);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainScene" && !LevelManager.IsLoading, 5));
		// room is reassigned to the room built after returning from the mini-game. 2.5 s later the
		// gift and left button are at full scale and Nolik is shown.
		room = RoomScene.Loaded;
		Assert.True(TamaTutorialManager.IsTutorialComplete);
		Host.Run(2.5f);
		Assert.Equal(1, room.Gift.transform.localScale.x, 3);
		Assert.Equal(1, room.Left.transform.localScale.x, 3);
		Assert.True(room.Nolik.activeSelf);
		AssertNoExceptions();
	}

	[Fact]
	public void ALockedItemOpensTheMapOnlyOnceTheTutorialIsOver()
	{
		RoomScene.Launch();
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseNolikBody;
		var room = RoomScene.Enter();
		Host.Run(1);
		Click(room.Details[RoomRepairedDetail.TableBabyMonitor]);
		Assert.False(PopupManager.IsWindowShowed);

		// Setting the phase directly, without re-entering, is enough for the same click to open
		// the map popup with TableBabyMonitor as the detail.
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		Click(room.Details[RoomRepairedDetail.TableBabyMonitor]);
		Assert.True(PopupManager.IsWindowShowed);
		Assert.Equal(RoomRepairedDetail.TableBabyMonitor, MapScrollStartManager.CurrentRepairDetail);
	}
}
