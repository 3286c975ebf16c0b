using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using MiniGames.CatchTheObject.Controllers;
using MiniGames.CatchTheObject.Data;
using MiniGames.CatchTheObject.Views;
using PopupFramework;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	// The ads start on a scene load once the tutorial is over; a fetched ad is ready a frame later.
	private void StartAds(LevelID level)
	{
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		Scenes.RegisterStart();
		Host.RegisterScene("Fly", () => ServiceScene.GuiButton<GameOverBackButton>("Back").gameObject.SetActive(true));
		Host.RegisterScene("CatchTheObject", BuildCatch);
		new GameObject("Ads").AddComponent<AdvertismentController>();
		LevelManager.LoadLevelImmidiate(level);
		Host.Frame();
		Assert.True(Host.RunUntil(AdvertismentController.RewardAdIsAvailable, 1));
		Host.Frame();
	}

	[Theory]
	[InlineData(AdvertismentController.RewardAdKeysTag, 1, 0, "Вы получили 1 ключ!")]
	[InlineData(AdvertismentController.RewardAdEnergyTag, 0, 50, "Вы получили 50 энергии!")]
	public void RewardAdPaysOutOnlyWhenComplete(string tag, int keys, int energy, string message)
	{
		StartAds(LevelID.FlyMiniGame);
		int key = GlobalValues.Key, power = GlobalValues.Energy;

		Assert.True(AdvertismentController.ShowRewardAd(tag));
		Assert.False(AdvertismentController.ShowRewardAd(tag));
		Assert.True(AudioListener.pause);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(key, GlobalValues.Key);
		Host.Frame();

		Assert.Equal(key + keys, GlobalValues.Key);
		Assert.Equal(power + energy, GlobalValues.Energy);
		Assert.Equal(message, NativeDialog.Message);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, AudioListener.volume);
	}

	private void ClickBack()
	{
		GameObject.Find("Back").GetComponent<tk2dUIItem>().SimulateClick();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainScene" && !LevelManager.IsLoading, 5));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FullScreenAdRespectsItsDelayAndTheRemoveAdsPurchase(bool adsRemoved)
	{
		StartAds(LevelID.FlyMiniGame);
		GooglePlayBilling.AnswerPaid = adsRemoved;
		InAppController.PurchaseProduct(InAppProductType.removeAds);
		Host.Run(120, 0.5f);
		ClickBack();
		Assert.Equal(!adsRemoved, LevelManager.IsAdShowedOnLastLoad);
		Assert.Equal(!adsRemoved, Host.Logs.Contains("Statistic: PROFIT / show_ads / HeyZap / 1"));

		LevelManager.LoadLevel(LevelID.FlyMiniGame);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Fly" && !LevelManager.IsLoading, 5));
		ClickBack();
		Assert.False(LevelManager.IsAdShowedOnLastLoad);
	}

	[Fact]
	public void ContinueByAdResumesTheCatchGame()
	{
		GlobalValues.NeedCatchTutorial = false;
		StartAds(LevelID.CatchTheObjectsMiniGame);
		Assert.True(Host.RunUntil(() => PopupManager.IsWindowShowed, 120));
		Host.Run(0.3f);
		Assert.Equal(0, GlobalValues.Health);
		Assert.Equal(0, Time.timeScale);
		Assert.Null(GameObject.Find("Replay"));

		GameObject.Find("Continue").GetComponent<tk2dUIItem>().SimulateClick();
		Host.Run(0.5f);

		Assert.False(PopupManager.IsWindowShowed);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, GlobalValues.Health);
		Assert.Equal("CatchTheObject", Application.loadedLevelName);
		Assert.True(Host.RunUntil(() => Object.FindObjectsOfType<Catch_ObjectController>().Any(o => o.IsMoving && o.transform.position.y > 4), 2.5f));
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[exception]"));
	}

	// The catch game: items fall from one spawn point onto the catcher; its game-over popup offers
	// the continue-by-ad button.
	private static void BuildCatch()
	{
		foreach (var atlas in new[] { "CatchTheObject/ToolsAtlas", "CatchTheObject/ToysAtlas" })
		{
			var collection = Host.Prefab(() => new GameObject(atlas, typeof(tk2dSpriteCollectionData))).GetComponent<tk2dSpriteCollectionData>();
			collection.spriteDefinitions = new tk2dSpriteDefinition[0];
			Host.RegisterResource(atlas, collection);
		}
		Host.RegisterPrefab("BlackScreen", () => new GameObject("BlackScreen", typeof(SpriteRenderer)));
		Host.RegisterPrefab("Popups/GameOver", BuildGameOver);

		var data = Inactive("Data");
		Host.SetField(data.AddComponent<Catch_DataController>(), "_textData", Resources.Load<TextAsset>("CathTheObject_gameData"));
		data.SetActive(true);

		var spawner = Inactive("Spawner");
		var spawn = spawner.AddComponent<Catch_SpawnController>();
		Host.SetField(spawn, "_catchObjectPrefab", Item(CatchObjectType.Object));
		Host.SetField(spawn, "_energyPrefab", Item(CatchObjectType.Energy));
		Host.SetField(spawn, "_keyPrefab", Item(CatchObjectType.Key));
		var point = new GameObject("SpawnPoint").transform;
		point.position = new Vector3(0, 5, 0);
		Host.SetField(spawn, "_spawnPoints", new List<Transform> { point });
		spawner.SetActive(true);

		var catcherObject = Inactive("Catcher");
		catcherObject.AddComponent<BoxCollider>().isTrigger = true;
		var catcher = catcherObject.AddComponent<Catch_CatcherController>();
		Host.SetField(catcher, "_view", catcherObject.AddComponent<CatcherView>());
		Host.SetField(catcher, "_reciever", catcherObject.AddComponent<CollisionReciever>());
		Host.SetField(catcher, "_animator", catcherObject.AddComponent<Animator>());
		Host.SetField(catcher, "_effect", new GameObject("Effect").AddComponent<ParticleSystem>());
		catcherObject.SetActive(true);

		var game = Inactive("Game");
		var controller = game.AddComponent<Catch_GameController>();
		Host.SetField(controller, "_gameData", new GameData());
		Host.SetField(controller, "_catcher", catcher);
		game.SetActive(true);
		var gui = Inactive("GUI");
		Host.SetField(gui.AddComponent<MIniGamesGUIController>(), "_GUI", new List<Transform>());
		gui.SetActive(true);
	}

	private static GameObject Item(CatchObjectType type)
	{
		return Host.Prefab(() =>
		{
			var item = new GameObject("Item " + type, typeof(BoxCollider));
			var controller = item.AddComponent<Catch_ObjectController>();
			var view = item.GetComponent<CatchObjectView>();
			Host.SetField(view, "_spriteView", item.AddComponent<tk2dSprite>());
			Host.SetField(controller, "_objectType", type);
			Host.SetField(controller, "_view", view);
			Host.SetField(controller, "_collisions", item.AddComponent<CollisionReciever>());
			Host.SetField(controller, "_gameParams.Speed", 5f);
			return item;
		});
	}

	private static GameObject BuildGameOver()
	{
		var popup = new GameObject("GameOver");
		var window = popup.AddComponent<PopupWindow>();
		var show = popup.AddComponent<GameOverShowContainer>();
		var hide = popup.AddComponent<GameOverHideContainer>();
		Host.SetField(show, "_state._toShow", new List<Transform>());
		Host.SetField(show, "_state._anchors", new List<tk2dCameraAnchor>());
		Host.SetField(show, "_state._popupWindow", popup);
		Host.SetField(hide, "_state._toHide", new List<Transform>());
		Host.SetField(hide, "_state._popupWindow", popup);
		Host.SetField(window, "_showContainer", show);
		Host.SetField(window, "_hideContainer", hide);
		var replay = new GameObject("Replay");
		replay.transform.SetParent(popup.transform);
		var button = ServiceScene.GuiButton<MiniGameContinueByAdButton>("Continue", popup.transform);
		Host.SetField(button, "_replayButton", replay);
		button.gameObject.SetActive(true);
		return popup;
	}

	private static GameObject Inactive(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}
}
