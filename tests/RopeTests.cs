/*
 * Tests the rope mini-game, where each Step clicks one side of the screen and waits one climb.
 * After the climb the blocks have shifted down and whatever sat on the player's side of the next
 * block has been scored. Side looks up a block side by the group of its obstacle, so a test can
 * aim at a bonus or a wall. The last test loads the fly scene in its rope variant and plays
 * through the two tutorial pauses to a ship cup.
 */
using RopeMiniGame;
using UnityEngine;
using Xunit;

public class RopeTests : GameTest
{
	private static RopeGameController Load()
	{
		MiniGameScene.LoadRope();
		return RopeGameController.instance;
	}

	private static RopeBlock.BlockSide Side(RopeBlock block, RopeObjectGroup group)
	{
		// Picks the first side whose obstacle belongs to the given group.
		return block.GetBlockData().Find(s => s.GetObstacle().mObjectGroup == group);
	}

	private static void Step(ItemSide side)
	{
		// x = -4 clicks the left half and x = 4 the right. Waiting MiniGameScene.ClimbTime lets
		// the move finish before the caller asserts.
		Click(new Vector3(side == ItemSide.Left ? -4 : 4, 0, 0));
		Host.Run(MiniGameScene.ClimbTime);
	}

	[Fact]
	public void AStepMovesTheBlocksAndScoresWhatIsOnThePlayersSide()
	{
		var game = Load();
		var blocks = Find<RopeBlockManager>();
		var next = blocks.GetBlock(1);
		float y = next.transform.position.y;
		var keySide = Side(next, RopeObjectGroup.Bonus);
		var key = keySide.GetObstacle();
		float top = blocks.GetBlock(4).transform.position.y;
		// Stepping onto the key keeps the top block at its height, raises keys to 31 and keeps
		// health at 3. The key also leaves its bonus point, and block 1 drops by 3 to become block
		// 0.
		Step(keySide.iSide);
		Assert.Equal(top, blocks.GetBlock(4).transform.position.y, 3);
		Assert.Equal(31, GlobalValues.Key);
		Assert.Equal(3, GlobalValues.Health);
		Assert.True(keySide.IsFree);
		Assert.NotEqual(keySide.BonusPoint, key.transform.parent);
		Assert.Equal(y - 3, next.transform.position.y, 3);
		Assert.Same(next, blocks.GetBlock(0));
		Assert.Equal(keySide.iSide, Find<RopePlayerController>().GetCurrentPlayerSide());

		var wallSide = Side(blocks.GetBlock(1), RopeObjectGroup.Obstacle);
		// Stepping into the wall costs one health, scores no key and leaves the side taken. The
		// body faces away from the wall, with scale x of -1 for a right-hand wall.
		Step(wallSide.iSide);
		Assert.Equal(2, GlobalValues.Health);
		Assert.Equal(31, GlobalValues.Key);
		Assert.False(wallSide.IsFree);
		Assert.Equal(wallSide.iSide == ItemSide.Right ? -1f : 1f, GameObject.Find("Body").transform.localScale.x);
		Assert.True(game.IsGameStarted);
		AssertNoExceptions();
	}

	[Fact]
	public void TheGameEndsWhenTheTimerRunsOut()
	{
		var game = Load();
		var timer = Find<tk2dUIProgressBar>();
		Host.Run(2f);
		// After 2 s the bar reads about 3/7, within 0.1/7 either way. The game then stops between
		// 5.9 s and 6.2 s with a Lose log and an empty bar.
		Assert.InRange(timer.Value, 2.9f / 7, 3.1f / 7);
		Step(ItemSide.Right);
		Assert.True(Host.RunUntil(() => !game.IsGameStarted, 10f));
		Assert.InRange(Time.time, 5.9f, 6.2f);
		Assert.Contains("Lose", Host.Logs);
		Assert.Equal(0f, timer.Value);

		var block = Find<RopeBlockManager>().GetBlock(1);
		float y = block.transform.position.y;
		// Once the game is over a step moves neither the block nor the player, who stays on the
		// right.
		Step(ItemSide.Left);
		Assert.Equal(y, block.transform.position.y);
		Assert.Equal(ItemSide.Right, Find<RopePlayerController>().GetCurrentPlayerSide());
	}

	[Fact]
	public void ThreeObstaclesEndTheGameBeforeTheTimer()
	{
		var game = Load();
		var blocks = Find<RopeBlockManager>();
		// Three steps into walls use up the 3 health and end the game without the Lose log that
		// the timer end writes.
		for (int i = 0; i < 3; i++) Step(Side(blocks.GetBlock(1), RopeObjectGroup.Obstacle).iSide);
		Assert.Equal(0, GlobalValues.Health);
		Assert.False(game.IsGameStarted);
		Assert.DoesNotContain("Lose", Host.Logs);
	}

	[Fact]
	public void TheVariantRunsTheRopeTutorialThenAwardsAShipCup()
	{
		MiniGameScene.LoadFly(ropeVariant: true, firstCupGoal: 60);
		var game = FlyMiniGame.FlyGameController.instance;
		Assert.IsType<RopeGameControllerNew>(game);
		foreach (float x in new[] { -4f, 4f })
		{
			// Each of the two tutorial pauses sets Time.timeScale near 0, with the game inactive.
			// A click at -4 and then at 4 resumes time at 1.
			Assert.True(Host.RunUntil(() => Time.timeScale < 0.01f, 5f));
			Assert.False(game.IsGameActive);
			Click(new Vector3(x, 0, 0));
			Assert.Equal(1f, Time.timeScale);
		}
		Assert.False(GlobalValues.NeedRopeTutorial);
		Assert.True(game.IsGameActive);
		Assert.True(GlobalValues.NeedFlyTutorial);

		// With firstCupGoal 60 the first ship cup arrives at 60 meters. It counts toward the ship
		// rather than the main screen, and the spawned cup uses sprite 0.
		Assert.True(Host.RunUntil(() => GlobalValues.CupCount_Ship == 1, 10f));
		Host.Frame();
		Assert.Equal(60, game.Meters);
		Assert.Equal(1, GlobalValues.CupToReward_Ship);
		Assert.Equal(0, GlobalValues.CupCount_MainScreen);
		Assert.Equal(0, GameObject.Find("ShipCup(Clone)").GetComponent<tk2dSprite>().spriteId);
		AssertNoExceptions();
	}
}
