// The menu objects (the store popup prefab) that the level, popup and back-key tests place in their
// scenes, and the ways a player and a restart reach them.
using System;
using System.Collections.Generic;
using LevelChangerFramework;
using PopupFramework;
using UnityEngine;
using static GameTest;

public static class MenuScene
{
	/// <summary>The real start: Logo, doors close, MainScene (as the caller registered it) with the doors open.</summary>
	public static bool StartGame(Action buildMainScene)
	{
		Scenes.RegisterStart();
		Host.RegisterScene("MainScene", buildMainScene);
		Host.RegisterScene("ShipScene", () => new GameObject("Ship"));
		LevelManager.LoadLevelImmidiate(LevelID.Logo);
		bool started = Host.RunUntil(() => Application.loadedLevelName == "MainScene" && !LevelManager.IsLoading, 6f);
		Host.Run(0.6f);
		return started && !DoorsController.IsClosed;
	}

	/// <summary>The store popup prefab under its Popups path, and the backdrop BlackScreenManager dims.</summary>
	public static void RegisterStorePopup()
	{
		Popups();
		Host.RegisterPrefab(PopupDictionary.GetResourcePath(PopupType.Store), () =>
		{
			var popup = new GameObject("Store", typeof(PopupWindow));
			var goods = Node("Goods", 0, 0, popup, typeof(BoxCollider)).transform;
			goods.GetComponent<BoxCollider>().enabled = false;
			var close = Node("Close", 0, 0, popup);
			Add<PopupHideButton>(close, "_uiItem", Add<tk2dUIItem>(close));
			Add<PopupWindow>(popup, "_showContainer", Add<StoreShowContainer>(popup, "_state._toShow", new List<Transform> { goods }, "_state._anchors", new List<tk2dCameraAnchor>()),
				"_hideContainer", Add<StoreHideContainer>(popup, "_state._toHide", new List<Transform> { goods }));
			return popup;
		});
	}

	/// <summary>The device's back key, pressed and let go.</summary>
	public static void Back()
	{
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Host.ReleaseKey(KeyCode.Escape);
		Host.Frame();
	}
}
