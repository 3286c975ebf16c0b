/*
 * Tests the room's move arrows against the world's x position. Holding an arrow moves the world
 * and tints the arrow, and releasing it stops the move. Input during the opening is ignored, and
 * holding both arrows moves nothing. A special animation locks the room until it ends.
 */
using UnityEngine;
using Xunit;

public class RoomMoveTests : GameTest
{
	private RoomScene _room;

	private float X { get { return _room.World.transform.position.x; } }

	private void Build()
	{
		RoomScene.Launch();
		_room = RoomScene.Enter();
		Host.Run(1);
	}

	[Fact]
	public void HoldingAnArrowMovesTheWorldAndReleasingStopsIt()
	{
		Build();
		Press(_room.Right.transform.position);
		Host.Run(0.5f);
		// After half a second of holding Right, the world has moved to x = -3.
		Assert.Equal(-3f, X, 3);
		Assert.NotEqual(Color.white, _room.Right.GetComponent<tk2dSprite>().color);
		Assert.Equal("MoveRight0", _room.Pet.triggers[^1]);

		Release(_room.Right.transform.position);
		Host.Run(0.5f);
		// After release the world steps once more, by 0.1, to -3.1, and then stops.
		Assert.Equal(-3.1f, X, 3);
		Assert.Equal(Color.white, _room.Right.GetComponent<tk2dSprite>().color);
		Assert.Equal("StopMove0", _room.Pet.triggers[^1]);

		Press(_room.Left.transform.position);
		Host.Run(0.5f);
		Release(_room.Left.transform.position);
		// Holding Left for the same time brings the world back to x = 0.
		Assert.Equal(0, X, 3);
		AssertNoExceptions();
	}

	[Fact]
	public void ArrowsWaitForTheOpeningBothHeldStopAndASpecialAnimationLocksTheRoom()
	{
		RoomScene.Launch();
		_room = RoomScene.Enter();
		var left = _room.Left.GetComponent<tk2dUIItem>();
		var right = _room.Right.GetComponent<tk2dUIItem>();
		right.SimulateDown();
		Host.Run(0.3f);
		right.SimulateRelease();
		// A press inside the opening's 0.5 seconds moves nothing.
		Assert.Equal(0, X, 3);

		Host.Run(0.5f);
		right.SimulateDown();
		left.SimulateDown();
		Host.Run(0.5f);
		Assert.Equal(0, X, 3);
		right.SimulateRelease();
		Host.Run(0.5f);
		left.SimulateRelease();
		// Holding both arrows keeps x at 0. Once Right is released, Left alone carries the world
		// to 3.
		Assert.Equal(3, X, 3);

		_room.Player.ShowSpecialAnimation(1);
		right.SimulateDown();
		Host.Run(1);
		right.SimulateRelease();
		Assert.Equal(3, X, 3);
		Host.Run(2.5f);
		right.SimulateDown();
		Host.Run(0.5f);
		// After the 3-second phone animation, Right works again and brings x back to 0.
		Assert.Equal(0, X, 3);
	}
}
