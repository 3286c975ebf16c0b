// Builders of the scene objects that the store, ads, feedback and scene-effect tests share.
using System;
using UnityEngine;

public static class ServiceScene
{
	/// <summary>Registers a scene, loads it and runs its first frame.</summary>
	public static void Load(string name, Action build)
	{
		Host.RegisterScene(name, build);
		Application.LoadLevel(name);
		Host.Frame();
	}

	/// <summary>A scroll-area button (its tk2d item and collider come with it).</summary>
	public static T Button<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>An object that wakes when set active, after its serialized fields are set.</summary>
	public static GameObject Inactive(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(parent);
		return go;
	}

	/// <summary>A GUI button: its item is a serialized field read on enable, so it is left inactive.</summary>
	public static T GuiButton<T>(string name, Transform parent = null) where T : AbstractGUIButton
	{
		var button = Inactive(name, parent).AddComponent<T>();
		Host.SetField(button, "_selfitem", button.GetComponent<tk2dUIItem>());
		return button;
	}

	public static tk2dSprite Sprite(string name)
	{
		return new GameObject(name).AddComponent<tk2dSprite>();
	}

	public static void Click(string name)
	{
		GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick();
	}
}
