// The objects a room scene and its map popup hold, built on the stand-in engine for the unlock, room
// move, pet and room tutorial tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LevelChangerFramework;
using PopupFramework;
using Assets.Scripts.Com.Game;
using Rooms;
using Tamagochi;
using Tamagochi.AnimationControllers;
using Tamagochi.AnimationControllers.Custom;
using Tamagochi.CharacterStates;
using UnityEngine;

public static class PetRoom
{
	public static readonly string[] SoundNames = { "Мало ключей", "Нехватает энергии", "Привет", "Тыдыщь", "Опять чтото сломалось", "Давай играть" };

	public static GameObject Root, World, Left, Right, Gift, Detail, Nolik, Bolt, Head, Torso, LeftLeg, Gesture;
	public static Animator Pet;
	public static TamaDefaultPlayerController Player;

	/// <summary>Registers the gate, the scenes a room leads to and MainScene built by build; loads MainScene.</summary>
	public static void Load(Action build)
	{
		TamaGameManager.ItemToRepair = RoomRepairedDetail.none;
		PlayerPrefs.SetInt("MainScene_SCENE_IS_FIRST_START", 1);
		Scenes.RegisterStart();
		foreach (var name in new[] { "DeviceScene", "ShipScene", "Fly", "RepairMiniGame" })
			Host.RegisterScene(name, () => new GameObject(name));
		Host.RegisterScene("MainScene", Scene(build));
		Application.LoadLevel("MainScene");
		Host.Frame();
	}

	/// <summary>A scene builder: a camera, the sound groups and what build adds, woken together.</summary>
	public static Action Scene(Action build)
	{
		return () =>
		{
			Root = new GameObject("Scene");
			Root.SetActive(false);
			Obj("Camera", 0, 0, -100).AddComponent<Camera>().tag = "MainCamera";
			List(Add<SceneSoundManager>(Obj("Sounds")), "_groups", SoundNames.Select(n => new object[]
				{ "Name", n, "Clips", new List<AudioClip> { AudioClip.Create(n, 44100, 1, 44100, false) } }).ToArray());
			build();
			Root.SetActive(true);
		};
	}

	public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.transform.SetParent((parent ?? Root).transform);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>Adds a component and sets its serialized fields from name, value pairs.</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		var c = go.GetComponent<T>() ?? go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) Host.SetField(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	/// <summary>A tk2d button: item, collider, sprite and the given component, its item field set.</summary>
	public static T Button<T>(string name, float x, float y, float z = 0, GameObject parent = null, params object[] fields) where T : Component
	{
		var go = Obj(name, x, y, z, parent);
		Add<tk2dSprite>(go);
		Add<BoxCollider>(go);
		Add<tk2dUIItem>(go);
		var c = Add<T>(go, fields);
		if (c is AbstractGUIButton) Host.SetField(c, "_selfitem", go.GetComponent<tk2dUIItem>());
		return c;
	}

	/// <summary>Sets a serialized list field to new elements of its element type, each from name, value pairs.</summary>
	public static void List(object target, string field, params object[][] items)
	{
		var f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		var list = (IList)Activator.CreateInstance(f.FieldType);
		foreach (var item in items)
		{
			var element = Activator.CreateInstance(f.FieldType.GetGenericArguments()[0], true);
			for (int i = 0; i < item.Length; i += 2) Host.SetField(element, (string)item[i], item[i + 1]);
			list.Add(element);
		}
		f.SetValue(target, list);
	}

	public static Vector2 ScreenOf(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }
	public static void Down(GameObject go) { Host.MouseDown(ScreenOf(go)); Host.Frame(); }
	public static void Up(GameObject go) { Host.MouseUp(ScreenOf(go)); Host.Frame(); }

	/// <summary>A press on the pet dragged by dy pixels, then released.</summary>
	public static void Swipe(float dy)
	{
		Down(Torso);
		Host.MouseMove(ScreenOf(Torso) + new Vector2(0, dy));
		Host.Frame();
		Host.MouseUp(ScreenOf(Torso) + new Vector2(0, dy));
		Host.Frame();
	}

	public static bool Played(string sound)
	{
		return UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.clip.name == sound);
	}

	/// <summary>
	/// The room: pet with its animation, mood and input controllers, move arrows over a world holding
	/// the baby monitor, gift and go-to-item buttons, the tutorial phases and the map popup.
	/// </summary>
	public static void Room()
	{
		Host.RegisterScene("RepairMiniGame", Scene(() => Button<RepairMiniGameBackButton>("Back", -7, 4)));
		Host.RegisterPrefab("BlackScreen", () => new GameObject("BlackScreen", typeof(SpriteRenderer)));
		Host.RegisterPrefab("Popups/Map", MapPopup);
		Obj("GUICamera").AddComponent<Camera>().tag = "GUICamera";

		World = Obj("World");
		Detail = Button<BrokenDetail>("BabyMonitor", 3, 1, 0, World, "Part", RoomRepairedDetail.TableBabyMonitor,
			"_item", Obj("Item", 0, 0, 0, World), "_repairIcon", Obj("RepairIcon", 0, 0, 0, World), "_contour", Obj("Contour", 0, 0, 0, World),
			"_price", Add<tk2dTextMesh>(Obj("Price", 0, 0, 0, World)), "_fireworkWP", World.transform).gameObject;
		Add<BoxCollider>(Obj("FixikCollider", 20, 20)).gameObject.AddComponent<FixikCollider>();

		var fixik = Obj("Fixik");
		fixik.tag = "Player";
		Pet = Add<Animator>(fixik);
		Nolik = Obj("Nolik", 0, 0, 0, fixik);
		Bolt = Obj("Bolt", 0, 0, 0, fixik);
		Bolt.SetActive(false);
		Head = Part("Head", 0, 1.5f, BodyPart.Head);
		Torso = Part("Torso", 0, 0, BodyPart.Torso);
		LeftLeg = Part("LeftLeg", -1, -1.5f, BodyPart.LeftLeg);
		Add<TamaInputController>(Obj("Input"));

		var player = Obj("Player");
		var specials = Add<TamaSpecialsMainScene>(player, "_cleanState._triggerName", "Clean", "_cleanState._id", 0, "_phoneState._triggerName", "Phone",
			"_phoneState._id", 1, "_phoneState._animTime", 3f, "_phoneState._canCancel", false, "_phoneState._sounds", new List<TamaAnimSoundContainer>(),
			"_phoneState._player", Pet, "_phoneState._phone", Obj("Phone", 0, 0, 0, fixik));
		Player = Add<TamaDefaultPlayerController>(player, "_headController", Anim(player, 0, "HeadTap0", "HeadTap1"),
			"_stomachController", Anim(player, 1, "Stomach0"), "_leftLegController", Anim(player, 0, "LeftLeg0"),
			"_jumpController", Anim(player, 0, "Jump0"), "_crouchController", Anim(player, 0, "Crouch0"),
			"_leftMoveController", Anim(player, 0, "MoveLeft0"), "_rightMoveController", Anim(player, 0, "MoveRight0"),
			"_stopStateController", Anim(player, 0, "StopMove0"), "_specialsController", specials);

		var mood = Add<TamaCharacterStateController>(Obj("Mood"), "_boltState", new BoltState(), "_boredState", new BoredState(), "_defaultState", new DefaultState());
		List(mood, "_energyParams", Band(0, 99, TamaCharacterStateController.CharacterState.Bolt),
			Band(100, 299, TamaCharacterStateController.CharacterState.Bored), Band(300, 999999, TamaCharacterStateController.CharacterState.Default));
		List(mood, "_charList", new object[] { "CharacterType", TamaCharacterStateController.AvailableCharacters.Nolik, "_char", Nolik },
			new object[] { "CharacterType", TamaCharacterStateController.AvailableCharacters.Bolt, "_char", Bolt });

		var wp = Obj("MonitorWp");
		var move = Add<RoomMoveController>(Obj("Move"), "_world", World.transform, "_startSceneAnimTime", 0.5f, "_defaultButtonColor", Color.white, "_pressedButtonColor", new Color(0.5f, 0.5f, 0.5f, 1),
			"_leftButton.UIItem", Arrow(ref Left, "Left", -7), "_leftButton.Direction", RoomMoveController.MoveDirection.left, "_leftButton.Speed", 0.1f, "_leftButton.Sprite", Left.GetComponent<tk2dSprite>(),
			"_rigthButton.UIItem", Arrow(ref Right, "Right", 7), "_rigthButton.Direction", RoomMoveController.MoveDirection.right, "_rigthButton.Speed", 0.1f, "_rigthButton.Sprite", Right.GetComponent<tk2dSprite>());
		List(move, "_brokenItemsWps", new object[] { "Item", RoomRepairedDetail.TableBabyMonitor, "Wp", wp.transform });

		var gift = Button<GiftButton>("Gift", 7, 4);
		Gift = gift.gameObject;
		Add<GiftButton>(Gift, "_button", Gift, "_buttonCross", Add<tk2dSprite>(Obj("Cross", 0, 0, 0, Gift)));
		Button<GoToRepairItemButton>("GoToItem", -7, 4);
		Add<GiftController>(Obj("Gifts"), "_level", LevelID.MainScene, "_giftButton", Gift, "_mapButton", Obj("MapButton"));
		var gui = Add<RoomGUIController>(Obj("GUI"), "_GUIElements", new List<Transform>());
		Host.SetField(gui, "_GUI", new List<GUIElement> { Left.GetComponent<GUIElement>(), Right.GetComponent<GUIElement>(), gift });

		Gesture = Obj("Gesture", 9, 9);
		Gesture.SetActive(false);
		var tutor = Add<TamaTutorialManager>(Obj("Tutor"), "_tutorialGesture", Gesture);
		var targets = new[] { Torso, Head, Left, Right, Gift, null, Detail };
		List(tutor, "_phases", targets.Select((t, i) => new object[] { "Phase", (TamaTutorialPhase)i, "TutorAction", Add<TamaTutorialPhaseAction>(Obj("Phase" + i),
			"_guiObj", t == null ? null : t.GetComponent<GUIElement>(), "_tutorialGestureWp", t == null ? null : t.transform) }).ToArray());

		Add<TamaSceneController>(Obj("Scene"), "_playerAnimator", Pet, "_anmationController", Player, "_tutor", tutor, "_game", Add<TamaGameManager>(Obj("Game")),
			"_moveController", move, "_fixik", Pet, "_fixikModels", new List<GameObject> { Nolik, Bolt }, "FireworkPrefab", Host.Prefab(() => new GameObject("Firework")));
	}

	private static GameObject Part(string name, float x, float y, BodyPart part)
	{
		var go = Obj(name, x, y, 0, Pet.gameObject);
		go.tag = "BodyPart";
		Add<BoxCollider>(go);
		Add<TamaFixikBodyPart>(go, "_part", part);
		return go;
	}

	private static object[] Band(int min, int max, TamaCharacterStateController.CharacterState state)
	{
		return new object[] { "MinEnergy", min, "MaxEnergy", max, "CharState", state };
	}

	/// <summary>An animation controller whose states set these triggers; a lock time above 0 makes them not cancelable.</summary>
	private static TamaDefaultAnimationController Anim(GameObject go, float lockTime, params string[] triggers)
	{
		var c = go.AddComponent<TamaDefaultAnimationController>();
		List(c, "_States", triggers.Select((t, i) => new object[] { "_triggerName", t, "_id", i, "_animTime", lockTime, "_canCancel", lockTime == 0,
			"_sounds", new List<TamaAnimSoundContainer>(), "_player", Pet }).ToArray());
		return c;
	}

	private static tk2dUIItem Arrow(ref GameObject arrow, string name, float x)
	{
		arrow = Button<GUIElement>(name, x, -4).gameObject;
		return arrow.GetComponent<tk2dUIItem>();
	}

	private static GameObject MapPopup()
	{
		var map = new GameObject("Map");
		map.transform.position = new Vector3(0, 0, -90);
		var window = new GameObject("Window");
		window.transform.SetParent(map.transform, false);
		var none = new List<Transform>();
		Func<string, GameObject> child = n => Obj(n, 0, 0, 0, window);
		Add<PopupWindow>(map, "_showContainer", Add<MapShowContainer>(map, "_state._toShow", none, "_state._anchors", new List<tk2dCameraAnchor>(), "_state._popupWindow", window),
			"_hideContainer", Add<MapHideContainer>(map, "_state._toHide", none, "_state._popupWindow", window));
		Button<MapPopupButton>("MonitorSlot", 0, 0, 0, window, "ItemType", RoomRepairedDetail.TableBabyMonitor, "_energyPrice", Add<tk2dTextMesh>(child("EnergyPrice")),
			"_giftGO", child("GiftGO"), "_itemGO", child("ItemGO"), "_repairIconGO", child("RepairGO"), "_priceGO", child("PriceGO"));
		return map;
	}
}
