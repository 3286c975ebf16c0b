// The objects a room scene (MainScene) and its popups hold, built for the stand-in engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LevelChangerFramework;
using PopupFramework;
using Rooms;
using Tamagochi;
using Tamagochi.CharacterStates;
using UnityEngine;
using static Rooms.RoomRepairedDetail;
using static Tamagochi.TamaCharacterStateController;

public class RoomScene
{
	public GameObject World, Fixik;
	public Dictionary<RoomRepairedDetail, BrokenDetail> Details = new Dictionary<RoomRepairedDetail, BrokenDetail>();
	public List<Transform> CupWps = new List<Transform>();
	public GoToRepairItemButton GoToRepair;
	public GameObject GiftButton;

	static readonly RoomRepairedDetail[] Parts = { TableBabyMonitor, TablePendulum, TableFan };

	// Statics a launch of the app starts afresh; each reset gives back what they held before, for other tests.
	static readonly FieldInfo[] Statics = { typeof(GlobalValues).GetField("State", BindingFlags.NonPublic | BindingFlags.Static),
		typeof(BrokeItemController).GetField("_miniGameStartCounter", BindingFlags.NonPublic | BindingFlags.Static), typeof(TamaGameManager).GetField("ItemToRepair") };
	static object[] _saved;

	/// <summary>The saved data an earlier session left (none on a fresh install), and the statics the launch starts with.</summary>
	public static void Launch(bool appStartedBefore, bool roomVisited, DateTime? lastBonus = null)
	{
		if (_saved == null)
		{
			_saved = Statics.Select(f => f.GetValue(null)).ToArray();
			Host.Resetting += () => { for (int i = 0; i < Statics.Length; i++) Statics[i].SetValue(null, _saved[i]); };
		}
		PlayerPrefs.SetInt("TAMA_TUTOR_PHASE", (int)TamaTutorialPhase.phaseFreeGame);
		if (appStartedBefore) PlayerPrefs.SetInt("IS_APP_FIRST_START", 1);
		if (roomVisited) PlayerPrefs.SetInt("MainScene_SCENE_IS_FIRST_START", 1);
		if (lastBonus != null) PlayerPrefs.SetString("BONUSTIME", lastBonus.Value.ToBinary().ToString());
		Statics[0].SetValue(null, PlayerPrefs.GetInt("IS_APP_FIRST_START", 0));
		Statics[1].SetValue(null, 0);
		TamaGameManager.ItemToRepair = none;
		MapScrollStartManager.LevelToScroll = LevelID.Logo;
		Host.RegisterPrefab("BlackScreen", () => new GameObject("BlackScreen", typeof(SpriteRenderer)));
		Host.RegisterPrefab("Com/GateCamera", Scenes.BuildGate);
	}

	/// <summary>Loads MainScene as a room run by TamaSceneController, or by the older SceneContoller.</summary>
	public static RoomScene Enter(bool oldController = false)
	{
		RoomScene room = null;
		Host.RegisterScene("MainScene", () => room = new RoomScene(oldController));
		Application.LoadLevel("MainScene");
		Host.Frame();
		return room;
	}

	RoomScene(bool oldController)
	{
		Node(null, "Main Camera", 0, 0, -10).AddComponent<Camera>().tag = "MainCamera";
		Node(null, "GUICamera", 0, 0, -10).AddComponent<Camera>().tag = "GUICamera";
		World = Node(null, "World", 0);
		var move = Node(null, "RoomMove", 0, 0, 0, false);
		var mover = move.AddComponent<RoomMoveController>();
		for (int i = 0; i < Parts.Length; i++)
		{
			var go = Node(World, Parts[i].ToString(), i * 2 - 2, 0, 0, false);
			Details[Parts[i]] = Set(Button<BrokenDetail>(go), "Part", Parts[i], "_item", Node(go, "Item", 0), "_repairIcon", Node(go, "RepairIcon", 0),
				"_contour", Node(go, "Contour", 0), "_price", Node(go, "Price", 0).AddComponent<tk2dTextMesh>(), "_fireworkWP", go.transform);
			go.SetActive(true);
			Add(mover, "_brokenItemsWps", "Item", Parts[i], "Wp", Node(null, "Wp" + i, 5 - i * 2).transform);
		}
		Node(null, "Fixik", 0, -1).AddComponent<BoxCollider>().gameObject.AddComponent<FixikCollider>();
		Fixik = Node(null, "FixikModel", 0);
		var fixik = Fixik.AddComponent<Animator>();
		var pet = Node(null, "Pet", 0, 0, 0, false);
		var state = Set(pet.AddComponent<TamaCharacterStateController>(), "_boltState", new BoltState(),
			"_boredState", new BoredState(), "_defaultState", new DefaultState());
		Add(state, "_energyParams", "MinEnergy", 0, "MaxEnergy", 49, "CharState", CharacterState.Bolt);
		Add(state, "_energyParams", "MinEnergy", 50, "MaxEnergy", 999999, "CharState", CharacterState.Default);
		Add(state, "_charList", "CharacterType", AvailableCharacters.Nolik, "_char", Node(pet, "Nolik", 0));
		Add(state, "_charList", "CharacterType", AvailableCharacters.Bolt, "_char", Node(pet, "Bolt", 0));
		pet.SetActive(true);

		var gui = Node(null, "GUI", 0, 0, 0, false);
		GiftButton = Node(gui, "GiftButton", -6, 4);
		GoToRepair = Button<GoToRepairItemButton>(Node(gui, "GoToRepair", 6, 4, 0, false));
		Set(gui.AddComponent<RoomGUIController>(), "_GUIElements", new List<Transform> { GiftButton.transform },
			"_GUI", new List<GUIElement> { GiftButton.AddComponent<GUIElement>() });
		GoToRepair.gameObject.SetActive(true);
		gui.SetActive(true);

		Set(mover, "_world", World.transform, "_worldLength", -8f);
		foreach (var side in new[] { "_leftButton", "_rigthButton" })
		{
			Set(mover, side + ".UIItem", Node(move, side, 0).AddComponent<tk2dUIItem>(), side + ".Sprite", Node(move, side, 0).AddComponent<tk2dSprite>());
		}
		move.SetActive(true);

		var scene = Node(null, "Scene", 0, 0, 0, false);
		if (oldController)
		{
			for (int i = 0; i < 3; i++) CupWps.Add(Node(null, "CupWp" + i, 0, i * 3).transform);
			Set(scene.AddComponent<SceneContoller>(), "_level", LevelID.MainScene, "_fixik", fixik, "_giftButton", GiftButton, "_mapButton", scene,
				"_guiElements", new List<Transform> { gui.transform }, "_goToItemButton", GoToRepair, "_roomsWp", CupWps, "_room", World.transform);
		}
		else
		{
			Set(scene.AddComponent<GiftController>(), "_level", LevelID.MainScene, "_giftButton", GiftButton, "_mapButton", scene);
			Set(scene.AddComponent<TamaSceneController>(), "_game", scene.AddComponent<TamaGameManager>(), "_moveController", mover,
				"_playerAnimator", fixik, "_fixik", fixik, "_fixikModels", new List<GameObject> { Fixik },
				"FireworkPrefab", Host.Prefab(() => new GameObject("Firework")), "FireworkSmallPrefab", Host.Prefab(() => new GameObject("FireworkSmall")));
		}
		scene.SetActive(true);
	}

	/// <summary>Sets serialized fields, given as name/value pairs, as the scene data would.</summary>
	public static T Set<T>(T target, params object[] fields)
	{
		for (int i = 0; i < fields.Length; i += 2) Host.SetField(target, (string)fields[i], fields[i + 1]);
		return target;
	}

	public static GameObject Node(GameObject parent, string name, float x, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>A tk2d button script on an inactive object, wired to its own UI item.</summary>
	public static T Button<T>(GameObject go) where T : AbstractGUIButton
	{
		return Set(go.AddComponent<T>(), "_selfitem", go.GetComponent<tk2dUIItem>());
	}

	/// <summary>Adds to a serialized list an element of its (private) element type, fields given as name/value pairs.</summary>
	public static void Add(object target, string listField, params object[] fields)
	{
		var field = target.GetType().GetField(listField, BindingFlags.Instance | BindingFlags.NonPublic);
		var list = (IList)field.GetValue(target) ?? (IList)Activator.CreateInstance(field.FieldType);
		list.Add(Set(Activator.CreateInstance(field.FieldType.GetGenericArguments()[0]), fields));
		field.SetValue(target, list);
	}

	/// <summary>A popup prefab: a root, its frame, and show/hide states (from the given containers) that animate the frame.</summary>
	public static GameObject Popup<TShow, THide>(string name, out GameObject frame) where TShow : AbstractPopupStateContainer where THide : AbstractPopupStateContainer
	{
		var root = Node(null, name, 0, 0, -5);
		frame = Node(root, "Window", 0);
		var window = root.AddComponent<PopupWindow>();
		Host.SetField(window, "_showContainer", State(root.AddComponent<TShow>(), frame));
		Host.SetField(window, "_hideContainer", State(root.AddComponent<THide>(), frame));
		return root;
	}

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

	/// <summary>The daily bonus popup: zones of keys (0-120 degrees), energy (120-240), double energy; the winner takes every roll.</summary>
	public static void RegisterDailyBonus(DailyBonus winner)
	{
		Host.RegisterPrefab("Popups/DailyBonus", () =>
		{
			GameObject root;
			var popup = Popup<StoreShowContainer, StoreHideContainer>("DailyBonus", out root);
			var drum = Node(root, "Drum", 0);
			var result = Node(root, "Bonus", 0);
			result.transform.localScale = Vector3.zero;
			var wheel = Set(Button<DailyBonusButton>(drum), "_drum", drum, "_drumArrow", Node(drum, "Arrow", 0), "_bonus", result,
				"BonusPlaha1", Node(root, "Plate1", 0).AddComponent<tk2dSprite>(), "BonusPlaha2", Node(root, "Plate2", 0).AddComponent<tk2dSprite>());
			foreach (DailyBonus bonus in Enum.GetValues(typeof(DailyBonus)))
			{
				var icons = Node(root, bonus + "Icons", 0);
				icons.SetActive(false);
				int chance = bonus == winner ? 0 : 100, angle = (int)bonus * 120;
				Add(wheel, "_bonusZones", "Bonus", bonus, "MinChance", chance, "MaxChance", 100, "MinAngle", (float)angle, "MaxAngle", angle + 120f,
					"BonusPlaha1Color", Color.red, "BonusPlaha2Color", Color.white, "Icons", icons, "BonusCount", Node(icons, "Count", 0).AddComponent<tk2dTextMesh>());
			}
			return popup;
		});
	}

	public static RoomRepairedDetailData Data(RoomRepairedDetail part) { return RoomRepairedDetailDictionary.FindDetailByEnum(part); }

	public static void Unlock(bool broken, params RoomRepairedDetail[] parts)
	{
		foreach (var p in parts)
		{
			Data(p).Unlocked = true;
			Data(p).Broken = broken;
		}
	}

	public static T Get<T>(object target, string field) { return Host.GetField<T>(target, field); }
	public static GameObject Go(object target, string field) { return Host.GetField<GameObject>(target, field); }
	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }


}
