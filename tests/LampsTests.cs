/*
 * Tests of the lamps mini-game built by MiniGameScenes.Lamps. Taps on lamps, the bomb, bonuses and
 * the tesla go through Tap, Host advances time, and the results are read from LampsGameController,
 * GlobalValues and Time.timeScale. NextLamp and SaveLampsUntilTheTesla scan the scene every frame;
 * a lamp whose collider is still on is treated as untapped and in play. Most tests first clear
 * NeedLampsTutorial, so the game starts without the tutorial that LampsTutorialCompletes walks
 * through.
 */
using System.Linq;
using LampsMiniGame;
using UnityEngine;
using Xunit;
using static MiniGameScenes;

public class LampsTests : GameTest
{
	// A lamp up in view that can still be tapped.
	static LampObject NextLamp()
	{
		LampObject lamp = null;
		// A lamp qualifies while its collider is on and it is above y -2; if none shows within 5
		// seconds, RunUntil returns false and the assert fails.
		Assert.True(Host.RunUntil(() => (lamp = Object.FindObjectsOfType<LampObject>().FirstOrDefault(l => l.GetComponent<Collider>().enabled && l.transform.position.y > -2)) != null, 5));
		return lamp;
	}

	// The player saves the lamps low on their way down until the tesla shows.
	static void SaveLampsUntilTheTesla(Collider tesla, float seconds)
	{
		// The loop stops when the tesla's collider turns on or the time is up. It uses unscaled
		// time, so a paused timeScale does not stretch the limit.
		for (float end = Time.unscaledTime + seconds; !tesla.enabled && Time.unscaledTime < end;)
		{
			// Only falling lamps below y -4 are tapped, before they reach the dead zone at y -8
			// that Lamps places, so lives are not lost while waiting.
			var low = Object.FindObjectsOfType<LampObject>().FirstOrDefault(l => l.GetComponent<Collider>().enabled && l.transform.position.y < -4 && l.GetComponent<Rigidbody>().velocity.y < 0);
			if (low != null) Tap(low.transform.position);
			else Host.Frame();
		}
	}

	[Fact]
	public void TappedLampsLightAndCountUntilTheCupGoal()
	{
		GlobalValues.NeedLampsTutorial = false;
		var game = Lamps();
		var bar = GameObject.Find("Target").transform;

		var lamp = NextLamp();
		var light = lamp.GetComponentsInChildren<tk2dSprite>().First(s => s.name == "lampOnSprite");
		Tap(lamp.transform.position);
		// The first cup opens at 2 lamps, so one lamp moves the bar's target halfway from its
		// start at y 0 to its end at y 4, that is, to y 2.
		Assert.Equal(1, game.SwitchedLampCount);
		Assert.Equal(2f, bar.localPosition.y, 3);
		Host.Run(0.2f);
		Assert.Equal(1f, light.color.a);
		// The lit lamp is deactivated within two seconds, and no cup or popup appears yet with
		// only one lamp lit.
		Assert.True(Host.RunUntil(() => !lamp.gameObject.activeSelf, 2));
		Assert.Equal(0, GlobalValues.CupCount_Devices);
		Assert.False(PopupManager.IsWindowShowed);

		// The second lamp reaches the first cup value of 2: the devices cup count becomes 1, the
		// Cup prefab is cloned and time stops at timeScale 0.
		Tap(NextLamp().transform.position);
		Assert.Equal(2, game.SwitchedLampCount);
		Assert.Equal(1, GlobalValues.CupCount_Devices);
		Assert.NotNull(GameObject.Find("Cup(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		AssertNoExceptions();
	}

	[Fact]
	public void AfterTheCupPopupIsClosedTheLampsGoOnToTheNextCupGoal()
	{
		GlobalValues.NeedLampsTutorial = false;
		// The back-key object lets MenuScene.Back close the popup.
		Node("BackKey", 0, 0, null, typeof(AndroidBackButton));
		Lamps();
		// A cup popup that shows in paused time and closes without loading a level.
		Host.RegisterPrefab("Popups/Cup", () => Popup<PopupFramework.LevelChooseShowContainer, PopupFramework.LevelChooseHideContainer>("Cup", out _));
		Tap(NextLamp().transform.position);
		Tap(NextLamp().transform.position);
		Assert.Equal(1, GlobalValues.CupCount_Devices);
		Assert.True(Host.RunUntil(() => !PopupManager.IsAnimating, 1));

		// Closing the cup popup with the back key restores timeScale to 1.
		MenuScene.Back();
		Assert.True(Host.RunUntil(() => !PopupManager.IsWindowShowed, 1));
		Assert.Equal(1f, Time.timeScale);
		// Lamps 3 and 4 leave one cup; lamp 5 reaches the second cup value of 5, so the count
		// becomes 2.
		for (int lamps = 3; lamps <= 5; lamps++)
		{
			Tap(NextLamp().transform.position);
			Assert.Equal(lamps < 5 ? 1 : 2, GlobalValues.CupCount_Devices);
		}
		AssertNoExceptions();
	}

	[Fact]
	public void FallenLampsAndTappedBombsCostLivesUntilTheGameIsOver()
	{
		GlobalValues.NeedLampsTutorial = false;
		var game = Lamps();
		Assert.Equal(3, GlobalValues.Health);
		// With no taps, a lamp that falls into the dead zone costs a life, taking health from 3 to
		// 2.
		Assert.True(Host.RunUntil(() => GlobalValues.Health == 2, 5));

		var bomb = Object.FindObjectOfType<BombObject>();
		// Waits until the launched bomb is tappable, which means its collider is on and it is
		// above y -2.
		Assert.True(Host.RunUntil(() => bomb.GetComponent<Collider>().enabled && bomb.transform.position.y > -2, 10));
		int lives = GlobalValues.Health;
		// A tapped bomb costs exactly one life, clones the explosion prefab and hides its own
		// renderer.
		Tap(bomb.transform.position);
		Assert.Equal(lives - 1, GlobalValues.Health);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.False(bomb.GetComponent<Renderer>().enabled);

		// The remaining lives are lost to fallen lamps; at 0 the game stops and the game-over
		// popup is cloned.
		Assert.True(Host.RunUntil(() => GlobalValues.Health == 0, 10));
		Assert.False(game.IsGameActive);
		Assert.NotNull(GameObject.Find("GameOver(Clone)"));
		AssertNoExceptions();
	}

	[Fact]
	public void TheTeslaLightsEveryLampInTheAir()
	{
		GlobalValues.NeedLampsTutorial = false;
		GlobalValues.CupCount_Devices = 3;
		var game = Lamps();
		var tesla = Object.FindObjectOfType<LampTesla>().GetComponent<Collider>();
		SaveLampsUntilTheTesla(tesla, 40);
		Assert.True(game.IsGameActive && tesla.enabled);

		// Lamps whose colliders are still on are the ones in the air that the tesla is expected to
		// light.
		var inAir = Object.FindObjectsOfType<LampObject>().Where(l => l.GetComponent<Collider>().enabled).ToList();
		Assert.NotEmpty(inAir);
		int lit = game.SwitchedLampCount;
		Tap(tesla.transform.position);
		// One tesla tap lights each of those lamps, so the count rises by exactly their number.
		// Their colliders turn off, and so does the tesla's.
		Assert.Equal(lit + inAir.Count, game.SwitchedLampCount);
		Assert.All(inAir, l => Assert.False(l.GetComponent<Collider>().enabled));
		Assert.False(tesla.enabled);
	}

	[Fact]
	public void TheTeslaComesAgainAfterAContinueByAd()
	{
		GlobalValues.NeedLampsTutorial = false;
		GlobalValues.CupCount_Devices = 3;
		LampsGameController game = null;
		AdsTests.StartAds("Lamps", () =>
		{
			game = Lamps();
			Host.RegisterPrefab("Popups/Pause", () => Popup<PopupFramework.LevelChooseShowContainer, PopupFramework.LevelChooseHideContainer>("Pause", out _));
			Host.RegisterPrefab("Popups/GameOver", AdsTests.BuildGameOver);
			Node("BackKey", 0, 0, null, typeof(AndroidBackButton));
		});
		var tesla = Object.FindObjectOfType<LampTesla>().GetComponent<Collider>();
		// The lamps fall until the game is over; the player stays on the game-over popup a while, then goes on by an ad.
		Assert.True(Host.RunUntil(() => !game.IsGameActive, 30));
		Host.Run(30);
		Click("Continue");
		// Continue leads to the Pause popup, and the back key closes it, after which the game is
		// active again.
		Assert.True(Host.RunUntil(() => GameObject.Find("Pause(Clone)") != null, 2));
		MenuScene.Back();
		Assert.True(game.IsGameActive);

		// After the continue, the tesla must still come while the player saves low lamps.
		SaveLampsUntilTheTesla(tesla, 40);
		Assert.True(game.IsGameActive && tesla.enabled);
		AssertNoExceptions();
	}

	[Fact]
	public void LampsTutorialCompletes()
	{
		var game = Lamps();
		var input = GameObject.Find("Input").GetComponent<LampsInputController>();
		var tesla = Object.FindObjectOfType<LampTesla>().GetComponent<Collider>();
		// The game stays inactive while the tutorial runs.
		Assert.False(game.IsGameActive);

		// A lamp flies up and time all but stops: the player taps it.
		Assert.True(Host.RunUntil(() => input.enabled, 3));
		// Time is slowed to 0.001 while the tutorial waits for the tap, and it returns to 1 once
		// the lamp is tapped.
		Assert.Equal(0.001f, Time.timeScale);
		Tap(Object.FindObjectOfType<LampObject>().transform.position);
		Assert.Equal(1f, Time.timeScale);

		// An energy bonus crosses the screen: the player taps it.
		Assert.True(Host.RunUntil(() => input.enabled, 5));
		int energy = GlobalValues.Energy;
		Tap(GameObject.Find("Energy(Clone)").transform.position);
		// The tutorial's energy bonus adds 5 energy.
		Assert.Equal(energy + 5, GlobalValues.Energy);

		// Six lamps fly up and the tesla slides in: the player taps it.
		Assert.True(Host.RunUntil(() => input.enabled && tesla.enabled, 5));
		Tap(tesla.transform.position);
		// Seven lamps are lit: the tutorial's first lamp plus the six that the tesla lights at
		// once.
		Assert.Equal(7, game.SwitchedLampCount);
		Assert.False(GlobalValues.NeedLampsTutorial);
		Assert.True(game.IsGameActive);
		Assert.Equal(1f, Time.timeScale);
		AssertNoExceptions();
	}
}
