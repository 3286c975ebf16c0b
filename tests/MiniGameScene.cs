// The objects the fly scene (and its rope variant), the rope climb scene and their popups hold, as
// the scenes and prefabs would; each scene is built under an inactive root, then woken in order.
using System;
using System.Collections;
using System.Collections.Generic;
using FlyMiniGame;
using ProgressBarFramework;
using RopeMiniGame;
using ScriptableObjects.Cup;
using TutorialFramework.FlyMiniGame;
using TutorialFramework.Gestures;
using TutorialFramework.RopeMiniGame;
using UnityEngine;
using Object = UnityEngine.Object;

public static class MiniGameScene
{
	public const float ClimbTime = 0.5f;
	private static readonly Type GroupingType = typeof(RopeBlockManager).GetNestedType("Grouping", System.Reflection.BindingFlags.NonPublic);

	/// <summary>Registers "Fly" (or its rope variant as "RopeMiniGame"), the popups and the cups.</summary>
	public static void RegisterFly(bool ropeVariant = false, int firstCupGoal = 1000)
	{
		Host.RegisterScene(ropeVariant ? "RopeMiniGame" : "Fly", () => BuildFly(ropeVariant, firstCupGoal));
		RegisterPopups();
	}

	public static void RegisterRope()
	{
		Host.RegisterScene("RopeMiniGame", BuildRope);
		RegisterPopups();
	}

	public static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	private static void BuildFly(bool ropeVariant, int firstCupGoal)
	{
		var root = Root();
		var lines = new FlyGameController.RunnerLine[3];
		for (int i = 0; i < 3; i++)
		{
			lines[i].initLinePoint = Child(root, "Init" + i, new Vector3(2 * i - 2, 8, 0)).transform;
			lines[i].endLinePoint = Child(root, "End" + i, new Vector3(2 * i - 2, -6, 0)).transform;
		}
		GameObject energy = Obstacle(FlyObjectType.Energy), key = Obstacle(FlyObjectType.Key), wall = Obstacle(FlyObjectType.Destructable);

		var game = Child(root, "Game", Vector3.zero);
		var controller = ropeVariant ? game.AddComponent<RopeGameControllerNew>() : game.AddComponent<FlyGameController>();
		var player = Child(root, "Player", Vector3.zero, typeof(BoxCollider2D), typeof(Animator));
		var flyer = player.AddComponent<FlyGamePlayer>();
		Host.SetField(flyer, "_playerObj", Child(player, "Body", Vector3.zero));
		Host.SetField(flyer, "_hitParticle", Host.Prefab(() => new GameObject("Hit")));
		Host.SetField(flyer, "_slideState._playerAnimator", player.GetComponent<Animator>());
		Host.SetField(flyer, "_jumpState._playerAnimator", player.GetComponent<Animator>());
		var playerController = Child(root, "PlayerController", Vector3.zero).AddComponent<FlyPlayerController>();
		Host.SetField(playerController, "_player", flyer);
		var input = Child(root, "Input", Vector3.zero).AddComponent<FlyInputController>();
		Host.SetField(input, "_left", Child(root, "Left", new Vector3(-6, -4, 0), typeof(BoxCollider), typeof(tk2dUIItem)).GetComponent<tk2dUIItem>());
		Host.SetField(input, "_rigth", Child(root, "Right", new Vector3(6, -4, 0), typeof(BoxCollider), typeof(tk2dUIItem)).GetComponent<tk2dUIItem>());

		var gui = Child(root, "GUI", new Vector3(0, 4, 0));
		Host.SetField(gui.AddComponent<MIniGamesGUIController>(), "_GUI", new List<Transform> { gui.transform });
		var hearts = gui.AddComponent<FlyMiniGame_heartIndicator>();
		Host.SetField(hearts, "_hearts", new[] { Child(gui, "Heart0", Vector3.zero), Child(gui, "Heart1", Vector3.zero), Child(gui, "Heart2", Vector3.zero) });
		var meters = gui.AddComponent<FlyMiniGame.GUI.FlyMeterLabel>();
		Host.SetField(meters, "_valueMesh", Child(gui, "Meters", Vector3.zero, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>());
		Host.SetField(meters, "_shadowMesh", Child(gui, "MetersShadow", Vector3.zero, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>());
		var bar = Child(gui, "CupBar", Vector3.zero).AddComponent<MiniGameProgressBar>();
		Host.SetField(bar, "_progressTarget", Child(bar.gameObject, "Cup", Vector3.zero).transform);
		Host.SetField(bar, "_start", Child(bar.gameObject, "Start", Vector3.zero).transform);
		Host.SetField(bar, "_end", Child(bar.gameObject, "End", new Vector3(0, 4, 0)).transform);

		var spawner = Child(root, "Spawner", Vector3.zero).AddComponent<ObstacleSpawner>();
		Host.SetField(spawner, "_defaultBuilders", new[] { Builder(new DefaultPresetBuilder(), energy, lines[0]), Builder(new DefaultPresetBuilder(), wall, lines[2]) });
		var keys = Builder(new KeyPresetBuilder(), key, lines[0]);
		Host.SetField(keys, "_tickTable", new[] { new KeyPresetBuilder.SpawnTickTable { KeyCountMin = 0, KeyCountMax = 1000, SpawnTick = 0.1f } });
		Host.SetField(spawner, "_keyBuilder", keys);

		var tutorial = ropeVariant ? Child(root, "Tutorial", Vector3.zero).AddComponent<RopeTutorial>() : (BaseFlyTutorial)Child(root, "Tutorial", Vector3.zero).AddComponent<FlyTutorial>();
		Host.SetField(tutorial, "_tapPrefab", Host.Prefab(() => new GameObject("Tap", typeof(TapGesture))));
		Host.SetField(tutorial, "_spawnLines", new List<FlyGameController.RunnerLine>(lines));
		Host.SetField(tutorial, "_singleObstacle", wall);
		Host.SetField(tutorial, "_energy", energy);
		Host.SetField(tutorial, "_inputController", input);
		Host.SetField(tutorial, "_playerController", playerController);
		Host.SetField(tutorial, "_player", player);
		if (ropeVariant)
		{
			Host.SetField(tutorial, "_bonusLines", new List<FlyGameController.RunnerLine> { lines[0], lines[1] });
			Host.SetField(controller, "_ropeScroll", Scroller(root, "Rope"));
		}
		else Host.SetField(tutorial, "_doubleObstacle", wall);

		var cups = ScriptableObject.CreateInstance<CupHolder>();
		cups.Cups = new List<Cup> { new Cup { ValueToOpen = firstCupGoal }, new Cup { ValueToOpen = 2 * firstCupGoal }, new Cup { ValueToOpen = 3 * firstCupGoal } };
		Host.SetField(controller, "_playerParams.PlayerScr", flyer);
		Host.SetField(controller, "_playerParams.SideSpeed", 0.2f);
		Host.SetField(controller, "_globalSpawnParams", new FlyGameController.GlobalSpawnParams { Speed = 3, MaxSpeed = 6, UpdateRate = 10, UpdateValue = 0.5f });
		Host.SetField(controller, "_gameLines", lines);
		Host.SetField(controller, "_spawner", spawner);
		Host.SetField(controller, "_backgroundScroller", Scroller(root, "Background"));
		Host.SetField(controller, "_tutorial", tutorial);
		Host.SetField(controller, "_cupHolder", cups);
		Host.SetField(controller, "_cupProgressBar", bar);
		Host.SetField(controller, "_metersUpdateRate", 0.1f);
		root.SetActive(true);
	}

	private static void BuildRope()
	{
		var root = Root();
		var block = Host.Prefab(() =>
		{
			var go = new GameObject("Block");
			var sides = new List<RopeBlock.BlockSide>();
			foreach (ItemSide side in new[] { ItemSide.Left, ItemSide.Right })
			{
				float x = side == ItemSide.Left ? -1.5f : 1.5f;
				sides.Add(new RopeBlock.BlockSide { iSide = side, ObstaclePoint = Child(go, side + "Obstacle", new Vector3(x, 0, 0)).transform, BonusPoint = Child(go, side + "Bonus", new Vector3(x, 1, 0)).transform });
			}
			Host.SetField(go.AddComponent<RopeBlock>(), "_sides", sides);
			return go;
		});

		var game = Child(root, "Game", Vector3.zero).AddComponent<RopeGameController>();
		game.gameParams = new GameParams { ClimbTime = ClimbTime, BlockDelta = new Vector3(0, 3, 0), BlockHeight = 3, ObstacleCreationChance = 100, BonusCreationChance = 100, AddTimeValue = 1 };
		var blocks = Child(root, "Blocks", Vector3.zero).AddComponent<RopeBlockManager>();
		var groups = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(GroupingType));
		groups.Add(Grouping(RopeObjectGroup.Obstacle, RopeObjectType.Obstacle));
		groups.Add(Grouping(RopeObjectGroup.Bonus, RopeObjectType.Key));
		Host.SetField(blocks, "_blockObject", block);
		Host.SetField(blocks, "_blockInitPoint", Child(root, "BlockInit", new Vector3(0, -3, 0)).transform);
		Host.SetField(blocks, "_obstaclePresets", new List<GameObject> { RopeItem(RopeObjectGroup.Obstacle, RopeObjectType.Obstacle), RopeItem(RopeObjectGroup.Bonus, RopeObjectType.Key) });
		Host.SetField(blocks, "_gameGroups", groups);

		var climber = Child(root, "Player", Vector3.zero, typeof(Animator)).AddComponent<RopeMiniGame.RopePlayer>();
		Host.SetField(climber, "_playerGO", Child(climber.gameObject, "Body", Vector3.zero));
		Host.SetField(climber, "_playerAnimator", climber.GetComponent<Animator>());
		var players = Child(root, "PlayerController", Vector3.zero).AddComponent<RopePlayerController>();
		Host.SetField(players, "_player", climber);
		var bg = Child(root, "BG", Vector3.zero).AddComponent<RopeBGController>();
		Host.SetField(bg, "BG0", Child(root, "BG0", Vector3.zero));
		Host.SetField(bg, "BG1", Child(root, "BG1", new Vector3(0, 45, 0)));
		Host.SetField(bg, "delta", new Vector3(0, 3, 0));
		Host.SetField(bg, "initPos", new Vector3(0, 45, 0));
		Child(root, "Input", Vector3.zero).AddComponent<RopeInputController>();

		Host.SetField(game, "_blockManager", blocks);
		Host.SetField(game, "_playerController", players);
		Host.SetField(game, "_bgController", bg);
		Host.SetField(game, "_coolDownProgressBar", Child(root, "Timer", Vector3.zero).AddComponent<tk2dUIProgressBar>());
		root.SetActive(true);
	}

	private static void RegisterPopups()
	{
		Host.RegisterPrefab("BlackScreen", () => new GameObject("BlackScreen", typeof(SpriteRenderer)));
		Host.RegisterPrefab("Popups/GameOver", () =>
		{
			var go = new GameObject("GameOver", typeof(PopupFramework.PopupWindow), typeof(PopupFramework.GameOverShowContainer), typeof(PopupFramework.GameOverHideContainer));
			var window = Child(go, "Window", Vector3.zero);
			var show = go.GetComponent<PopupFramework.GameOverShowContainer>();
			Host.SetField(show, "_state._toShow", new List<Transform>());
			Host.SetField(show, "_state._anchors", new List<tk2dCameraAnchor>());
			Host.SetField(show, "_state._popupWindow", window);
			Host.SetField(show, "_state._energyValue", Child(window, "Energy", Vector3.zero, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>());
			Host.SetField(show, "_state._keyValue", Child(window, "Keys", Vector3.zero, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>());
			var hide = go.GetComponent<PopupFramework.GameOverHideContainer>();
			Host.SetField(hide, "_state._toHide", new List<Transform>());
			Host.SetField(hide, "_state._popupWindow", window);
			Host.SetField(go.GetComponent<PopupFramework.PopupWindow>(), "_showContainer", show);
			Host.SetField(go.GetComponent<PopupFramework.PopupWindow>(), "_hideContainer", hide);
			return go;
		});
		Host.RegisterPrefab("Popups/Cup", () =>
		{
			var go = new GameObject("Cup", typeof(PopupFramework.PopupWindow), typeof(MiniGameCupPopup));
			Host.SetField(go.GetComponent<PopupFramework.DefaultShowContainer>(), "_showState", new PopupFramework.PopupDefaultShowState());
			Host.SetField(go.GetComponent<PopupFramework.PopupWindow>(), "_showContainer", go.GetComponent<PopupFramework.DefaultShowContainer>());
			Host.SetField(go.GetComponent<PopupFramework.PopupWindow>(), "_hideContainer", go.GetComponent<PopupFramework.DefaultHideContainer>());
			Host.SetField(go.GetComponent<MiniGameCupPopup>(), "_cupParent", Child(go, "CupParent", Vector3.zero).transform);
			return go;
		});
		Host.RegisterPrefab("Popups/Cups/FlyCup", () => new GameObject("FlyCup", typeof(tk2dSprite)));
		Host.RegisterPrefab("Popups/Cups/ShipCup", () => new GameObject("ShipCup", typeof(tk2dSprite)));
	}

	private static GameObject Root()
	{
		new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 0, -10);
		var root = new GameObject("Scene");
		root.SetActive(false);
		return root;
	}

	private static GameObject Child(GameObject parent, string name, Vector3 position, params Type[] components)
	{
		var child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		child.transform.localPosition = position;
		foreach (var type in components) child.AddComponent(type);
		return child;
	}

	private static GameObject Obstacle(FlyObjectType type)
	{
		return Host.Prefab(() =>
		{
			var go = new GameObject(type.ToString(), typeof(BoxCollider2D));
			Host.SetField(type == FlyObjectType.Destructable ? go.AddComponent<FlyDynamicObstacle>() : go.AddComponent<FlyObstacle>(), "_objType", type);
			return go;
		});
	}

	// One object at most per preset, on the one lane given, a preset every half second.
	private static T Builder<T>(T builder, GameObject prefab, FlyGameController.RunnerLine line) where T : AbstractPresetBuilder
	{
		Host.SetField(builder, "_prefab", prefab);
		Host.SetField(builder, "_nextSpawnTime", 0.5f);
		Host.SetField(builder, "_maxSpawnCount", 1);
		Host.SetField(builder, "_spawnLines", new List<FlyGameController.RunnerLine> { line });
		return builder;
	}

	private static FlyBackgroundScroller Scroller(GameObject root, string name)
	{
		var scroller = Child(root, name + "Scroller", Vector3.zero).AddComponent<FlyBackgroundScroller>();
		Host.SetField(scroller, "_background", Child(root, name, Vector3.zero));
		Host.SetField(scroller, "_scrollTo", -20f);
		return scroller;
	}

	private static GameObject RopeItem(RopeObjectGroup group, RopeObjectType type)
	{
		return Host.Prefab(() =>
		{
			var item = new GameObject(type.ToString()).AddComponent<RopeObstacle>();
			Host.SetField(item, "_mGroup", group);
			Host.SetField(item, "_mType", type);
			return item.gameObject;
		});
	}

	private static object Grouping(RopeObjectGroup group, RopeObjectType type)
	{
		var grouping = Activator.CreateInstance(GroupingType);
		Host.SetField(grouping, "objGroup", group);
		Host.SetField(grouping, "objTypes", new List<RopeObjectType> { type });
		return grouping;
	}
}
