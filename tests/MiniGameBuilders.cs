// The objects the lamps, catch and repair mini-game scenes and their prefabs hold. Scenes and prefabs
// are engine assets that are not in this repository; these builders stand in for them.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com.Game;
using LampsMiniGame;
using MiniGames.CatchTheObject.Controllers;
using MiniGames.CatchTheObject.Data;
using MiniGames.CatchTheObject.Tutorial;
using MiniGames.CatchTheObject.Views;
using Newtonsoft.Json;
using PopupFramework;
using ProgressBarFramework;
using ScriptableObjects.Cup;
using TutorialFramework.FlyMiniGame;
using TutorialFramework.Gestures;
using UnityEngine;
using Xunit;

public static class MiniGameScenes
{
	// An inactive object (so Awake waits for its fields) at x, y.
	public static GameObject Obj(string name, float x, float y, params Type[] components)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		foreach (var type in components) go.AddComponent(type);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	public static T Set<T>(GameObject go, params object[] fields) where T : Component
	{
		var target = go.GetComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) Host.SetField(target, (string)fields[i], fields[i + 1]);
		return target;
	}

	public static GameObject Child(GameObject parent, GameObject child)
	{
		child.transform.SetParent(parent.transform, false);
		child.SetActive(true);
		return child;
	}

	public static void Camera()
	{
		var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -10);
	}

	public static void DeadZone(float y)
	{
		var zone = new GameObject("DeadZone") { tag = "DeadZone" }.AddComponent<BoxCollider>();
		zone.transform.position = new Vector3(0, y, 0);
		zone.size = new Vector3(40, 1, 1);
		zone.isTrigger = true;
	}

	// Popup prefabs at their resource paths (a window with the default states) and the popups' black screen.
	public static void Popups(params string[] paths)
	{
		Host.RegisterPrefab("BlackScreen", () => new GameObject("BlackScreen", typeof(SpriteRenderer)));
		foreach (var path in paths) Host.RegisterPrefab(path, () => Popup(path.Split('/').Last()));
	}

	public static GameObject Popup(string name)
	{
		var go = new GameObject(name, typeof(PopupWindow));
		Set<PopupWindow>(go, "_showContainer", go.GetComponent<DefaultShowContainer>(), "_hideContainer", go.GetComponent<DefaultHideContainer>());
		Set<DefaultShowContainer>(go, "_showState", new PopupDefaultShowState());
		return go;
	}

	// A tap (press and release in one frame) on a world point.
	public static void Tap(Vector3 world)
	{
		var screen = UnityEngine.Camera.main.WorldToScreenPoint(world);
		Host.MouseDown(screen);
		Host.MouseUp(screen);
		Host.Frame();
	}

	public static void Touch(Vector3 world, TouchPhase phase)
	{
		Host.SetTouches(new Touch { position = UnityEngine.Camera.main.WorldToScreenPoint(world), phase = phase });
		Host.Frame();
	}


	static GameObject Gesture() { return Host.Prefab(() => new GameObject("Gesture", typeof(TapGesture))); }

	static GameObject Sprite(string name, float alpha)
	{
		var go = Obj(name, 0, 0, typeof(tk2dSprite));
		go.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
		return go;
	}

	// The lamps scene; the lamps tutorial runs when it is still needed. Cups open at 2, 5 and 10 lamps.
	public static LampsGameController Lamps()
	{
		Camera();
		DeadZone(-8);
		Popups("Popups/Cup", "Popups/GameOver");
		var tesla = Obj("Tesla", 0, -10, typeof(BoxCollider), typeof(LampTesla));
		tesla.tag = "LampMiniGame_Tesla";
		tesla.GetComponent<BoxCollider>().enabled = false;
		tesla.SetActive(true);

		var bomb = Obj("Bomb", 0, -6, typeof(BoxCollider), typeof(Rigidbody), typeof(MeshRenderer), typeof(BombObject));
		bomb.tag = "LampMiniGame_Bonus";
		bomb.GetComponent<BoxCollider>().enabled = bomb.GetComponent<MeshRenderer>().enabled = false;
		bomb.GetComponent<Rigidbody>().isKinematic = true;
		Set<BombObject>(bomb, "_bonusType", LampBonusObject.BonusType.bomb, "_explosionPrefab", Host.Prefab(() => new GameObject("Explosion")),
			"_rigidbody", bomb.GetComponent<Rigidbody>(), "_collider", bomb.GetComponent<BoxCollider>(), "_bombSprite", bomb.GetComponent<MeshRenderer>());
		bomb.SetActive(true);

		// Every energy-and-heart roll of the spawner launches the bomb.
		var chances = typeof(LampsBonusSpawner).GetField("_energyAndHeartSpawnChance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).FieldType;
		var spawner = Obj("Spawner", 0, 0, typeof(LampsBonusSpawner));
		Set<LampsBonusSpawner>(spawner, "_energyAndHeartSpawnRate.MinDelay", 1f, "_energyAndHeartSpawnRate.MaxDelay", 2f,
			"_energyAndHeartSpawnChance", JsonConvert.DeserializeObject("[{ Bonus: 'bomb', Max: 100 }]", chances), "_tesla", tesla.GetComponent<LampTesla>(), "_bomb", bomb.GetComponent<BombObject>(),
			"_keySpawnTable", new[] { new FlyMiniGame.KeyPresetBuilder.SpawnTickTable { KeyCountMax = 999, SpawnTick = 999 } });
		spawner.SetActive(true);

		var lamp = Host.Prefab(() =>
		{
			var go = Obj("Lamp", 0, 0, typeof(BoxCollider), typeof(Rigidbody), typeof(LampObject));
			go.tag = "LampMiniGame_Lamp";
			var look = Obj("LampLook", 0, 0, typeof(tk2dSprite));
			Child(look, Sprite("lampOnSprite", 0));
			look.SetActive(true);
			Set<LampObject>(go, "_lamps", new List<GameObject> { look });
			go.SetActive(true);
			return go;
		});
		var input = Obj("Input", 0, 0, typeof(LampsInputController));
		input.SetActive(true);
		var tutorial = Obj("Tutorial", 0, 0, typeof(LampsTutorial));
		var energy = Host.Prefab(() =>
		{
			var go = Obj("Energy", 0, 0, typeof(BoxCollider), typeof(LampBonusObject));
			go.tag = "LampMiniGame_Bonus";
			go.SetActive(true);
			return go;
		});
		Set<LampsTutorial>(tutorial, "_lampPrefab", lamp, "_bonusPrefab", energy, "_tesla", tesla.GetComponent<LampTesla>(),
			"_input", input.GetComponent<LampsInputController>(), "_tapPrefab", Gesture());
		tutorial.SetActive(true);

		var bar = Obj("CupBar", 0, 0, typeof(MiniGameProgressBar));
		Set<MiniGameProgressBar>(bar, "_start", Child(bar, Obj("Start", 0, 0)).transform, "_end", Child(bar, Obj("End", 0, 4)).transform,
			"_progressTarget", Child(bar, Obj("Target", 0, 0)).transform);
		bar.SetActive(true);
		var cups = ScriptableObject.CreateInstance<CupHolder>();
		cups.Cups = new[] { 2, 5, 10 }.Select(n => new Cup { ValueToOpen = n }).ToList();
		var game = Obj("Game", 0, 0, typeof(LampsGameController), typeof(LampsGUIController));
		Set<LampsGameController>(game, "_lampPrefab", lamp, "_tutorial", tutorial.GetComponent<LampsTutorial>(), "_BG", Child(game, Sprite("BG", 1)).GetComponent<tk2dSprite>(),
			"_showColor", Color.white, "_hideColor", Color.black, "_cupHolder", cups, "_cupProgressBar", bar.GetComponent<MiniGameProgressBar>());
		Set<LampsGUIController>(game, "_GUI", new List<Transform>());
		game.SetActive(true);
		return game.GetComponent<LampsGameController>();
	}

	// The catch scene: items fall from one point at x 0 onto the catcher at y -3; the list holds two items.
	public static Catch_GameController Catch()
	{
		Camera();
		DeadZone(-6);
		var text = Resources.Load<TextAsset>("CathTheObject_gameData");
		foreach (var atlas in JsonConvert.DeserializeObject<List<ItemData>>(text.text).GroupBy(d => d.AtlasName))
		{
			var collection = Host.Prefab(() => new GameObject(atlas.Key, typeof(tk2dSpriteCollectionData))).GetComponent<tk2dSpriteCollectionData>();
			collection.spriteDefinitions = atlas.Select(d => new tk2dSpriteDefinition { name = d.SpriteName }).ToArray();
			Host.RegisterResource(atlas.Key, collection);
		}
		var data = Obj("Data", 0, 0, typeof(Catch_DataController));
		Set<Catch_DataController>(data, "_textData", text);
		data.SetActive(true);

		var spawn = Obj("Spawner", 0, 0, typeof(Catch_SpawnController));
		Set<Catch_SpawnController>(spawn, "_catchObjectPrefab", Falling(CatchObjectType.Object), "_energyPrefab", Falling(CatchObjectType.Energy),
			"_keyPrefab", Falling(CatchObjectType.Key), "_spawnPoints", new List<Transform> { Child(spawn, Obj("Point", 0, 6)).transform });
		spawn.SetActive(true);
		Obj("Input", 0, 0, typeof(Catch_InputController)).SetActive(true);

		var catcher = Obj("Catcher", 0, -3, typeof(BoxCollider), typeof(CatcherView), typeof(CollisionReciever), typeof(Animator), typeof(Catch_CatcherController));
		catcher.GetComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		var effect = Child(catcher, Obj("Effect", 0, 0, typeof(ParticleSystem)));
		effect.SetActive(false);
		Set<Catch_CatcherController>(catcher, "_view", catcher.GetComponent<CatcherView>(), "_reciever", catcher.GetComponent<CollisionReciever>(),
			"_animator", catcher.GetComponent<Animator>(), "_effect", effect.GetComponent<ParticleSystem>());
		catcher.SetActive(true);

		var tutorial = Obj("Tutorial", 0, 0, typeof(Catch_tutorial));
		Set<Catch_tutorial>(tutorial, "_incorrectItemSpawnPoint", Child(tutorial, Obj("Wrong", 0, 6)).transform, "_correctItemSpawnPoint", Child(tutorial, Obj("Right", 2.5f, 6)).transform,
			"_pomogatorStartPoint", Child(tutorial, Obj("Start", 0, -3)).transform, "_pomogator", catcher.transform, "_swipePrefab", Gesture());
		tutorial.SetActive(true);

		for (int i = 0; i < 2; i++)
		{
			var slot = Obj("Slot" + i, -6 + i, 4, typeof(CatchObjectView), typeof(Catch_ObjectGUIController));
			Set<CatchObjectView>(slot, "_spriteView", Child(slot, Obj("Sprite", 0, 0, typeof(tk2dSprite))).GetComponent<tk2dSprite>());
			Set<Catch_ObjectGUIController>(slot, "_view", slot.GetComponent<CatchObjectView>(), "_activeStateView", Child(slot, Obj("Caught", 0, 0)), "_id", i);
			slot.transform.Find("Caught").gameObject.SetActive(false);
			slot.SetActive(true);
		}
		var reward = Obj("Reward", 0, 0, typeof(Catch_RewardController));
		Set<Catch_RewardController>(reward, "_keyView", RewardView(reward, CatchObjectType.Key), "_energyView", RewardView(reward, CatchObjectType.Energy));
		reward.SetActive(true);

		var game = Obj("Game", 0, 0, typeof(Catch_GameController));
		Set<Catch_GameController>(game, "_gameData", new GameData { ItemsToCatchCapacity = 2, SpawnTime = 0.5f },
			"_catcher", catcher.GetComponent<Catch_CatcherController>(), "_tutorial", tutorial.GetComponent<Catch_tutorial>());
		game.SetActive(true);
		return game.GetComponent<Catch_GameController>();
	}

	static GameObject Falling(CatchObjectType type)
	{
		return Host.Prefab(() =>
		{
			var go = Obj(type.ToString(), 0, 0, typeof(BoxCollider), typeof(CollisionReciever), typeof(Catch_ObjectController));
			Set<CatchObjectView>(go, "_spriteView", Child(go, Obj("Sprite", 0, 0, typeof(tk2dSprite))).GetComponent<tk2dSprite>());
			Set<Catch_ObjectController>(go, "_objectType", type, "_view", go.GetComponent<CatchObjectView>(), "_collisions", go.GetComponent<CollisionReciever>(),
				"_gameParams.Speed", 4f, "_gameParams.RotationSpeed", 90f);
			go.SetActive(true);
			return go;
		});
	}

	static CatchRewardView RewardView(GameObject parent, CatchObjectType type)
	{
		var view = Obj(type + "Reward", 0, 0, typeof(CatchRewardView));
		Set<CatchRewardView>(view, "_rewardSprite", Child(view, Sprite("Sprite", 0)).GetComponent<tk2dSprite>(),
			"_textMesh", Child(view, Obj("Text", 0, 0, typeof(tk2dTextMesh))).GetComponent<tk2dTextMesh>(), "_rewardType", type);
		return Child(parent, view).GetComponent<CatchRewardView>();
	}

	// The repair scene for the table fan: a part at (-2, 1) fixed by tool 1 and one at (2, 1) by tool 2; the tools lie at (-2, -3) and (2, -3).
	public static RepairMiniGameController Repair()
	{
		Camera();
		Popups();
		Host.RegisterPrefab("Popups/RepairMiniGameEnd", () =>
		{
			var popup = Popup("RepairMiniGameEnd");
			popup.AddComponent<RepairMiniGamePopupEnd>();
			Set<RepairMiniGamePopupEnd>(popup, "_energyValue", Child(popup, Obj("Energy", 0, 0, typeof(tk2dTextMesh))).GetComponent<tk2dTextMesh>(),
				"_tydysh", Child(popup, Obj("Tydysh", 0, 0)));
			return popup;
		});
		Host.RegisterPrefab("RepairMiniGame/backgroundMain", () => new GameObject("Background"));
		RepairMiniGameController.Item = Rooms.RoomRepairedDetail.TableFan;
		RepairMiniGameController.LevelToBack = LevelChangerFramework.LevelID.MainScene;

		var item = Host.Prefab(() =>
		{
			var fan = Obj("Fan", 0, 0);
			Part(fan, -2, 1);
			Part(fan, 2, 2);
			fan.SetActive(true);
			return fan;
		});
		var tools = Host.Prefab(() =>
		{
			var set = Obj("Tools", 0, 0);
			for (int id = 1; id <= 2; id++)
			{
				var tool = Obj("Tool" + id, id == 1 ? -2 : 2, -3, typeof(BoxCollider), typeof(BaseInstrument));
				Set<BaseInstrument>(tool, "_instrumentId", id, "_animatedObj", Child(tool, Obj("Look", 0, 0, typeof(Animator))));
				Child(set, tool);
			}
			set.SetActive(true);
			return set;
		});
		var storage = ScriptableObject.CreateInstance<ItemsDataStorage>();
		Host.SetField(storage, "_itemsData", new List<ItemsPrefabsData> { new ItemsPrefabsData { Item = Rooms.RoomRepairedDetail.TableFan, ItemPrefab = item, InstrumentsPrefab = tools } });

		var game = Obj("Game", 0, 0, typeof(RepairMiniGameController));
		Set<RepairMiniGameController>(game, "_itemsDataStorage", storage, "_itemParent", Child(game, Obj("Item", 0, 0)).transform,
			"_instrumentsParent", Child(game, Obj("Instruments", 0, 0)).transform, "_bgLoader", Child(game, Obj("BG", 0, 0, typeof(RepairMiniGameBGLoader))).GetComponent<RepairMiniGameBGLoader>(),
			"_instrumentsPanel", Child(game, Obj("Panel", 0, 0)));
		game.SetActive(true);
		var gui = Obj("GUI", 0, 0, typeof(MIniGamesGUIController));
		Set<MIniGamesGUIController>(gui, "_GUI", new List<Transform>());
		gui.SetActive(true);
		return game.GetComponent<RepairMiniGameController>();
	}

	// A broken part that the tool with the given id mends; its sprite fades out as it is mended.
	static void Part(GameObject item, float x, int toolId)
	{
		var part = Obj("Part" + toolId, x, 1, typeof(BoxCollider), typeof(tk2dSprite), typeof(BrokenPartAlphaAnim), typeof(BaseBrokenPart));
		Set<BrokenPartAlphaAnim>(part, "_sprites", new List<tk2dSprite> { part.GetComponent<tk2dSprite>() }, "_spritesRevers", new List<tk2dSprite>(),
			"_toColor", new Color(1, 1, 1, 0));
		Set<BaseBrokenPart>(part, "Actions", new List<BrokenPartAction> { new BrokenPartAction { _instrumentId = toolId, _animation = part.GetComponent<BrokenPartAlphaAnim>() } },
			"_baseActions", new List<BaseBrokenPart>());
		Child(item, part);
	}
}
