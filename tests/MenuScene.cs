// Builders of the menu objects (camera, buttons, the store popup prefab) that the level, popup and
// back-key tests place in their scenes, and the ways a player and a restart reach them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using LevelChangerFramework;
using PopupFramework;
using UnityEngine;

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

	public static Camera Camera()
	{
		var go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		return go.AddComponent<Camera>();
	}

	/// <summary>A tk2d GUI button with its serialized fields set as the scene holds them.</summary>
	public static T Button<T>(string name, Vector3 at, params (string field, object value)[] fields) where T : AbstractGUIButton
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = at;
		var button = go.AddComponent<T>();
		Host.SetField(button, "_selfitem", go.GetComponent<tk2dUIItem>());
		foreach (var f in fields) Host.SetField(button, f.field, f.value);
		go.SetActive(true);
		return button;
	}

	/// <summary>The store popup prefab under its Popups path, and the backdrop BlackScreenManager dims.</summary>
	public static void RegisterStorePopup()
	{
		Host.RegisterPrefab("BlackScreen", () => new GameObject("BlackScreen", typeof(SpriteRenderer)));
		Host.RegisterPrefab(PopupDictionary.GetResourcePath(PopupType.Store), () =>
		{
			var popup = new GameObject("Store");
			var window = popup.AddComponent<PopupWindow>();
			var show = popup.AddComponent<StoreShowContainer>();
			var hide = popup.AddComponent<StoreHideContainer>();
			var item = new GameObject("Goods", typeof(BoxCollider));
			item.transform.SetParent(popup.transform);
			item.GetComponent<BoxCollider>().enabled = false;
			var close = new GameObject("Close", typeof(PopupHideButton));
			close.transform.SetParent(popup.transform);
			Host.SetField(close.GetComponent<PopupHideButton>(), "_uiItem", close.GetComponent<tk2dUIItem>());
			Host.SetField(window, "_showContainer", show);
			Host.SetField(window, "_hideContainer", hide);
			Host.SetField(show, "_state._toShow", new List<Transform> { item.transform });
			Host.SetField(show, "_state._anchors", new List<tk2dCameraAnchor>());
			Host.SetField(hide, "_state._toHide", new List<Transform> { item.transform });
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

	/// <summary>Static game state as a fresh process holds it (these tests share one process).</summary>
	public static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	/// <summary>Runs a class's static initializers again, as a new process would on first use.</summary>
	public static void Reload(Type type)
	{
		// Reflection will not run an initializer twice; a call from IL will.
		var method = new DynamicMethod("Reload", null, Type.EmptyTypes, type.Module, true);
		var il = method.GetILGenerator();
		il.Emit(OpCodes.Call, type.TypeInitializer);
		il.Emit(OpCodes.Ret);
		method.Invoke(null, null);
	}
}
