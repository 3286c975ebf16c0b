/*
 * Plays the fly mini-game through its move buttons and taps. It covers the three lanes at x -2, 0
 * and 2, energy and key pickups, hearts lost to obstacles up to the game over popup, a cup at its
 * meter goal, and the tutorial that holds time near zero until the asked tap. Load sets the
 * tutorial flag and the first cup goal before the scene starts. Several tests place their own
 * hand, heart panel or label into the running scene.
 */
using System.Linq;
using FlyMiniGame;
using UnityEngine;
using Xunit;

public class FlyTests : GameTest
{
	/// <summary>
	/// World points of the left and right move buttons, clicked through the main camera.
	/// </summary>
	private static readonly Vector3 LeftButton = new Vector3(-6, -4, 0), RightButton = new Vector3(6, -4, 0);

	private static FlyGamePlayer Load(bool tutorialDone = true, int firstCupGoal = 1000)
	{
		if (tutorialDone) GlobalValues.NeedFlyTutorial = false;
		MiniGameScene.LoadFly(false, firstCupGoal);
		return Find<FlyGamePlayer>();
	}

	[Fact]
	public void ButtonsMoveThePlayerToTheLaneWhereEnergyAndKeysArePickedUp()
	{
		var player = Load();
		// Without input, the player stays in the middle lane and picks up nothing for three
		// seconds.
		Host.Run(3f);
		Assert.Equal(0f, player.transform.position.x);
		Assert.Equal(400, GlobalValues.Energy);
		Assert.Equal(30, GlobalValues.Key);

		Click(LeftButton);
		Assert.True(Host.RunUntil(() => GlobalValues.Energy > 400 && GlobalValues.Key > 30, 10f));
		Assert.Equal(-2f, player.transform.position.x, 3);
		// A second left press at the leftmost lane keeps the player at -2.
		Click(LeftButton);
		Host.Run(0.5f);
		Assert.Equal(-2f, player.transform.position.x, 3);
		Assert.Equal(3, GlobalValues.Health);
		int meters = FlyGameController.instance.Meters;
		Assert.InRange(meters, 50, 150);
		Assert.Equal("Meters:" + meters, GameObject.Find("Meters").GetComponent<tk2dTextMesh>().text);
		AssertNoExceptions();
	}

	[Fact]
	public void DestructablesCostHeartsUntilTheGameOverPopup()
	{
		var player = Load();
		var hearts = new[] { GameObject.Find("Heart0"), GameObject.Find("Heart1"), GameObject.Find("Heart2") };
		Host.Run(0.5f);
		Click(RightButton);
		// The right lane runs into an obstacle. Each hit takes one heart, and the last shown heart
		// shrinks to zero scale after its animation.
		Assert.True(Host.RunUntil(() => GlobalValues.Health == 2, 10f));
		Assert.Equal(2f, player.transform.position.x, 3);
		Host.Run(0.6f);
		Assert.Equal(Vector3.zero, hearts[2].transform.localScale);
		Assert.Equal(Vector3.one, hearts[1].transform.localScale);

		Assert.True(Host.RunUntil(() => GlobalValues.Health == 0, 20f));
		Host.Run(0.5f);
		var popup = Find<PopupFramework.PopupWindow>();
		Assert.Equal("GameOver(Clone)", popup.name);
		Assert.Equal(Vector3.one, popup.transform.Find("Window").localScale);
		// At game over, time stops at scale 0 and the popup shows the current energy.
		Assert.Equal(GlobalValues.Energy.ToString(), GameObject.Find("Energy").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(FlyGameController.instance.IsGameActive);
		Assert.Equal(Vector3.zero, hearts[0].transform.localScale);
		AssertNoExceptions();
	}

	[Fact]
	public void ACupIsAwardedAtItsGoalWithTheCupPopup()
	{
		// A goal of 20 meters is reached within five seconds, and the cup then counts for the main
		// screen while the game pauses.
		Load(firstCupGoal: 20);
		Assert.True(Host.RunUntil(() => GlobalValues.CupCount_MainScreen == 1, 5f));
		Host.Frame();
		Assert.Equal(1, GlobalValues.CupToReward_MainScreen);
		Assert.Equal(20, FlyGameController.instance.Meters);
		Assert.Equal(4f, GameObject.Find("Cup").transform.localPosition.y, 3);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, GameObject.Find("FlyCup(Clone)").GetComponent<tk2dSprite>().spriteId);
		AssertNoExceptions();
	}

	[Fact]
	public void TheTutorialCompletesOnTheAskedTapsOnly()
	{
		var player = Load(tutorialDone: false);
		var input = GameObject.Find("Input").GetComponent<FlyInputController>();
		Assert.False(input.enabled);
		Assert.True(Host.RunUntil(() => Time.timeScale < 0.01f, 5f));
		// The first asked lane is -2, so a tap on the right leaves time stopped and the player in
		// place.
		Click(new Vector3(4, 0, 0));
		Host.Run(0.5f);
		Assert.True(Time.timeScale < 0.01f);
		Assert.Equal(0f, player.transform.position.x);

		foreach (float x in new[] { -2f, 0f, 2f })
		{
			Assert.True(Host.RunUntil(() => Time.timeScale < 0.01f, 5f));
			// Each asked lane is reached by tapping the side it lies on: -2 from 0 is left, 0 from
			// -2 is right, and 2 from 0 is right. The game becomes active only after the last one.
			Click(new Vector3(x < player.transform.position.x ? -4 : 4, 0, 0));
			Assert.Equal(1f, Time.timeScale);
			Host.Run(0.3f);
			Assert.Equal(x, player.transform.position.x, 3);
			Assert.Equal(x == 2f, FlyGameController.instance.IsGameActive);
		}
		Assert.False(GlobalValues.NeedFlyTutorial);
		Assert.True(FlyGameController.instance.IsGameActive);
		Assert.True(input.enabled);
		Assert.Equal(3, GlobalValues.Health);
		Assert.Equal(401, GlobalValues.Energy);
		Click(LeftButton);
		Host.Run(0.3f);
		Assert.Equal(0f, player.transform.position.x, 3);
	}

	// A pause that lands in the frame where a repeating hint's wait ends.
	private class PauseAt : MonoBehaviour
	{
		public float At;
		/// <summary>
		/// It pauses once and then disables itself, so the pause happens in a single frame.
		/// </summary>
		private void Update() { if (Time.time >= At) { TimeService.PauseGame(); enabled = false; } }
	}

	[Fact]
	public void AHintRepeatingWhenTheGamePausesWaitsForTimeToRunAgain()
	{
		Load(tutorialDone: false);
		Assert.True(Host.RunUntil(() => Time.timeScale < 0.01f, 5f));
		// The one-second offset is scaled by the near-zero tutorial time scale, so the pause comes
		// within a few frames.
		new GameObject("Pause").AddComponent<PauseAt>().At = Time.time + 1f * Time.timeScale;
		Host.Run(2f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<TutorialFramework.Gestures.TapGesture>().Length);
	}

	[Fact]
	public void RareKeysShareTheRowsOnlyWhereALaneIsFree()
	{
		Load();
		var spawner = Find<ObstacleSpawner>();
		// With every key preset rare, keys still spawn only in rows that have a free lane, and the
		// left lane gains at least three keys from 30.
		Set(Get<KeyPresetBuilder>(spawner, "_keyBuilder"), "IsRareElement", true);
		Click(LeftButton);
		Assert.True(Host.RunUntil(() => GlobalValues.Key >= 33, 10f));
		AssertNoExceptions();
	}

	[Fact]
	public void ASpawnerStoppedAndStartedAgainSpawnsOneRowAtATime()
	{
		Load();
		var spawner = Find<ObstacleSpawner>();
		Host.Run(1.25f);
		spawner.StopSpawn();
		spawner.StartSpawn(3);
		Host.Run(4f);
		// Rows leave every half second at speed 3, so the moving obstacles are at least 1.5 apart.
		var at = Object.FindObjectsOfType<FlyObstacle>().ToDictionary(o => o, o => o.transform.position.y);
		Host.Frame();
		// Obstacles that moved between the two frames are the live ones. Sorted by y, each
		// neighbouring pair must be more than 1.4 apart.
		var ys = at.Where(p => p.Key.transform.position.y != p.Value).Select(p => p.Value).OrderBy(y => y).ToList();
		Assert.True(ys.Count > 2);
		Assert.All(ys.Skip(1).Zip(ys, (a, b) => a - b), d => Assert.True(d > 1.4f, d.ToString()));
	}

	[Fact]
	public void ABeatSwingsTheHandUpAndBackThenThePlayerFliesOn()
	{
		var player = Load();
		var hand = Node("Hand", 0, -0.5f, player.gameObject, typeof(BoxCollider2D));
		var touch = hand.GetComponent<Collider2D>();
		touch.enabled = false;
		// The dotted name reaches the hand prefab inside the player's `_beatState`.
		Set(player, "_beatState._handPrefab", hand);
		player.Beat();
		Assert.True(touch.enabled);
		Assert.False(player.CanMove);
		Host.Run(0.25f);
		// A quarter second in, the hand is up at 0.4. By 0.55 seconds it is back at -0.5, its
		// collider is off and the player can move again.
		Assert.Equal(0.4f, hand.transform.localPosition.y, 2);
		Host.Run(0.3f);
		Assert.Equal(-0.5f, hand.transform.localPosition.y, 2);
		Assert.False(touch.enabled);
		Assert.True(player.CanMove);
		AssertNoExceptions();
	}

	[Fact]
	public void HeartsShownAfterAHitShowTheHeartWonBack()
	{
		Load();
		// Health drops to 2 before the panel wakes, so its third heart starts hidden.
		FlyGameController.instance.AddHealth(-1);
		var hearts = new[] { Node("H0"), Node("H1"), Node("H2") };
		var panel = Inactive("Hearts", 0, 0, null, typeof(FlyMiniGame_heartIndicator));
		// Add takes the component Inactive already placed and sets `_hearts` before the panel
		// wakes.
		Add<FlyMiniGame_heartIndicator>(panel, "_hearts", hearts);
		panel.SetActive(true);
		Host.Frame();
		Assert.False(hearts[2].activeSelf);
		FlyGameController.instance.AddHealth(1);
		Host.Run(0.6f);
		Assert.True(hearts[2].activeSelf);
		Assert.Equal(Vector3.one, hearts[2].transform.localScale);
	}

	[Fact]
	public void LabelsHiddenAndShownKeepCounting()
	{
		Load();
		var gui = GameObject.Find("GUI");
		Add<FlyMiniGame.GUI.FlyEnergyMultiplierLabel>(gui, "_valueMesh", Add<tk2dTextMesh>(Node("Multiplier", 0, 0, gui)), "_shadowMesh", Add<tk2dTextMesh>(Node("MultiplierShadow", 0, 0, gui)));
		// Hidden once before the new label starts and once after.
		for (int i = 0; i < 2; i++)
		{
			gui.SetActive(false);
			Host.Frame();
			gui.SetActive(true);
			Host.Frame();
		}
		// After the GUI was switched off and on twice, the new label must still show x2 when the
		// multiplier reaches 2, and the meters label must keep the current count.
		Assert.True(Host.RunUntil(() => FlyGameController.instance.EnergyMultiplier == 2, 15f));
		Assert.Equal("x2", GameObject.Find("Multiplier").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Meters:" + FlyGameController.instance.Meters, GameObject.Find("Meters").GetComponent<tk2dTextMesh>().text);
		AssertNoExceptions();
	}
}
