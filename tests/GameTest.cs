using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using PopupFramework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh stand-in engine, online, with its own saved data. Below are the helpers
/// that every scene builder and test shares: objects and their serialized fields, buttons, popups,
/// scenes, input and static state.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Reset();
		UnityEngine.Random.InitState(1);
		// A cup won or a pause left by an earlier test would carry into this one, as they do between scenes.
		GlobalValues.CupToReward_MainScreen = GlobalValues.CupToReward_Ship = GlobalValues.CupToReward_Devices = 0;
		TimeService.DefaultTime();
	}

	public virtual void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
	}

	/// <summary>Registers a scene, loads it and runs its first frame.</summary>
	public static void Load(string name, Action build)
	{
		Host.RegisterScene(name, build);
		Application.LoadLevel(name);
		Host.Frame();
	}

	public static Camera MainCamera()
	{
		var camera = Node("Main Camera", 0, 0, null, typeof(Camera)).GetComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	/// <summary>An object at x, y in its parent, with these components; under an inactive parent it wakes with the parent.</summary>
	public static GameObject Node(string name, float x = 0, float y = 0, GameObject parent = null, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		foreach (var type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>An object that wakes when set active, after its serialized fields are set.</summary>
	public static GameObject Inactive(string name, float x = 0, float y = 0, GameObject parent = null, params Type[] components)
	{
		var go = Node(name, x, y, parent);
		go.SetActive(false);
		foreach (var type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>Sets serialized fields from name, value pairs, as scene data would; a dotted name reaches into a nested value.</summary>
	public static T Set<T>(T target, params object[] fields)
	{
		for (int i = 0; i < fields.Length; i += 2) Host.SetField(target, (string)fields[i], fields[i + 1]);
		return target;
	}

	/// <summary>Adds a component (or takes the one there) and sets its serialized fields.</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		return Set(go.GetComponent<T>() ?? go.AddComponent<T>(), fields);
	}

	/// <summary>Sets a serialized list to new elements of its element type, each from name, value pairs.</summary>
	public static void List(object target, string field, params object[][] items)
	{
		var type = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FieldType;
		var list = (IList)Activator.CreateInstance(type);
		foreach (var item in items) list.Add(Set(Activator.CreateInstance(type.GetGenericArguments()[0], true), item));
		Host.SetField(target, field, list);
	}

	public static T Get<T>(object target, string field) { return Host.GetField<T>(target, field); }
	public static GameObject Go(object target, string field) { return Host.GetField<GameObject>(target, field); }
	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>A tk2d button: collider, item and component T, its serialized fields (a GUI button's item too) set before it wakes.</summary>
	public static T Button<T>(string name, float x = 0, float y = 0, GameObject parent = null, params object[] fields) where T : Component
	{
		var go = Inactive(name, x, y, parent, typeof(BoxCollider), typeof(tk2dUIItem));
		var button = Add<T>(go, fields);
		if (button is AbstractGUIButton) Host.SetField(button, "_selfitem", go.GetComponent<tk2dUIItem>());
		go.SetActive(true);
		return button;
	}

	/// <summary>The backdrop popups dim, and popup prefabs at these resource paths, each a window with the default show and hide states.</summary>
	public static void Popups(params string[] paths)
	{
		Host.RegisterPrefab("BlackScreen", () => new GameObject("BlackScreen", typeof(SpriteRenderer)));
		foreach (var path in paths) Host.RegisterPrefab(path, () => Popup(path.Split('/').Last()));
	}

	public static GameObject Popup(string name)
	{
		var go = new GameObject(name, typeof(PopupWindow));
		Add<PopupWindow>(go, "_showContainer", go.GetComponent<DefaultShowContainer>(), "_hideContainer", go.GetComponent<DefaultHideContainer>());
		Add<DefaultShowContainer>(go, "_showState", new PopupDefaultShowState());
		return go;
	}

	/// <summary>A popup in front of the scene: a root, its frame, and show and hide states (from these containers) that animate the frame.</summary>
	public static GameObject Popup<TShow, THide>(string name, out GameObject frame) where TShow : AbstractPopupStateContainer where THide : AbstractPopupStateContainer
	{
		var root = Node(name);
		root.transform.position = new Vector3(0, 0, -5);
		frame = Node("Window", 0, 0, root);
		var window = root.AddComponent<PopupWindow>();
		Set(window, "_showContainer", State(root.AddComponent<TShow>(), frame), "_hideContainer", State(root.AddComponent<THide>(), frame));
		return root;
	}

	// The state's objects are the frame, its labels the frame's, its lists empty.
	static Component State(Component container, GameObject frame)
	{
		var field = container.GetType().GetField("_state", BindingFlags.Instance | BindingFlags.NonPublic);
		var state = Activator.CreateInstance(field.FieldType);
		foreach (var f in field.FieldType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			f.SetValue(state, f.FieldType == typeof(GameObject) ? frame : f.FieldType == typeof(tk2dTextMesh) ? frame.AddComponent<tk2dTextMesh>()
				: f.FieldType.IsGenericType ? Activator.CreateInstance(f.FieldType) : null);
		}
		field.SetValue(container, state);
		return container;
	}

	public static Vector2 ScreenOf(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	/// <summary>A mouse press over a world point through the main camera, and a frame.</summary>
	public static void Press(Vector3 world)
	{
		Host.MouseDown(ScreenOf(world));
		Host.Frame();
	}

	public static void Release(Vector3 world)
	{
		Host.MouseUp(ScreenOf(world));
		Host.Frame();
	}

	/// <summary>A mouse press and release over a world point through the main camera, a frame each.</summary>
	public static void Click(Vector3 world)
	{
		Press(world);
		Release(world);
	}

	public static void Click(Component target) { Click(target.transform.position); }

	/// <summary>A click raised on the named object's tk2d item itself, as in a scene without a camera.</summary>
	public static void Click(string name) { GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick(); }

	/// <summary>A press and release over a world point in one frame.</summary>
	public static void Tap(Vector3 world)
	{
		Host.MouseDown(ScreenOf(world));
		Host.MouseUp(ScreenOf(world));
		Host.Frame();
	}

	public static void Touch(Vector3 world, TouchPhase phase)
	{
		Host.SetTouches(new Touch { position = ScreenOf(world), phase = phase });
		Host.Frame();
	}

	public static void AssertNoExceptions() { Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[exception]")); }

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
