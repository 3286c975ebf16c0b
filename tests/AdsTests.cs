using System.Collections.Generic;
using System.Linq;
using MiniGames.CatchTheObject.Controllers;
using MiniGames.CatchTheObject.Data;
using MiniGames.CatchTheObject.Views;
using PopupFramework;
using UnityEngine;
using Xunit;
using static UnityEngine.Host;

public class AdsTests : GameTest
{
	// The ads start on a scene load once the tutorial is over; a fetched ad is ready a frame later.
	internal static void StartAds(string scene, System.Action build)
	{
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		new GameObject("Ads").AddComponent<AdvertismentController>();
		Load(scene, build);
		// The wait for an available ad is capped at 1; if the ad is not available by then, the
		// test fails here, before any frame is run.
		Assert.True(RunUntil(AdvertismentController.RewardAdIsAvailable, 1));
		Frame();
	}

	[Theory]
	[InlineData(AdvertismentController.RewardAdKeysTag, 1, 0, "Вы получили 1 ключ!")]
	[InlineData(AdvertismentController.RewardAdEnergyTag, 0, 50, "Вы получили 50 энергии!")]
	public void RewardAdPaysOutOnlyWhenComplete(string tag, int keys, int energy, string message)
	{
		StartAds("Fly", () => { });
		int key = GlobalValues.Key, power = GlobalValues.Energy;

		// The first request is accepted and a second one, made while the first is playing, is
		// refused. Sound stays paused and the key count is unchanged until the following frame.
		Assert.True(AdvertismentController.ShowRewardAd(tag));
		Assert.False(AdvertismentController.ShowRewardAd(tag));
		Assert.True(AudioListener.pause);
		Assert.Equal(key, GlobalValues.Key);
		Frame();

		// Each data row adds exactly one reward: the keys row expects key + 1 with energy
		// unchanged, and the energy row expects energy + 50 with keys unchanged.
		Assert.Equal(key + keys, GlobalValues.Key);
		Assert.Equal(power + energy, GlobalValues.Energy);
		Assert.Equal(message, NativeDialog.Message);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void ContinueByAdResumesTheCatchGame()
	{
		// The catch tutorial is turned off so that the scene starts straight into play and runs
		// until health reaches 0.
		GlobalValues.NeedCatchTutorial = false;
		StartAds("CatchTheObject", BuildCatch);
		Assert.True(RunUntil(() => PopupManager.IsWindowShowed, 120));
		Run(0.3f);
		Assert.Equal(0, GlobalValues.Health);
		Assert.Equal(0, Time.timeScale);
		// Replay was built inactive in BuildGameOver, so it must stay hidden; only the
		// continue-by-ad button is offered.
		Assert.Null(GameObject.Find("Replay"));

		Click("Continue");
		Run(0.5f);

		Assert.False(PopupManager.IsWindowShowed);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, GlobalValues.Health);
		Assert.Equal("CatchTheObject", Application.loadedLevelName);
		// The spawn point is at y = 5, so an item that is moving above y = 4 shows that spawning
		// has resumed after the continue.
		Assert.True(RunUntil(() => Object.FindObjectsOfType<Catch_ObjectController>().Any(o => o.IsMoving && o.transform.position.y > 4), 2.5f));
		AssertNoExceptions();
	}

	[Fact]
	public void AfterAContinueByAdTheGameRunsOnOnceThePausePopupIsClosed()
	{
		GlobalValues.NeedLampsTutorial = false;
		// The Lamps scene also registers a Pause popup and a BackKey node, so that MenuScene.Back
		// below has a popup to close.
		GlobalValues.CupCount_Devices = 3;
		LampsMiniGame.LampsGameController game = null;
		StartAds("Lamps", () =>
		{
			game = MiniGameScenes.Lamps();
			RegisterPrefab("Popups/GameOver", BuildGameOver);
			RegisterPrefab("Popups/Pause", () => Popup<LevelChooseShowContainer, LevelChooseHideContainer>("Pause", out _));
			Node("BackKey", 0, 0, null, typeof(AndroidBackButton));
		});
		Assert.True(RunUntil(() => GameObject.Find("Continue") != null, 30));
		Run(0.6f);

		Click("Continue");
		// The continue opens the Pause popup with time still stopped and health restored to 1. The
		// game only runs again once Back closes that popup.
		Assert.True(RunUntil(() => GameObject.Find("Pause(Clone)") != null, 2));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, GlobalValues.Health);
		MenuScene.Back();
		Assert.False(PopupManager.IsWindowShowed);
		Assert.False(PopupManager.IsAnimating);
		Assert.Equal(1, Time.timeScale);
		Assert.True(game.IsGameActive);
		AssertNoExceptions();
	}

	// The catch game: items fall from one spawn point onto the catcher; its game-over popup offers
	// the continue-by-ad button.
	private static void BuildCatch()
	{
		foreach (var atlas in new[] { "CatchTheObject/ToolsAtlas", "CatchTheObject/ToysAtlas" })
		{
			// Both atlases are registered as resources with empty sprite definitions, so the catch
			// scripts can load them without any sprites.
			var collection = Prefab(() => new GameObject(atlas)).AddComponent<tk2dSpriteCollectionData>();
			collection.spriteDefinitions = new tk2dSpriteDefinition[0];
			RegisterResource(atlas, collection);
		}
		Popups();
		RegisterPrefab("Popups/GameOver", BuildGameOver);

		var data = Inactive("Data");
		SetField(data.AddComponent<Catch_DataController>(), "_textData", Resources.Load<TextAsset>("CathTheObject_gameData"));
		var spawn = Inactive("Spawner").AddComponent<Catch_SpawnController>();
		var item = Prefab(() =>
		{
			var controller = new GameObject("Item", typeof(BoxCollider)).AddComponent<Catch_ObjectController>();
			var view = controller.GetComponent<CatchObjectView>();
			SetField(view, "_spriteView", view.gameObject.AddComponent<tk2dSprite>());
			SetField(controller, "_view", view);
			SetField(controller, "_objectType", CatchObjectType.Object);
			SetField(controller, "_collisions", view.gameObject.AddComponent<CollisionReciever>());
			SetField(controller, "_gameParams.Speed", 5f);
			return view.gameObject;
		});
		// The same falling-item prefab serves for objects, energy and keys, so every spawn falls
		// at speed 5.
		foreach (var prefab in new[] { "_catchObjectPrefab", "_energyPrefab", "_keyPrefab" }) SetField(spawn, prefab, item);
		var point = new GameObject("SpawnPoint").transform;
		point.position = new Vector3(0, 5, 0);
		SetField(spawn, "_spawnPoints", new List<Transform> { point });

		var catcher = Inactive("Catcher").AddComponent<Catch_CatcherController>();
		catcher.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		SetField(catcher, "_view", catcher.gameObject.AddComponent<CatcherView>());
		SetField(catcher, "_reciever", catcher.gameObject.AddComponent<CollisionReciever>());
		SetField(catcher, "_animator", catcher.gameObject.AddComponent<Animator>());
		SetField(catcher, "_effect", new GameObject("Effect").AddComponent<ParticleSystem>());
		var game = Inactive("Game").AddComponent<Catch_GameController>();
		SetField(game, "_gameData", new GameData());
		SetField(game, "_catcher", catcher);
		// The parts were created inactive and are switched on only after all their fields are set.
		foreach (var part in new Component[] { data.transform, spawn, catcher, game }) part.gameObject.SetActive(true);
		SetField(new GameObject("GUI").AddComponent<MIniGamesGUIController>(), "_GUI", new List<Transform>());
	}

	internal static GameObject BuildGameOver()
	{
		GameObject frame;
		var popup = Popup<GameOverShowContainer, GameOverHideContainer>("GameOver", out frame);
		// The Continue button gets an inactive Replay node as its replay button, which is why the
		// catch test expects GameObject.Find("Replay") to return null.
		Button<MiniGameContinueByAdButton>("Continue", 0, 0, frame, "_replayButton", Inactive("Replay", 0, 0, frame));
		return popup;
	}
}
