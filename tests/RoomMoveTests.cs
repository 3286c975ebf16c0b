using UnityEngine;
using Xunit;

public class RoomMoveTests : GameTest
{
	private static float X { get { return PetRoom.World.transform.position.x; } }

	private void Build()
	{
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		PetRoom.Load(PetRoom.Room);
		Host.Run(1);
	}

	[Fact]
	public void HoldingAnArrowMovesTheWorldAndReleasingStopsIt()
	{
		Build();
		PetRoom.Down(PetRoom.Right);
		Host.Run(0.5f);
		Assert.Equal(-3f, X, 3);
		Assert.NotEqual(Color.white, PetRoom.Right.GetComponent<tk2dSprite>().color);
		Assert.Equal("MoveRight0", PetRoom.Pet.triggers[^1]);

		PetRoom.Up(PetRoom.Right);
		Host.Run(0.5f);
		Assert.Equal(-3.1f, X, 3);
		Assert.Equal(Color.white, PetRoom.Right.GetComponent<tk2dSprite>().color);
		Assert.Equal("StopMove0", PetRoom.Pet.triggers[^1]);

		PetRoom.Down(PetRoom.Left);
		Host.Run(0.5f);
		PetRoom.Up(PetRoom.Left);
		Assert.Equal(0, X, 3);
		AssertNoExceptions();
	}

	[Fact]
	public void ArrowsWaitForTheOpeningBothHeldStopAndASpecialAnimationLocksTheRoom()
	{
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		PetRoom.Load(PetRoom.Room);
		var left = PetRoom.Left.GetComponent<tk2dUIItem>();
		var right = PetRoom.Right.GetComponent<tk2dUIItem>();
		right.SimulateDown();
		Host.Run(0.3f);
		right.SimulateRelease();
		Assert.Equal(0, X, 3);

		Host.Run(0.5f);
		right.SimulateDown();
		left.SimulateDown();
		Host.Run(0.5f);
		Assert.Equal(0, X, 3);
		right.SimulateRelease();
		Host.Run(0.5f);
		left.SimulateRelease();
		Assert.Equal(3, X, 3);

		PetRoom.Player.ShowSpecialAnimation(1);
		right.SimulateDown();
		Host.Run(1);
		right.SimulateRelease();
		Assert.Equal(3, X, 3);
		Host.Run(2.5f);
		right.SimulateDown();
		Host.Run(0.5f);
		Assert.Equal(0, X, 3);
	}
}
