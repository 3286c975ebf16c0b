// The objects the lamps, catch and repair mini-game scenes and their prefabs hold. Scenes and prefabs
// are engine assets that are not in this repository; these builders stand in for them.
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com.Game;
using LampsMiniGame;
using MiniGames.CatchTheObject.Controllers;
using MiniGames.CatchTheObject.Data;
using MiniGames.CatchTheObject.Tutorial;
using MiniGames.CatchTheObject.Views;
using Newtonsoft.Json;
using ProgressBarFramework;
using ScriptableObjects.Cup;
using TutorialFramework.FlyMiniGame;
using TutorialFramework.Gestures;
using UnityEngine;
using static GameTest;

/// <summary>
/// Static builders for the lamps, catch and repair scenes. Each builder creates the camera and
/// popups, then adds components with their private fields set by name through Add, List and
/// Host.SetField. Objects are mostly built inactive and activated only after their fields are set,
/// so their components start fully wired.
/// </summary>
public static class MiniGameScenes
{
	/// <summary>
	/// A trigger box tagged DeadZone, 40 units wide, at the given y; the lamps scene puts it at -8,
	/// and falling lamps that reach it cost lives.
	/// </summary>
	static void DeadZone(float y)
	{
		var zone = Node("DeadZone", 0, y, null, typeof(BoxCollider)).GetComponent<BoxCollider>();
		zone.tag = "DeadZone";
		zone.size = new Vector3(40, 1, 1);
		zone.isTrigger = true;
	}

	/// <summary>
	/// A prefab with a TapGesture, used as the tutorials' tap and swipe hint.
	/// </summary>
	static GameObject Gesture() { return Host.Prefab(() => new GameObject("Gesture", typeof(TapGesture))); }

	/// <summary>
	/// A node with a tk2dSprite of the given alpha; lampOnSprite starts at 0, and the lamps test
	/// checks that it reaches 1 once the lamp is lit.
	/// </summary>
	static GameObject Sprite(string name, float alpha, GameObject parent = null)
	{
		var go = Node(name, 0, 0, parent);
		Add<tk2dSprite>(go).color = new Color(1, 1, 1, alpha);
		return go;
	}

	// The lamps scene; the lamps tutorial runs when it is still needed. Cups open at 2, 5 and 10 lamps.
	public static LampsGameController Lamps()
	{
		MainCamera();
		DeadZone(-8);
		Popups("Popups/Cup", "Popups/GameOver");
		// The tesla's collider starts off; the tests treat a collider that is on as the tesla
		// being in play.
		var tesla = Inactive("Tesla", 0, -10, null, typeof(BoxCollider), typeof(LampTesla));
		tesla.tag = "LampMiniGame_Tesla";
		tesla.GetComponent<BoxCollider>().enabled = false;
		tesla.SetActive(true);

		// The bomb waits at y -6 as a kinematic body, with its collider and renderer off until it
		// is launched.
		var bomb = Inactive("Bomb", 0, -6, null, typeof(BoxCollider), typeof(Rigidbody), typeof(MeshRenderer), typeof(BombObject));
		bomb.tag = "LampMiniGame_Bonus";
		bomb.GetComponent<BoxCollider>().enabled = bomb.GetComponent<MeshRenderer>().enabled = false;
		bomb.GetComponent<Rigidbody>().isKinematic = true;
		Add<BombObject>(bomb, "_bonusType", LampBonusObject.BonusType.bomb, "_explosionPrefab", Host.Prefab(() => new GameObject("Explosion")),
			"_rigidbody", bomb.GetComponent<Rigidbody>(), "_collider", bomb.GetComponent<BoxCollider>(), "_bombSprite", bomb.GetComponent<MeshRenderer>());
		bomb.SetActive(true);

		// Every energy-and-heart roll of the spawner launches the bomb.
		var spawner = Add<LampsBonusSpawner>(Inactive("Spawner"), "_energyAndHeartSpawnRate.MinDelay", 1f, "_energyAndHeartSpawnRate.MaxDelay", 2f,
			"_tesla", tesla.GetComponent<LampTesla>(), "_bomb", bomb.GetComponent<BombObject>(),
			"_keySpawnTable", new[] { new FlyMiniGame.KeyPresetBuilder.SpawnTickTable { KeyCountMax = 999, SpawnTick = 999 } });
		List(spawner, "_energyAndHeartSpawnChance", new object[] { "Bonus", LampBonusObject.BonusType.bomb, "Max", 100 });
		spawner.gameObject.SetActive(true);

		// The lamp prefab is tagged for the game and lists its look in _lamps, with the
		// lampOnSprite under that look.
		var lamp = Host.Prefab(() =>
		{
			var go = Node("Lamp", 0, 0, null, typeof(BoxCollider), typeof(Rigidbody), typeof(LampObject));
			go.tag = "LampMiniGame_Lamp";
			var look = Node("LampLook", 0, 0, null, typeof(tk2dSprite));
			Sprite("lampOnSprite", 0, look);
			Add<LampObject>(go, "_lamps", new List<GameObject> { look });
			return go;
		});
		// The lamps tutorial test finds this object by the name Input.
		var input = Node("Input", 0, 0, null, typeof(LampsInputController));
		// The energy bonus shares the bonus tag with the bomb; the tutorial's clone is found as
		// Energy(Clone).
		var energy = Host.Prefab(() =>
		{
			var go = Node("Energy", 0, 0, null, typeof(BoxCollider), typeof(LampBonusObject));
			go.tag = "LampMiniGame_Bonus";
			return go;
		});
		var tutorial = Add<LampsTutorial>(Inactive("Tutorial"), "_lampPrefab", lamp, "_bonusPrefab", energy, "_tesla", tesla.GetComponent<LampTesla>(),
			"_input", input.GetComponent<LampsInputController>(), "_tapPrefab", Gesture());
		tutorial.gameObject.SetActive(true);

		var bar = Inactive("CupBar");
		// The bar's start is at y 0 and its end at y 4, and its target moves between them as cup
		// progress grows.
		Add<MiniGameProgressBar>(bar, "_start", Node("Start", 0, 0, bar).transform, "_end", Node("End", 0, 4, bar).transform, "_progressTarget", Node("Target", 0, 0, bar).transform);
		bar.SetActive(true);
		// The cup holder is an in-memory ScriptableObject instance built from a list of values.
		var cups = ScriptableObject.CreateInstance<CupHolder>();
		cups.Cups = new[] { 2, 5, 10 }.Select(n => new Cup { ValueToOpen = n }).ToList();
		var game = Inactive("Game");
		Add<LampsGameController>(game, "_lampPrefab", lamp, "_tutorial", tutorial, "_BG", Sprite("BG", 1, game).GetComponent<tk2dSprite>(),
			"_showColor", Color.white, "_hideColor", Color.black, "_cupHolder", cups, "_cupProgressBar", bar.GetComponent<MiniGameProgressBar>());
		Add<LampsGUIController>(game, "_GUI", new List<Transform>());
		game.SetActive(true);
		return game.GetComponent<LampsGameController>();
	}

	// The catch scene: items fall from one point at x 0 onto the catcher at y -3; the list holds two items.
	public static Catch_GameController Catch()
	{
		MainCamera();
		DeadZone(-6);
		// The item data JSON is grouped by atlas, and each atlas is registered as a resource: a
		// sprite collection with one definition per sprite name, so lookups by atlas and sprite
		// name resolve.
		var text = Resources.Load<TextAsset>("CathTheObject_gameData");
		foreach (var atlas in JsonConvert.DeserializeObject<List<ItemData>>(text.text).GroupBy(d => d.AtlasName))
		{
			var collection = Host.Prefab(() => new GameObject(atlas.Key, typeof(tk2dSpriteCollectionData))).GetComponent<tk2dSpriteCollectionData>();
			collection.spriteDefinitions = atlas.Select(d => new tk2dSpriteDefinition { name = d.SpriteName }).ToArray();
			Host.RegisterResource(atlas.Key, collection);
		}
		// The data controller reads the same text asset that the atlases were built from.
		Add<Catch_DataController>(Inactive("Data"), "_textData", text).gameObject.SetActive(true);

		var spawn = Inactive("Spawner");
		// The three falling prefabs come from one builder and differ only in type; they share the
		// single spawn point at (0, 6).
		Add<Catch_SpawnController>(spawn, "_catchObjectPrefab", Falling(CatchObjectType.Object), "_energyPrefab", Falling(CatchObjectType.Energy),
			"_keyPrefab", Falling(CatchObjectType.Key), "_spawnPoints", new List<Transform> { Node("Point", 0, 6, spawn).transform });
		spawn.SetActive(true);
		Node("Input", 0, 0, null, typeof(Catch_InputController));

		// The catcher is 2 units wide at y -3, and its effect child starts inactive.
		var catcher = Inactive("Catcher", 0, -3, null, typeof(BoxCollider), typeof(CatcherView), typeof(CollisionReciever), typeof(Animator), typeof(Catch_CatcherController));
		catcher.GetComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		var effect = Node("Effect", 0, 0, catcher, typeof(ParticleSystem));
		effect.SetActive(false);
		Add<Catch_CatcherController>(catcher, "_view", catcher.GetComponent<CatcherView>(), "_reciever", catcher.GetComponent<CollisionReciever>(),
			"_animator", catcher.GetComponent<Animator>(), "_effect", effect.GetComponent<ParticleSystem>());
		catcher.SetActive(true);

		var tutorial = Inactive("Tutorial");
		// The tutorial spawns the wrong item at x 0 and the right one at x 2.5, both at y 6, and
		// moves the catcher from its start at y -3.
		Add<Catch_tutorial>(tutorial, "_incorrectItemSpawnPoint", Node("Wrong", 0, 6, tutorial).transform, "_correctItemSpawnPoint", Node("Right", 2.5f, 6, tutorial).transform,
			"_pomogatorStartPoint", Node("Start", 0, -3, tutorial).transform, "_pomogator", catcher.transform, "_swipePrefab", Gesture());
		tutorial.SetActive(true);

		// Two GUI slots with ids 0 and 1 sit at x -6 and -5 on y 4, one for each item to catch;
		// each slot's Caught node starts hidden.
		for (int i = 0; i < 2; i++)
		{
			var slot = Inactive("Slot" + i, -6 + i, 4, null, typeof(CatchObjectView), typeof(Catch_ObjectGUIController));
			var view = Add<CatchObjectView>(slot, "_spriteView", Add<tk2dSprite>(Node("Sprite", 0, 0, slot)));
			var caught = Node("Caught", 0, 0, slot);
			Add<Catch_ObjectGUIController>(slot, "_view", view, "_activeStateView", caught, "_id", i);
			caught.SetActive(false);
			slot.SetActive(true);
		}
		var reward = Inactive("Reward");
		Add<Catch_RewardController>(reward, "_keyView", RewardView(reward, CatchObjectType.Key), "_energyView", RewardView(reward, CatchObjectType.Energy));
		reward.SetActive(true);

		// The game data asks for two items, spawned every 0.5 seconds.
		var game = Add<Catch_GameController>(Inactive("Game"), "_gameData", new GameData { ItemsToCatchCapacity = 2, SpawnTime = 0.5f },
			"_catcher", catcher.GetComponent<Catch_CatcherController>(), "_tutorial", tutorial.GetComponent<Catch_tutorial>());
		game.gameObject.SetActive(true);
		return game;
	}

	/// <summary>
	/// A falling prefab named after its type; speed 4 and rotation 90 are set through a nested
	/// field path.
	/// </summary>
	static GameObject Falling(CatchObjectType type)
	{
		return Host.Prefab(() =>
		{
			var go = Node(type.ToString(), 0, 0, null, typeof(BoxCollider), typeof(CollisionReciever), typeof(Catch_ObjectController));
			var view = Add<CatchObjectView>(go, "_spriteView", Add<tk2dSprite>(Node("Sprite", 0, 0, go)));
			Add<Catch_ObjectController>(go, "_objectType", type, "_view", view, "_collisions", go.GetComponent<CollisionReciever>(),
				"_gameParams.Speed", 4f, "_gameParams.RotationSpeed", 90f);
			return go;
		});
	}

	/// <summary>
	/// A reward view named after its type plus Reward; its sprite starts fully transparent.
	/// </summary>
	static CatchRewardView RewardView(GameObject parent, CatchObjectType type)
	{
		var view = Node(type + "Reward", 0, 0, parent);
		return Add<CatchRewardView>(view, "_rewardSprite", Sprite("Sprite", 0, view).GetComponent<tk2dSprite>(),
			"_textMesh", Add<tk2dTextMesh>(Node("Text", 0, 0, view)), "_rewardType", type);
	}

	// The repair scene for the table fan: a part at (-2, 1) fixed by tool 1 and one at (2, 1) by tool 2; the tools lie at (-2, -3) and (2, -3).
	public static RepairMiniGameController Repair()
	{
		MainCamera();
		Popups();
		// The end popup shows the energy amount in a text mesh and holds a Tydysh node.
		Host.RegisterPrefab("Popups/RepairMiniGameEnd", () =>
		{
			var popup = Popup("RepairMiniGameEnd");
			Add<RepairMiniGamePopupEnd>(popup, "_energyValue", Add<tk2dTextMesh>(Node("Energy", 0, 0, popup)), "_tydysh", Node("Tydysh", 0, 0, popup));
			return popup;
		});
		Host.RegisterPrefab("RepairMiniGame/backgroundMain", () => new GameObject("Background"));
		// The statics for the repaired item and the level to return to are set before the
		// controller is activated.
		RepairMiniGameController.Item = Rooms.RoomRepairedDetail.TableFan;
		RepairMiniGameController.LevelToBack = LevelChangerFramework.LevelID.MainScene;

		var item = Host.Prefab(() =>
		{
			var fan = Node("Fan");
			Part(fan, -2, 1);
			// The second part gets x 2 and tool 2; Part always puts a part at y 1.
			Part(fan, 2, 2);
			return fan;
		});
		var tools = Host.Prefab(() =>
		{
			var set = Node("Tools");
			for (int id = 1; id <= 2; id++)
			{
				// Tool 1 is placed at x -2 and tool 2 at x 2, both at y -3, each with an animated
				// Look child.
				var tool = Node("Tool" + id, id == 1 ? -2 : 2, -3, set, typeof(BoxCollider));
				Add<BaseInstrument>(tool, "_instrumentId", id, "_animatedObj", Node("Look", 0, 0, tool, typeof(Animator)));
			}
			return set;
		});
		var storage = ScriptableObject.CreateInstance<ItemsDataStorage>();
		// The storage's private list maps TableFan to the item prefab and the tools prefab.
		Host.SetField(storage, "_itemsData", new List<ItemsPrefabsData> { new ItemsPrefabsData { Item = Rooms.RoomRepairedDetail.TableFan, ItemPrefab = item, InstrumentsPrefab = tools } });

		var game = Inactive("Game");
		var controller = Add<RepairMiniGameController>(game, "_itemsDataStorage", storage, "_itemParent", Node("Item", 0, 0, game).transform,
			"_instrumentsParent", Node("Instruments", 0, 0, game).transform, "_bgLoader", Node("BG", 0, 0, game, typeof(RepairMiniGameBGLoader)).GetComponent<RepairMiniGameBGLoader>(),
			"_instrumentsPanel", Node("Panel", 0, 0, game));
		game.SetActive(true);
		// The GUI controller is added with an empty list and activated at once.
		Add<MIniGamesGUIController>(Inactive("GUI"), "_GUI", new List<Transform>()).gameObject.SetActive(true);
		return controller;
	}

	// A broken part that the tool with the given id mends; its sprite fades out as it is mended.
	static void Part(GameObject item, float x, int toolId)
	{
		// The part is named after the tool id that mends it and placed at (x, 1).
		var part = Node("Part" + toolId, x, 1, item, typeof(BoxCollider), typeof(tk2dSprite), typeof(BrokenPartAlphaAnim));
		// The fade takes the part's own sprite to transparent white, with no sprites fading the
		// other way.
		var fade = Add<BrokenPartAlphaAnim>(part, "_sprites", new List<tk2dSprite> { part.GetComponent<tk2dSprite>() }, "_spritesRevers", new List<tk2dSprite>(),
			"_toColor", new Color(1, 1, 1, 0));
		// Each part has one action, pairing a tool id with the fade animation, and no base
		// actions.
		Add<BaseBrokenPart>(part, "Actions", new List<BrokenPartAction> { new BrokenPartAction { _instrumentId = toolId, _animation = fade } }, "_baseActions", new List<BaseBrokenPart>());
	}
}
