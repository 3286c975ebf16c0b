using Tamagochi;
using UnityEngine;
using Xunit;

public class PetTests : GameTest
{
	private static void Build()
	{
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		PetRoom.Load(PetRoom.Room);
		Host.Run(1);
		PetRoom.Pet.triggers.Clear();
	}

	[Fact]
	public void TapsOnHeadBodyAndLegsAndSwipesPlayTheirAnimations()
	{
		Build();
		Click(PetRoom.Head.transform);
		Click(PetRoom.Head.transform);
		Click(PetRoom.LeftLeg.transform);
		PetRoom.Swipe(60);
		PetRoom.Swipe(-60);
		Click(PetRoom.Torso.transform);

		Assert.Equal(new[] { "HeadTap0", "HeadTap1", "LeftLeg0", "Jump0", "Crouch0", "Stomach0" }, PetRoom.Pet.triggers);
		AssertNoExceptions();
	}

	[Fact]
	public void TapsWaitForANonCancelableAnimationAndWhileTheRoomMoves()
	{
		Build();
		var right = PetRoom.Right.GetComponent<tk2dUIItem>();
		Click(PetRoom.Torso.transform);
		Click(PetRoom.Head.transform);
		Assert.Equal(new[] { "Stomach0" }, PetRoom.Pet.triggers);
		Host.Run(1);
		Click(PetRoom.Head.transform);

		right.SimulateDown();
		Click(PetRoom.Head.transform);
		right.SimulateRelease();
		Click(PetRoom.Head.transform);
		Assert.Equal(new[] { "Stomach0", "HeadTap0", "MoveRight0", "StopMove0", "HeadTap1" }, PetRoom.Pet.triggers);
	}

	[Fact]
	public void ASpecialAnimationCostsItsEnergyAndEnergyBandsSwitchTheMood()
	{
		GlobalValues.Energy = 120;
		Build();
		var mood = TamaCharacterStateController.instance;
		Assert.Equal(TamaCharacterStateController.CharacterState.Bored, mood.GetCurrentState());
		Assert.True(PetRoom.Nolik.activeSelf);

		PetRoom.Player.ShowSpecialAnimation(1);
		Assert.Equal(new[] { "Phone" }, PetRoom.Pet.triggers);
		Assert.Equal(120, GlobalValues.Energy);
		Host.Run(3.1f);
		Assert.Equal(70, GlobalValues.Energy);
		Assert.Equal(TamaCharacterStateController.CharacterState.Bolt, mood.GetCurrentState());
		Assert.True(PetRoom.Bolt.activeSelf);
		Assert.False(PetRoom.Nolik.activeSelf);

		GlobalValues.Energy += 1500;
		Assert.Equal(TamaCharacterStateController.CharacterState.Default, mood.GetCurrentState());
		Assert.True(PetRoom.Nolik.activeSelf);
		Assert.False(PetRoom.Bolt.activeSelf);
	}
}
