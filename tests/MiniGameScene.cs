// The objects the fly scene (and its rope variant), the rope climb scene and their popups hold, as
// the scenes and prefabs would; each scene is built under an inactive root, then woken in order.
using System.Collections.Generic;
using FlyMiniGame;
using PopupFramework;
using ProgressBarFramework;
using RopeMiniGame;
using ScriptableObjects.Cup;
using TutorialFramework.FlyMiniGame;
using TutorialFramework.Gestures;
using TutorialFramework.RopeMiniGame;
using UnityEngine;
using static GameTest;

/// <summary>
/// Builds the fly mini-game, its rope-controller variant and the rope climb mini-game, wiring each
/// component's private fields by name through Set, Add and List. Each public Load method first
/// registers the popup prefabs, then passes a builder to Load. The builder creates every object
/// under an inactive "Scene" root and activates that root last, so no component's Awake or OnEnable
/// sees an unset field. Obstacles, rope blocks, items and popups are prefabs built lazily from
/// factories given to Host.Prefab or Host.RegisterPrefab. In the fly build, one array of three
/// lanes and the same obstacle prefabs are shared by the controller, the spawner and the tutorial.
/// </summary>
public static class MiniGameScene
{
	/// <summary>
	/// BuildRope copies this into GameParams.ClimbTime; it is public so callers can use the same
	/// value.
	/// </summary>
	public const float ClimbTime = 0.5f;

	/// <summary>Loads "Fly" (or its rope variant as "RopeMiniGame") with the popups and the cups.</summary>
	public static void LoadFly(bool ropeVariant = false, int firstCupGoal = 1000)
	{
		// The popups are registered before Load, so their prefabs are in place before the scene is
		// built and woken.
		RegisterPopups();
		// The rope variant keeps BuildFly but loads under the scene name "RopeMiniGame". The
		// lambda captures both arguments, so the build runs inside Load.
		Load(ropeVariant ? "RopeMiniGame" : "Fly", () => BuildFly(ropeVariant, firstCupGoal));
	}

	public static void LoadRope()
	{
		RegisterPopups();
		// This uses the same scene name as LoadFly(true) but builds the climb game, not the fly
		// game.
		Load("RopeMiniGame", BuildRope);
	}

	private static void BuildFly(bool ropeVariant, int firstCupGoal)
	{
		MainCamera();
		var root = Inactive("Scene");
		// There are three lanes at x = 2i - 2, which gives -2, 0 and 2. Each lane runs from y = 8
		// down to y = -6.
		var lines = new FlyGameController.RunnerLine[3];
		for (int i = 0; i < 3; i++)
		{
			lines[i].initLinePoint = Node("Init" + i, 2 * i - 2, 8, root).transform;
			lines[i].endLinePoint = Node("End" + i, 2 * i - 2, -6, root).transform;
		}
		// The Destructable prefab is used three times: as the spawner's wall on lane 2, as the
		// tutorial's single obstacle and, without the rope variant, as its double obstacle.
		GameObject energy = Obstacle(FlyObjectType.Energy), key = Obstacle(FlyObjectType.Key), wall = Obstacle(FlyObjectType.Destructable);

		var game = Node("Game", 0, 0, root);
		// A conditional needs one branch to convert to the other, so both controllers land in one
		// variable. The later Set calls fill the same field names on either one.
		var controller = ropeVariant ? game.AddComponent<RopeGameControllerNew>() : game.AddComponent<FlyGameController>();
		var player = Node("Player", 0, 0, root, typeof(BoxCollider2D), typeof(Animator));
		var animator = player.GetComponent<Animator>();
		// The slide state and the jump state share the single Animator on the player object.
		// Dotted names reach the fields inside those states.
		var flyer = Add<FlyGamePlayer>(player, "_playerObj", Node("Body", 0, 0, player), "_hitParticle", Host.Prefab(() => new GameObject("Hit")),
			"_slideState._playerAnimator", animator, "_jumpState._playerAnimator", animator);
		var playerController = Add<FlyPlayerController>(Node("PlayerController", 0, 0, root), "_player", flyer);
		// "_rigth" is the field name as the controller declares it.
		var input = Add<FlyInputController>(Node("Input", 0, 0, root), "_left", Button<tk2dUIItem>("Left", -6, -4, root), "_rigth", Button<tk2dUIItem>("Right", 6, -4, root));

		var gui = Node("GUI", 0, 4, root);
		// The GUI controller's list holds only the GUI node itself.
		Add<MIniGamesGUIController>(gui, "_GUI", new List<Transform> { gui.transform });
		Add<FlyMiniGame_heartIndicator>(gui, "_hearts", new[] { Node("Heart0", 0, 0, gui), Node("Heart1", 0, 0, gui), Node("Heart2", 0, 0, gui) });
		Add<FlyMiniGame.GUI.FlyMeterLabel>(gui, "_valueMesh", Add<tk2dTextMesh>(Node("Meters", 0, 0, gui)), "_shadowMesh", Add<tk2dTextMesh>(Node("MetersShadow", 0, 0, gui)));
		var cupBar = Node("CupBar", 0, 0, gui);
		// The cup marker moves between Start at y 0 and End at y 4, the local range the progress
		// bar works in.
		var bar = Add<MiniGameProgressBar>(cupBar, "_progressTarget", Node("Cup", 0, 0, cupBar).transform, "_start", Node("Start", 0, 0, cupBar).transform,
			"_end", Node("End", 0, 4, cupBar).transform);

		// Energy spawns on lane 0 and walls on lane 2. The key builder also uses lane 0, and its
		// one tick-table row covers key counts 0 to 1000 with a spawn tick of 0.1.
		var spawner = Add<ObstacleSpawner>(Node("Spawner", 0, 0, root), "_defaultBuilders", new[] { Builder(new DefaultPresetBuilder(), energy, lines[0]), Builder(new DefaultPresetBuilder(), wall, lines[2]) },
			"_keyBuilder", Set(Builder(new KeyPresetBuilder(), key, lines[0]), "_tickTable", new[] { new KeyPresetBuilder.SpawnTickTable { KeyCountMin = 0, KeyCountMax = 1000, SpawnTick = 0.1f } }));

		var tutorialNode = Node("Tutorial", 0, 0, root);
		// The cast to BaseFlyTutorial gives the conditional a common type, so either tutorial gets
		// the same fields below.
		var tutorial = ropeVariant ? tutorialNode.AddComponent<RopeTutorial>() : (BaseFlyTutorial)tutorialNode.AddComponent<FlyTutorial>();
		Set(tutorial, "_tapPrefab", Host.Prefab(() => new GameObject("Tap", typeof(TapGesture))), "_spawnLines", new List<FlyGameController.RunnerLine>(lines),
			"_singleObstacle", wall, "_energy", energy, "_inputController", input, "_playerController", playerController, "_player", player);
		// The rope variant gives the tutorial the first two lanes as bonus lanes and gives the
		// controller a rope scroller. The plain game reuses the wall as its double obstacle.
		if (ropeVariant)
		{
			Set(tutorial, "_bonusLines", new List<FlyGameController.RunnerLine> { lines[0], lines[1] });
			Set(controller, "_ropeScroll", Scroller(root, "Rope"));
		}
		else Set(tutorial, "_doubleObstacle", wall);

		var cups = ScriptableObject.CreateInstance<CupHolder>();
		// The cup goals grow linearly. With the default goal of 1000, the three cups open at 1000,
		// 2000 and 3000.
		cups.Cups = new List<Cup> { new Cup { ValueToOpen = firstCupGoal }, new Cup { ValueToOpen = 2 * firstCupGoal }, new Cup { ValueToOpen = 3 * firstCupGoal } };
		// Speed starts at 3 and is capped at 6. The dotted names set fields inside _playerParams.
		Set(controller, "_playerParams.PlayerScr", flyer, "_playerParams.SideSpeed", 0.2f,
			"_globalSpawnParams", new FlyGameController.GlobalSpawnParams { Speed = 3, MaxSpeed = 6, UpdateRate = 10, UpdateValue = 0.5f },
			"_gameLines", lines, "_spawner", spawner, "_backgroundScroller", Scroller(root, "Background"), "_tutorial", tutorial, "_cupHolder", cups,
			"_cupProgressBar", bar, "_metersUpdateRate", 0.1f);
		// Activating the root here is the step that wakes every component, after all references
		// above have been assigned.
		root.SetActive(true);
	}

	private static void BuildRope()
	{
		MainCamera();
		var root = Inactive("Scene");
		// Each block prefab has a left side and a right side at x = -1.5 and x = 1.5. On each side
		// the obstacle point is at y 0 and the bonus point at y 1.
		var block = Host.Prefab(() =>
		{
			var go = new GameObject("Block");
			var sides = new List<RopeBlock.BlockSide>();
			foreach (ItemSide side in new[] { ItemSide.Left, ItemSide.Right })
			{
				float x = side == ItemSide.Left ? -1.5f : 1.5f;
				// Node names join the enum name and a suffix, for example "LeftObstacle" and
				// "RightBonus".
				sides.Add(new RopeBlock.BlockSide { iSide = side, ObstaclePoint = Node(side + "Obstacle", x, 0, go).transform, BonusPoint = Node(side + "Bonus", x, 1, go).transform });
			}
			Add<RopeBlock>(go, "_sides", sides);
			return go;
		});

		var game = Node("Game", 0, 0, root).AddComponent<RopeGameController>();
		// Both creation chances are set to 100. BlockDelta and BlockHeight are both 3, the same
		// step given to the background controller's delta below.
		game.gameParams = new GameParams { ClimbTime = ClimbTime, BlockDelta = new Vector3(0, 3, 0), BlockHeight = 3, ObstacleCreationChance = 100, BonusCreationChance = 100, AddTimeValue = 1 };
		// There are two item presets: an obstacle in the Obstacle group and a key in the Bonus
		// group.
		var blocks = Add<RopeBlockManager>(Node("Blocks", 0, 0, root), "_blockObject", block, "_blockInitPoint", Node("BlockInit", 0, -2, root).transform,
			"_obstaclePresets", new List<GameObject> { RopeItem(RopeObjectGroup.Obstacle, RopeObjectType.Obstacle), RopeItem(RopeObjectGroup.Bonus, RopeObjectType.Key) });
		// Each game group lists exactly one object type, matching the presets above.
		List(blocks, "_gameGroups", new object[] { "objGroup", RopeObjectGroup.Obstacle, "objTypes", new List<RopeObjectType> { RopeObjectType.Obstacle } },
			new object[] { "objGroup", RopeObjectGroup.Bonus, "objTypes", new List<RopeObjectType> { RopeObjectType.Key } });

		var player = Node("Player", 0, 0, root, typeof(Animator));
		var climber = Add<RopeMiniGame.RopePlayer>(player, "_playerGO", Node("Body", 0, 0, player), "_playerAnimator", player.GetComponent<Animator>());
		var players = Add<RopePlayerController>(Node("PlayerController", 0, 0, root), "_player", climber);
		// The two backgrounds sit 45 apart, at y 0 and y 45. initPos matches the upper one, and
		// delta 3 matches the block step.
		var bg = Add<RopeBGController>(Node("BG", 0, 0, root), "BG0", Node("BG0", 0, 0, root), "BG1", Node("BG1", 0, 45, root),
			"delta", new Vector3(0, 3, 0), "initPos", new Vector3(0, 45, 0));
		Node("Input", 0, 0, root, typeof(RopeInputController));

		// The cooldown bar is a fresh tk2dUIProgressBar on a "Timer" node.
		Set(game, "_blockManager", blocks, "_playerController", players, "_bgController", bg, "_coolDownProgressBar", Add<tk2dUIProgressBar>(Node("Timer", 0, 0, root)));
		root.SetActive(true);
	}

	private static void RegisterPopups()
	{
		Popups();
		Host.RegisterPrefab("Popups/GameOver", () =>
		{
			GameObject window;
			// Popup hands back the inner window through out, and the text meshes are placed on it.
			var popup = Popup<GameOverShowContainer, GameOverHideContainer>("GameOver", out window);
			// The energy and key values shown by the game-over popup are written to these two text
			// meshes.
			Add<GameOverShowContainer>(popup, "_state._energyValue", Add<tk2dTextMesh>(Node("Energy", 0, 0, window)), "_state._keyValue", Add<tk2dTextMesh>(Node("Keys", 0, 0, window)));
			return popup;
		});
		Host.RegisterPrefab("Popups/Cup", () =>
		{
			var popup = Popup("Cup");
			Add<MiniGameCupPopup>(popup, "_cupParent", Node("CupParent", 0, 0, popup).transform);
			return popup;
		});
		// The cup sprites are registered under the paths the cup popup loads them from.
		Host.RegisterPrefab("Popups/Cups/FlyCup", () => new GameObject("FlyCup", typeof(tk2dSprite)));
		Host.RegisterPrefab("Popups/Cups/ShipCup", () => new GameObject("ShipCup", typeof(tk2dSprite)));
	}

	private static GameObject Obstacle(FlyObjectType type)
	{
		return Host.Prefab(() =>
		{
			var go = new GameObject(type.ToString(), typeof(BoxCollider2D));
			// The Destructable type gets FlyDynamicObstacle, and every other type gets
			// FlyObstacle. Each one records its type in _objType.
			Set(type == FlyObjectType.Destructable ? go.AddComponent<FlyDynamicObstacle>() : go.AddComponent<FlyObstacle>(), "_objType", type);
			return go;
		});
	}

	// One object at most per preset, on the one lane given, a preset every half second.
	private static T Builder<T>(T builder, GameObject prefab, FlyGameController.RunnerLine line) where T : AbstractPresetBuilder
	{
		// Set returns the builder typed as T, so a caller can chain another Set on it, as the key
		// builder does with _tickTable.
		return Set(builder, "_prefab", prefab, "_nextSpawnTime", 0.5f, "_maxSpawnCount", 1, "_spawnLines", new List<FlyGameController.RunnerLine> { line });
	}

	private static FlyBackgroundScroller Scroller(GameObject root, string name)
	{
		// The scrolled background is a sibling of its scroller, not a child, and it scrolls to
		// -20.
		return Add<FlyBackgroundScroller>(Node(name + "Scroller", 0, 0, root), "_background", Node(name, 0, 0, root), "_scrollTo", -20f);
	}

	private static GameObject RopeItem(RopeObjectGroup group, RopeObjectType type)
	{
		// Add returns the RopeObstacle, and .gameObject gives back the new object for Host.Prefab.
		return Host.Prefab(() => Add<RopeObstacle>(new GameObject(type.ToString()), "_mGroup", group, "_mType", type).gameObject);
	}
}
