// The room scene (MainScene) and its popups, built for the stand-in engine: the pet with its
// animations, mood and input, the move arrows over a world holding three items, the gift and go-to-item
// buttons, the tutorial phases, and the map and daily bonus popups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Game;
using LevelChangerFramework;
using PopupFramework;
using Rooms;
using Tamagochi;
using Tamagochi.AnimationControllers;
using Tamagochi.AnimationControllers.Custom;
using Tamagochi.CharacterStates;
using UnityEngine;
using static GameTest;
using static Rooms.RoomRepairedDetail;
using static Tamagochi.TamaCharacterStateController;

public class RoomScene
{
	/// <summary>
	/// The order of these parts sets each item's x position, its map slot and its waypoint.
	/// </summary>
	public static readonly RoomRepairedDetail[] Parts = { TableBabyMonitor, TablePendulum, TableFan };
	/// <summary>
	/// Each name becomes a sound group whose one clip has the same name, which is how Played finds
	/// a sound.
	/// </summary>
	static readonly string[] SoundNames = { "Мало ключей", "Нехватает энергии", "Привет", "Тыдыщь", "Опять чтото сломалось", "Давай играть" };

	/// <summary>
	/// These are handles that tests use to tap, press or check the room.
	/// </summary>
	public GameObject World, Nolik, Bolt, Head, Torso, LeftLeg, Left, Right, Gift, Gesture;
	public Animator Pet;
	public TamaDefaultPlayerController Player;
	public GoToRepairItemButton GoToRepair;
	public Dictionary<RoomRepairedDetail, BrokenDetail> Details = new Dictionary<RoomRepairedDetail, BrokenDetail>();
	public List<Transform> CupWps;

	/// <summary>The room MainScene was last built as.</summary>
	public static RoomScene Loaded { get; private set; }

	// Statics a launch of the app starts afresh; each reset gives back what they held before, for other tests.
	static readonly FieldInfo[] Statics = { typeof(GlobalValues).GetField("State", BindingFlags.NonPublic | BindingFlags.Static),
		typeof(BrokeItemController).GetField("_miniGameStartCounter", BindingFlags.NonPublic | BindingFlags.Static), typeof(TamaGameManager).GetField("ItemToRepair") };
	/// <summary>
	/// This holds the statics' values from the first Launch, before any test changed them. Every
	/// Host reset writes them back.
	/// </summary>
	static object[] _saved;

	/// <summary>The saved data an earlier session left (none on a fresh install) with the tutorial over, and the statics the launch starts with.</summary>
	public static void Launch(bool appStartedBefore = false, bool roomVisited = true, DateTime? lastBonus = null)
	{
		// Only the first Launch takes the snapshot and subscribes, so the restore handler is added
		// once.
		if (_saved == null)
		{
			_saved = Statics.Select(f => f.GetValue(null)).ToArray();
			Host.Resetting += () => { for (int i = 0; i < Statics.Length; i++) Statics[i].SetValue(null, _saved[i]); };
		}
		// The free-game phase marks the tutorial as finished.
		PlayerPrefs.SetInt("TAMA_TUTOR_PHASE", (int)TamaTutorialPhase.phaseFreeGame);
		// Each flag is written only when it is true. An absent key reads as the default given when
		// it is read.
		if (appStartedBefore) PlayerPrefs.SetInt("IS_APP_FIRST_START", 1);
		if (roomVisited) PlayerPrefs.SetInt("MainScene_SCENE_IS_FIRST_START", 1);
		// The date is stored as its ToBinary long written as a string.
		if (lastBonus != null) PlayerPrefs.SetString("BONUSTIME", lastBonus.Value.ToBinary().ToString());
		// GlobalValues.State takes the first-start flag read back from prefs, or 0 when the key is
		// absent.
		Statics[0].SetValue(null, PlayerPrefs.GetInt("IS_APP_FIRST_START", 0));
		// The mini-game start counter begins at 0.
		Statics[1].SetValue(null, 0);
		TamaGameManager.ItemToRepair = none;
		MapScrollStartManager.LevelToScroll = LevelID.Logo;
		SpecialMovesService.ChangeParams(LevelID.Logo);
	}

	/// <summary>Loads MainScene as a room run by TamaSceneController, or by the older SceneContoller, with what extra adds; the scenes it leads to are stand-ins.</summary>
	public static RoomScene Enter(bool oldController = false, Action extra = null)
	{
		// Each scene the room can lead to is registered as a single empty object named after that
		// scene.
		foreach (var name in new[] { "DeviceScene", "ShipScene", "Fly" }) Host.RegisterScene(name, () => new GameObject(name));
		Host.RegisterScene("RepairMiniGame", () =>
		{
			MainCamera();
			Button<RepairMiniGameBackButton>("Back", -7, 4);
		});
		Host.RegisterPrefab("Com/GateCamera", Scenes.BuildGate);
		Popups();
		Host.RegisterPrefab("Popups/Map", Map);
		// The constructor runs inside Load, so Loaded is set by the time Load returns.
		Load("MainScene", () => Loaded = new RoomScene(oldController, extra));
		return Loaded;
	}

	RoomScene(bool oldController, Action extra)
	{
		MainCamera();
		// The GUI camera is found by its tag.
		Node("GUICamera", 0, 0, null, typeof(Camera)).tag = "GUICamera";
		var root = Inactive("Room");
		// Each clip is 44100 mono samples at 44100 Hz, which is one second.
		List(Add<SceneSoundManager>(Node("Sounds", 0, 0, root)), "_groups", SoundNames.Select(n => new object[]
			{ "Name", n, "Clips", new List<AudioClip> { AudioClip.Create(n, 44100, 1, 44100, false) } }).ToArray());

		World = Node("World", 0, 0, root);
		foreach (var part in Parts)
		{
			// Details grows with each part, so the x positions are 3, 5 and 7.
			var detail = Button<BrokenDetail>(part.ToString(), 3 + 2 * Details.Count, 1, World, "Part", part);
			var go = detail.gameObject;
			Details[part] = Set(detail, "_item", Node("Item", 0, 0, go), "_repairIcon", Node("RepairIcon", 0, 0, go), "_contour", Node("Contour", 0, 0, go),
				"_price", Add<tk2dTextMesh>(Node("Price", 0, 0, go)), "_fireworkWP", go.transform);
		}
		Node("FixikCollider", 20, 20, root, typeof(BoxCollider), typeof(FixikCollider));

		var fixik = Node("Fixik", 0, 0, root);
		// The pet object carries the "Player" tag.
		fixik.tag = "Player";
		Pet = Add<Animator>(fixik);
		Nolik = Node("Nolik", 0, 0, fixik);
		Bolt = Node("Bolt", 0, 0, fixik);
		// Bolt starts hidden, and the mood controller shows it in the low-energy band.
		Bolt.SetActive(false);
		Head = Part("Head", 0, 1.5f, BodyPart.Head);
		Torso = Part("Torso", 0, 0, BodyPart.Torso);
		LeftLeg = Part("LeftLeg", -1, -1.5f, BodyPart.LeftLeg);
		Node("Input", 0, 0, root, typeof(TamaInputController));

		var player = Node("Player", 0, 0, root);
		// The phone special has id 1, lasts 3 seconds and cannot be cancelled, so
		// ShowSpecialAnimation(1) plays it and locks the room. The clean special has id 0.
		var specials = Add<TamaSpecialsMainScene>(player, "_cleanState._triggerName", "Clean", "_cleanState._id", 0, "_phoneState._triggerName", "Phone",
			"_phoneState._id", 1, "_phoneState._animTime", 3f, "_phoneState._canCancel", false, "_phoneState._sounds", new List<TamaAnimSoundContainer>(),
			"_phoneState._player", Pet, "_phoneState._phone", Node("Phone", 0, 0, fixik));
		// The stomach controller gets a lock of 1, so it is the one animation here that cannot be
		// cancelled.
		Player = Add<TamaDefaultPlayerController>(player, "_headController", Anim(player, 0, "HeadTap0", "HeadTap1"),
			"_stomachController", Anim(player, 1, "Stomach0"), "_leftLegController", Anim(player, 0, "LeftLeg0"),
			"_jumpController", Anim(player, 0, "Jump0"), "_crouchController", Anim(player, 0, "Crouch0"),
			"_leftMoveController", Anim(player, 0, "MoveLeft0"), "_rightMoveController", Anim(player, 0, "MoveRight0"),
			"_stopStateController", Anim(player, 0, "StopMove0"), "_specialsController", specials);

		var mood = Add<TamaCharacterStateController>(Node("Mood", 0, 0, root), "_boltState", new BoltState(), "_boredState", new BoredState(), "_defaultState", new DefaultState());
		// The energy bands are 0-99 for Bolt, 100-299 for Bored and 300 and up for Default. For
		// example, 120 gives Bored.
		List(mood, "_energyParams", Band(0, 99, CharacterState.Bolt), Band(100, 299, CharacterState.Bored), Band(300, 999999, CharacterState.Default));
		List(mood, "_charList", new object[] { "CharacterType", AvailableCharacters.Nolik, "_char", Nolik }, new object[] { "CharacterType", AvailableCharacters.Bolt, "_char", Bolt });

		// The world can move between 0 and -8, and arrows are ignored for the first 0.5 seconds.
		var move = Add<RoomMoveController>(Node("Move", 0, 0, root), "_world", World.transform, "_worldLength", -8f, "_startSceneAnimTime", 0.5f,
			"_defaultButtonColor", Color.white, "_pressedButtonColor", new Color(0.5f, 0.5f, 0.5f, 1));
		// "_rigthButton" is the field name as the controller declares it.
		Left = Arrow(move, "_leftButton", "Left", -7, RoomMoveController.MoveDirection.left);
		Right = Arrow(move, "_rigthButton", "Right", 7, RoomMoveController.MoveDirection.right);
		// The waypoints for parts 0, 1 and 2 sit at x = 5, 3 and 1.
		List(move, "_brokenItemsWps", Parts.Select((p, i) => new object[] { "Item", p, "Wp", Node("Wp" + i, 5 - 2 * i, 0, root).transform }).ToArray());

		var gift = Button<GiftButton>("Gift", 7, 4, root);
		Gift = gift.gameObject;
		Set(gift, "_button", Gift, "_buttonCross", Add<tk2dSprite>(Node("Cross", 0, 0, Gift)));
		GoToRepair = Button<GoToRepairItemButton>("GoToItem", -7, 4, root);
		var mapButton = Node("MapButton", 0, 0, root);
		Add<RoomGUIController>(Node("GUI", 0, 0, root), "_GUIElements", new List<Transform>(),
			"_GUI", new List<GUIElement> { Left.GetComponent<GUIElement>(), Right.GetComponent<GUIElement>(), gift });

		Gesture = Node("Gesture", 9, 9, root);
		Gesture.SetActive(false);
		var tutor = Add<TamaTutorialManager>(Node("Tutor", 0, 0, root), "_tutorialGesture", Gesture);
		// Each target's index is its tutorial phase. Phase 5 has no target, so its action gets
		// null for both the GUI element and the gesture waypoint.
		var targets = new[] { Torso, Head, Left, Right, Gift, null, Details[TableBabyMonitor].gameObject };
		List(tutor, "_phases", targets.Select((t, i) => new object[] { "Phase", (TamaTutorialPhase)i, "TutorAction", Add<TamaTutorialPhaseAction>(Node("Phase" + i, 0, 0, root),
			"_guiObj", t == null ? null : t.GetComponent<GUIElement>(), "_tutorialGestureWp", t == null ? null : t.transform) }).ToArray());

		var scene = Node("Scene", 0, 0, root);
		// The three cup waypoints are at y 0, 3 and 6.
		CupWps = Enumerable.Range(0, 3).Select(i => Node("CupWp" + i, 0, i * 3, root).transform).ToList();
		if (oldController)
		{
			// The older controller takes the gift, map and go-to-item buttons and the waypoints
			// directly.
			Add<SceneContoller>(scene, "_level", LevelID.MainScene, "_fixik", Pet, "_giftButton", Gift, "_mapButton", mapButton,
				"_guiElements", new List<Transform> { Gift.transform }, "_goToItemButton", GoToRepair, "_roomsWp", CupWps, "_room", World.transform);
		}
		else
		{
			Add<GiftController>(scene, "_level", LevelID.MainScene, "_giftButton", Gift, "_mapButton", mapButton);
			Add<TamaSceneController>(scene, "_playerAnimator", Pet, "_anmationController", Player, "_tutor", tutor,
				"_game", Add<TamaGameManager>(scene, "_world", World.transform, "_roomsWp", CupWps),
				"_moveController", move, "_fixik", Pet, "_fixikModels", new List<GameObject> { fixik },
				"FireworkPrefab", Host.Prefab(() => new GameObject("Firework")), "FireworkSmallPrefab", Host.Prefab(() => new GameObject("FireworkSmall")));
		}
		root.SetActive(true);
		// extra runs after activation, so it sees the room already woken.
		if (extra != null) extra();
	}

	private GameObject Part(string name, float x, float y, BodyPart part)
	{
		// Body parts are children of the pet, each with a BoxCollider and the "BodyPart" tag.
		var go = Node(name, x, y, Pet.gameObject, typeof(BoxCollider));
		go.tag = "BodyPart";
		Add<TamaFixikBodyPart>(go, "_part", part);
		return go;
	}

	/// <summary>
	/// This builds name and value pairs for one energy band, for List to fill an element.
	/// </summary>
	private static object[] Band(int min, int max, CharacterState state)
	{
		return new object[] { "MinEnergy", min, "MaxEnergy", max, "CharState", state };
	}

	/// <summary>An animation controller whose states set these triggers; a lock time above 0 makes them not cancelable.</summary>
	private TamaDefaultAnimationController Anim(GameObject go, float lockTime, params string[] triggers)
	{
		var c = go.AddComponent<TamaDefaultAnimationController>();
		// Each trigger gets its index as its id, so "HeadTap0" has id 0 and "HeadTap1" has id 1.
		// All of them play on the shared Pet animator.
		List(c, "_States", triggers.Select((t, i) => new object[] { "_triggerName", t, "_id", i, "_animTime", lockTime, "_canCancel", lockTime == 0,
			"_sounds", new List<TamaAnimSoundContainer>(), "_player", Pet }).ToArray());
		return c;
	}

	// A move arrow: a GUI button whose holding moves the world 0.1 a frame.
	private static GameObject Arrow(RoomMoveController move, string field, string name, float x, RoomMoveController.MoveDirection direction)
	{
		// The arrow's parent is the move controller's parent, which is the room root.
		var arrow = Button<GUIElement>(name, x, -4, move.transform.parent.gameObject).gameObject;
		// The dotted names fill the fields of the button entry named by field.
		Set(move, field + ".UIItem", arrow.GetComponent<tk2dUIItem>(), field + ".Direction", direction, field + ".Speed", 0.1f, field + ".Sprite", Add<tk2dSprite>(arrow));
		return arrow;
	}

	/// <summary>A press on the pet dragged by dy pixels, then released.</summary>
	public void Swipe(float dy)
	{
		Press(Torso.transform.position);
		// The drag adds dy in screen space to the torso's screen point.
		var to = ScreenOf(Torso.transform.position) + new Vector2(0, dy);
		Host.MouseMove(to);
		// Frames are run after the move and after the release, so each is handled on its own
		// frame.
		Host.Frame();
		Host.MouseUp(to);
		Host.Frame();
	}

	public static bool Played(string sound)
	{
		// This matches by clip name, which relies on each clip being named after its sound.
		return UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.clip.name == sound);
	}

	// The map: a slot for each item (8 apart down the scrolled content), then the ship and device rooms.
	static GameObject Map()
	{
		GameObject frame;
		var root = Popup<MapShowContainer, MapHideContainer>("Map", out frame);
		var content = Node("Content", 0, 0, frame);
		var slots = Parts.Select((part, i) =>
		{
			// The slots are 8 apart, at y 0, -8 and -16.
			var slot = Node(part + "Slot", 0, i * -8f, content);
			return Set(slot.AddComponent<MapPopupButton>(), "ItemType", part, "_giftGO", Node("Gift", 0, 0, slot), "_itemGO", Node("Item", 0, 0, slot),
				"_repairIconGO", Node("Repair", 0, 0, slot), "_priceGO", Node("Price", 0, 0, slot), "_energyPrice", slot.AddComponent<tk2dTextMesh>());
		}).ToList();
		var area = Add<ScrollableArea>(Node("Area", 0, 0, frame), "_scrollContainer", content.transform, "_scrollBorderY", 30f, "_buttons", new List<ScrollableAreaButton>(slots));
		var star = Node("RoomStar", 0, 0, frame);
		star.SetActive(false);
		Add<MapScrollStartManager>(root, "_gifts", slots, "_scrollableArea", area, "_blackLine", star, "_roomStarAnim", star,
			"_ship", Node("Ship", 1, -27, content).transform, "_device", Node("Device", -1, -10.8f, content).transform);
		return root;
	}

	/// <summary>The daily bonus popup: zones of keys (0-120 degrees), energy (120-240), double energy; the winner takes every roll.</summary>
	public static void RegisterDailyBonus(DailyBonus winner)
	{
		Host.RegisterPrefab("Popups/DailyBonus", () =>
		{
			GameObject frame;
			var popup = Popup<StoreShowContainer, StoreHideContainer>("DailyBonus", out frame);
			var wheel = Button<DailyBonusButton>("Drum", 0, 0, frame);
			var result = Node("Bonus", 0, 0, frame);
			// The result starts at zero scale, hidden until it is scaled up.
			result.transform.localScale = Vector3.zero;
			Set(wheel, "_drum", wheel.gameObject, "_drumArrow", Node("Arrow", 0, 0, wheel.gameObject), "_bonus", result,
				"BonusPlaha1", Add<tk2dSprite>(Node("Plate1", 0, 0, frame)), "BonusPlaha2", Add<tk2dSprite>(Node("Plate2", 0, 0, frame)));
			List(wheel, "_bonusZones", Enum.GetValues(typeof(DailyBonus)).Cast<DailyBonus>().Select(bonus =>
			{
				var icons = Node(bonus + "Icons", 0, 0, frame);
				icons.SetActive(false);
				// The winner gets a chance range of 0-100 and every other zone gets 100-100, so
				// each roll lands on the winner. Each zone's angle is its enum value times 120, so
				// a value of 1 spans 120 to 240 degrees.
				int chance = bonus == winner ? 0 : 100, angle = (int)bonus * 120;
				return new object[] { "Bonus", bonus, "MinChance", chance, "MaxChance", 100, "MinAngle", (float)angle, "MaxAngle", angle + 120f,
					"BonusPlaha1Color", Color.red, "BonusPlaha2Color", Color.white, "Icons", icons, "BonusCount", Add<tk2dTextMesh>(Node("Count", 0, 0, icons)) };
			}).ToArray());
			return popup;
		});
	}

	public static RoomRepairedDetailData Data(RoomRepairedDetail part) { return RoomRepairedDetailDictionary.FindDetailByEnum(part); }

	public static void Unlock(bool broken, params RoomRepairedDetail[] parts)
	{
		foreach (var p in parts)
		{
			Data(p).Unlocked = true;
			// Every given part is unlocked and set to the same broken state.
			Data(p).Broken = broken;
		}
	}
}
