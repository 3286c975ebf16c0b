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

		PetRoom.Click(PetRoom.Torso);
		Assert.Equal(TamaTutorialPhase.phaseNolikHead, Phase);
		Assert.False(PetRoom.Gesture.activeSelf);
		PetRoom.Click(PetRoom.Head);
		Assert.Equal(TamaTutorialPhase.phaseMoveLeft, Phase);

		PetRoom.Click(PetRoom.Left);
		Assert.Equal(TamaTutorialPhase.phaseMoveLeft, Phase);
		Host.Run(2);
		PetRoom.Click(PetRoom.Left);
		Assert.Equal(TamaTutorialPhase.phaseMoveRight, Phase);
		Host.Run(2);
		PetRoom.Click(PetRoom.Right);
		Assert.Equal(TamaTutorialPhase.phaseGift, Phase);
		Host.Run(2);
		PetRoom.Click(PetRoom.Gift);
		Assert.Equal(TamaTutorialPhase.phaseUnlockGift, Phase);

		Host.Run(1);
		PetRoom.Click(GameObject.Find("MonitorSlot"));
		Assert.Equal(TamaTutorialPhase.phaseGoToItem, Phase);
		Assert.Equal(300, GlobalValues.Energy);
		Assert.True(RoomRepairedDetailDictionary.FindDetailByEnum(RoomRepairedDetail.TableBabyMonitor).Unlocked);
		Host.Run(1);
		Assert.False(PopupManager.IsWindowShowed);

		PetRoom.Click(PetRoom.Detail);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "RepairMiniGame" && !LevelManager.IsLoading, 5));
		Assert.Equal(TamaTutorialPhase.phaseGoToItem, Phase);

		PetRoom.Click(GameObject.Find("Back"));
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainScene" && !LevelManager.IsLoading, 5));
		Assert.True(TamaTutorialManager.IsTutorialComplete);
		Host.Run(2.5f);
		Assert.Equal(1, PetRoom.Gift.transform.localScale.x, 3);
		Assert.Equal(1, PetRoom.Left.transform.localScale.x, 3);
		Assert.True(PetRoom.Nolik.activeSelf);
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[exception]"));
	}

	[Fact]
	public void ALockedItemOpensTheMapOnlyOnceTheTutorialIsOver()
	{
		PetRoom.Load(PetRoom.Room);
		Host.Run(1);
		PetRoom.Click(PetRoom.Detail);
		Assert.False(PopupManager.IsWindowShowed);

		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		PetRoom.Click(PetRoom.Detail);
		Assert.True(PopupManager.IsWindowShowed);
		Assert.Equal(RoomRepairedDetail.TableBabyMonitor, MapScrollStartManager.CurrentRepairDetail);
	}
}
