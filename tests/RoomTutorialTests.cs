using Rooms;
using UnityEngine;
using Xunit;

public class RoomTutorialTests : GameTest
{
	private static TamaTutorialPhase Phase { get { return TamaTutorialManager.CurrentPhase; } }

	[Fact]
	public void TutorialWalksItsPhasesByTheirActionsToFreeGame()
	{
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseGift;
		PetRoom.Load(PetRoom.Room);
		Assert.Equal(TamaTutorialPhase.phaseNolikBody, Phase);
		Assert.Equal(Vector3.zero, PetRoom.Gift.transform.localScale);
		Host.Run(2.1f);
		Assert.True(PetRoom.Gesture.activeSelf);
		Assert.Equal(PetRoom.Torso.transform.position, PetRoom.Gesture.transform.position);

		Click(PetRoom.Torso.transform);
		Assert.Equal(TamaTutorialPhase.phaseNolikHead, Phase);
		Assert.False(PetRoom.Gesture.activeSelf);
		Click(PetRoom.Head.transform);
		Assert.Equal(TamaTutorialPhase.phaseMoveLeft, Phase);

		Click(PetRoom.Left.transform);
		Assert.Equal(TamaTutorialPhase.phaseMoveLeft, Phase);
		Host.Run(2);
		Click(PetRoom.Left.transform);
		Assert.Equal(TamaTutorialPhase.phaseMoveRight, Phase);
		Host.Run(2);
		Click(PetRoom.Right.transform);
		Assert.Equal(TamaTutorialPhase.phaseGift, Phase);
		Host.Run(2);
		Click(PetRoom.Gift.transform);
		Assert.Equal(TamaTutorialPhase.phaseUnlockGift, Phase);

		Host.Run(1);
		Click(GameObject.Find("MonitorSlot").transform);
		Assert.Equal(TamaTutorialPhase.phaseGoToItem, Phase);
		Assert.Equal(300, GlobalValues.Energy);
		Assert.True(RoomRepairedDetailDictionary.FindDetailByEnum(RoomRepairedDetail.TableBabyMonitor).Unlocked);
		Host.Run(1);
		Assert.False(PopupManager.IsWindowShowed);

		Click(PetRoom.Detail.transform);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "RepairMiniGame" && !LevelManager.IsLoading, 5));
		Assert.Equal(TamaTutorialPhase.phaseGoToItem, Phase);

		Click(GameObject.Find("Back").transform);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainScene" && !LevelManager.IsLoading, 5));
		Assert.True(TamaTutorialManager.IsTutorialComplete);
		Host.Run(2.5f);
		Assert.Equal(1, PetRoom.Gift.transform.localScale.x, 3);
		Assert.Equal(1, PetRoom.Left.transform.localScale.x, 3);
		Assert.True(PetRoom.Nolik.activeSelf);
		AssertNoExceptions();
	}

	[Fact]
	public void ALockedItemOpensTheMapOnlyOnceTheTutorialIsOver()
	{
		PetRoom.Load(PetRoom.Room);
		Host.Run(1);
		Click(PetRoom.Detail.transform);
		Assert.False(PopupManager.IsWindowShowed);

		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		Click(PetRoom.Detail.transform);
		Assert.True(PopupManager.IsWindowShowed);
		Assert.Equal(RoomRepairedDetail.TableBabyMonitor, MapScrollStartManager.CurrentRepairDetail);
	}
}
