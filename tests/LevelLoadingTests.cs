/*
 * Tests of level loading through LevelChangerButton and LevelLoader. MenuScene.StartGame runs the
 * start sequence into MainScene; a click then begins a load, the doors close, the registered scene
 * loads and the doors open again. The ad tests check that a due full-screen ad holds the load
 * until it closes, and that without one the level loads at once. Dispose clears the static ad
 * flags so the tests that follow start without them.
 */
using System;
using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using UnityEngine;
using Xunit;

public class LevelLoadingTests : GameTest
{
	public override void Dispose()
	{
		base.Dispose();
		LevelManager.IsAdShowedOnLastLoad = false;
		SetStatic(typeof(AdvertismentController), "_isAdInitialized", false);
	}

	private static LevelChangerButton ShipButton(bool showAd)
	{
		// Builds a button whose private fields are set by name: the level to load and whether that
		// load may show an ad.
		return Button<LevelChangerButton>("ToShip", 0, 0, null, "_levelToLoad", LevelID.ShipScene, "_isShowAdOnLoad", showAd);
	}

	[Fact]
	public void LevelButtonClosesTheDoorsThenLoadsItsLevel()
	{
		LevelChangerButton toShip = null, toLamps = null;
		Assert.True(MenuScene.StartGame(() =>
		{
			MainCamera();
			toShip = ShipButton(false);
			toLamps = Button<LevelChangerButton>("ToLamps", 3, 0, null, "_levelToLoad", LevelID.LampsMiniGame);
		}));

		// The second click comes while a load is already running and is ignored, so the ship scene
		// still loads.
		Click(toShip);
		Assert.True(LevelManager.IsLoading);
		Click(toLamps);
		Assert.True(Host.RunUntil(() => DoorsController.IsClosed, 2f));
		// While the doors are closed, the old scene is still loaded; the new scene arrives only
		// afterwards.
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "ShipScene", 1f));
		Assert.False(LevelManager.IsLoading);
		Assert.Equal(LevelID.ShipScene, LevelManager.CurrentLevel);
		// This button was not asked to show an ad, so the flag stays false.
		Assert.False(LevelManager.IsAdShowedOnLastLoad);
		Assert.True(Host.RunUntil(() => !DoorsController.IsClosed, 2f));
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
	}

	// A scene's loader button: its level loads once the doors close.
	private static LevelLoader Loader(string name, float x, string level)
	{
		// The object is created inactive so that LevelToLoad and _selfUIItem are set before it is
		// activated and its components run.
		var go = Inactive(name, x, 0, null, typeof(BoxCollider), typeof(tk2dUIItem));
		var loader = Add<LevelLoader>(go, "LevelToLoad", level, "_selfUIItem", go.GetComponent<tk2dUIItem>());
		go.SetActive(true);
		return loader;
	}

	[Fact]
	public void ALoaderButtonLoadsItsOwnLevelOnlyAndOneDoorsControllerStays()
	{
		LevelLoader toShip = null;
		Assert.True(MenuScene.StartGame(() =>
		{
			MainCamera();
			new GameObject("Doors", typeof(DoorsController));
			toShip = Loader("ToShip", 0, "ShipScene");
			Loader("ToFly", 3, "Fly");
		}));
		// Fly is registered so the second loader has a real level; the checks below show that it
		// never loads.
		Host.RegisterScene("Fly", () => new GameObject("Fly"));

		Click(toShip);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName != "MainScene", 3f));
		Host.Run(1f);
		Assert.Equal("ShipScene", Application.loadedLevelName);
		// After the load there is a single DoorsController, even though MainScene created its own.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<DoorsController>());
		Assert.False(DoorsController.IsClosed);
	}

	// The ads start on a scene load once the tutorial is done (this needs the machine's network).
	private static void StartWithAds(bool showAd)
	{
		// The static ad flags are reset so the controller starts its initialisation again in this
		// test.
		SetStatic(typeof(AdvertismentController), "_isAdInitialized", false);
		SetStatic(typeof(AdvertismentController), "_isRequestStarted", false);
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		Assert.True(MenuScene.StartGame(() =>
		{
			MainCamera();
			new GameObject("Ads", typeof(AdvertismentController));
			ShipButton(showAd);
		}));
		// This log line shows that the ad SDK was started during the scene load.
		Assert.Contains(Host.Logs, l => l.StartsWith("HeyzapAds.Start"));
	}

	[Fact]
	public void LoadingWaitsForADueAdToClose()
	{
		StartWithAds(true);
		string sceneAtAdClose = null;
		bool loadingAtAdClose = false;
		Action closed = () =>
		{
			// Only the first close is recorded, so a later close cannot overwrite the state seen
			// when the ad ended.
			if (sceneAtAdClose != null) return;
			sceneAtAdClose = Application.loadedLevelName;
			loadingAtAdClose = LevelManager.IsLoading;
		};
		AdvertismentController.onFullScreenAdClosed += closed;
		try
		{
			Click(UnityEngine.Object.FindObjectOfType<LevelChangerButton>());
			Assert.True(Host.RunUntil(() => Application.loadedLevelName == "ShipScene" && !LevelManager.IsLoading, 3f));
		}
		finally
		{
			AdvertismentController.onFullScreenAdClosed -= closed;
		}
		// The ad closed while MainScene was still loaded and the load was still in progress, so
		// the load waited for it.
		Assert.Equal("MainScene", sceneAtAdClose);
		Assert.True(loadingAtAdClose);
		Assert.True(LevelManager.IsAdShowedOnLastLoad);
		// Showing the ad logs a single profit statistic, and afterwards audio is unpaused at full
		// volume.
		Assert.Contains("Statistic: PROFIT / show_ads / HeyZap / 1", Host.Logs);
		Assert.False(AudioListener.pause);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Theory]
	[InlineData("not asked")]
	[InlineData("not due")]
	[InlineData("ads bought off")]
	public void WithoutADueAdTheLevelLoadsAtOnce(string why)
	{
		// "not asked" builds the button without an ad; "not due" zeroes the ad timer; "ads bought
		// off" runs the removeAds purchase action.
		StartWithAds(why != "not asked");
		if (why == "not due") AdvertismentController.CurrentAdTimer = 0f;
		if (why == "ads bought off") InAppDictionary.GetInAppDataByEnum(InAppProductType.removeAds).OnPurchaseAction();

		Click(UnityEngine.Object.FindObjectOfType<LevelChangerButton>());
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "ShipScene" && !LevelManager.IsLoading, 2f));
		Assert.False(LevelManager.IsAdShowedOnLastLoad);
		// Without a due ad, no show_ads line is logged.
		Assert.DoesNotContain(Host.Logs, l => l.Contains("show_ads"));
	}
}
