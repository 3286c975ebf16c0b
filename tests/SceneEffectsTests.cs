/*
 * Builds small scenes by hand and checks components that animate them: colour pulses, a banner
 * coloured per scene, a shadow and a ship driven by gravity, random sprite pickers, intro tweens,
 * a progress marker and a cup shelf. Private fields are set by name through SetField. Objects are
 * often created inactive and activated afterwards, so their start-up code sees the fields already
 * filled. Time is stepped with Frame and Run from the static Host import.
 */
using System.Collections.Generic;
using FlyMiniGame;
using ProgressBarFramework;
using Rooms;
using Tamagochi;
using UnityEngine;
using Xunit;
using static UnityEngine.Host;

public class SceneEffectsTests : GameTest
{
	private static readonly Color Blue = new Color(0, 0, 1);

	/// <summary>
	/// Accepts actual within 0.03 of expected, inclusive, for values sampled mid-animation.
	/// </summary>
	private static void Near(float expected, float actual)
	{
		Assert.InRange(actual, expected - 0.03f, expected + 0.03f);
	}

	[Fact]
	public void PulsesCycleTheirColours()
	{
		var glow = Add<tk2dSprite>(Node("Glow"));
		var pulse = glow.gameObject.AddComponent<UniPulse>();
		SetField(pulse, "_initColor", Color.red);
		SetField(pulse, "_endColor", Blue);
		var lamp = Add<tk2dSprite>(Node("Lamp"));
		var anim = lamp.gameObject.AddComponent<LampPulsAnim>();
		SetField(anim, "_pulsLamp", lamp);
		// The lamp animation is hooked in through the detail's _anims field. After
		// RefreshPartStateWithParams(false, true), both the glow and the lamp start changing.
		var detail = Button<BrokenDetail>("DeviceLamp", 0, 0, null, "_item", Node("Item"), "_repairIcon", Node("RepairIcon"), "_contour", Node("Contour"), "_anims", anim);
		Frame();

		detail.RefreshPartStateWithParams(false, true);
		Run(0.5f);
		// Half a second in, the glow is halfway from red to blue, with blue at 0.5. The lamp alpha
		// is 1 - 0.5/3, falling by a third per second.
		Near(0.5f, glow.color.b);
		Near(1 - 0.5f / 3, lamp.color.a);
		Run(0.5f);
		Assert.Equal(Blue, glow.color);
		// By 1.0 s the glow is blue, and by 4.9 s it is red again. A further 0.6 s brings back
		// blue 0.5 and a lamp alpha of 2.5/3, the same values as at 0.5 s.
		Run(3.9f);
		Assert.Equal(Color.red, glow.color);
		Run(0.6f);
		Near(0.5f, glow.color.b);
		Near(2.5f / 3, lamp.color.a);
		// RefreshPartStateWithParams(true, true) holds the lamp alpha at 2.5/3 over the next
		// second.
		detail.RefreshPartStateWithParams(true, true);
		Run(1);
		Near(2.5f / 3, lamp.color.a);
	}

	[Theory]
	[InlineData("MainScene", 0)]
	[InlineData("ShipScene", 1)]
	[InlineData("DeviceScene", 2)]
	[InlineData("Fly", 0)]
	public void BannerTakesTheColoursOfItsScene(string scene, int set)
	{
		// set indexes these colours: red for MainScene, green for ShipScene and blue for
		// DeviceScene. Fly expects set 0, the table colours.
		var colors = new[] { Color.red, new Color(0, 1, 0), Blue };
		tk2dSprite arrow = null, back = null;
		Load(scene, () =>
		{
			var banner = Inactive("TopBanner");
			var controller = banner.AddComponent<TopBannerSubstratesColorController>();
			SetField(controller, "_arrowSprite", arrow = Add<tk2dSprite>(Node("Arrow")));
			SetField(controller, "_bgSprite", back = Add<tk2dSprite>(Node("Back")));
			var names = new[] { "_tableColors", "_shipColors", "_deviceColors" };
			for (int i = 0; i < 3; i++)
			{
				// SetField takes a dotted path here to reach ArrowsColor and BackgroundColor
				// inside each colour set. Each background gets half of its arrow colour.
				SetField(controller, names[i] + ".ArrowsColor", colors[i]);
				SetField(controller, names[i] + ".BackgroundColor", colors[i] * 0.5f);
			}
			banner.SetActive(true);
		});

		Assert.Equal(colors[set], arrow.color);
		Assert.Equal(colors[set] * 0.5f, back.color);
	}

	[Fact]
	public void ShadowFollowsThePetAndTheShipTiltsWithGravity()
	{
		var pet = new GameObject("Pet").transform;
		var shadow = new GameObject("Shadow").transform;
		shadow.position = new Vector3(0, -2, 1);
		var follower = new GameObject("Follower").AddComponent<TamaShadowFollower>();
		SetField(follower, "_shadowObject", shadow.gameObject);
		SetField(follower, "_target", pet);
		var ship = Inactive("Ship").transform;
		ship.position = new Vector3(3, 1, 5);
		SetField(ship.gameObject.AddComponent<ShipAxelBG>(), "_deltaY", 0.5f);
		ship.gameObject.SetActive(true);
		Frame();

		pet.position = new Vector3(4, 3, 0);
		Input.gyro.gravity = new Vector3(0, -0.6f, -0.8f);
		Frame();
		// The shadow copies only the pet's x, keeping y -2 and z 1.
		Assert.Equal(new Vector3(4, -2, 1), shadow.position);
		// With gravity y of -0.6 the ship drops from 1 to 0.7, which matches 1 + 0.5 × -0.6.
		// Gravity y of 1 gives 1.5, and x and z never move.
		Near(0.7f, ship.position.y);
		Assert.Equal(new Vector2(3, 5), new Vector2(ship.position.x, ship.position.z));
		Input.gyro.gravity = new Vector3(0, 1, 0);
		Frame();
		Near(1.5f, ship.position.y);
	}

	[Fact]
	public void SpriteChangersPickFromTheirPresets()
	{
		var atlas = Prefab(() => new GameObject("Atlas", typeof(tk2dSpriteCollectionData))).GetComponent<tk2dSpriteCollectionData>();
		var decor = Inactive("Decor");
		var changer = decor.AddComponent<DefaultSpriteChanger>();
		// One preset holds atlas with sprite indexes 7 and 8, and the sorting-order bounds run
		// from 2 to 4.
		SetField(changer, "_presets", new[] { new SpritePreset { collection = atlas, indexes = new[] { 7, 8 } } });
		var plain = decor.AddComponent<tk2dSprite>();
		SetField(changer, "_mainSprite", plain);
		SetField(changer, "_layerBounds.MinOrderValue", 2);
		SetField(changer, "_layerBounds.MaxOrderValue", 4);
		decor.SetActive(true);

		var obstacle = Inactive("Obstacle");
		var main = Add<tk2dSprite>(Node("Main"));
		main.transform.SetParent(obstacle.transform);
		main.transform.position = new Vector3(2, 1, 0);
		var shadow = Add<tk2dSprite>(Node("Shadow"));
		shadow.transform.SetParent(main.transform);
		var fly = obstacle.AddComponent<FlySpriteChanger>();
		SetField(fly, "_spriteToUse", new[] { 3, 5 });
		SetField(fly, "_mainSprite", main);
		SetField(fly, "_shadow", shadow);
		SetField(fly, "_IsRandomRotated", true);
		SetField(fly, "_layerBounds.MinOrderValue", 10);
		SetField(fly, "_layerBounds.MaxOrderValue", 11);
		obstacle.SetActive(true);
		Frame();

		// On the first frame the obstacle takes sprite 3 or 5, and its shadow copies it. Its order
		// is 10 from bounds of 10 to 11, and its random rotation is a whole number of degrees.
		Assert.Contains(main.spriteId, new[] { 3, 5 });
		Assert.Equal(main.spriteId, shadow.spriteId);
		Assert.Equal(10, main.SortingOrder);
		var turn = main.transform.localEulerAngles.z;
		Assert.Equal(System.Math.Round(turn), turn, 3);
		var offset = shadow.transform.position - main.transform.position;
		// The shadow ends up offset by about (-0.14, -0.42) from the main sprite.
		Near(-0.14f, offset.x);
		Near(-0.42f, offset.y);

		// The decor changer sets nothing on the first frame. By 0.25 s it has taken the atlas, one
		// of its indexes and an order of 2 or 3, which stays below the max of 4.
		Assert.Null(plain.Collection);
		Run(0.25f);
		Assert.Same(atlas, plain.Collection);
		Assert.Contains(plain.spriteId, new[] { 7, 8 });
		Assert.InRange(plain.SortingOrder, 2, 3);
	}

	[Fact]
	public void IntroTweensMoveTheSceneInTurn()
	{
		var moved = new List<Transform>();
		var builder = Inactive("Builder").AddComponent<TamaSceneBuilderController>();
		// AnimatableObject is a non-public nested type, so the entries are built by reflection.
		// Each Part i starts at (i*5, 10, 0), tweens for 1 s toward a new End object at the
		// origin, waits 0.5 s before the next entry and takes TState value i.
		var type = typeof(TamaSceneBuilderController).GetNestedType("AnimatableObject", System.Reflection.BindingFlags.NonPublic);
		var entries = System.Array.CreateInstance(type, 2);
		for (int i = 0; i < 2; i++)
		{
			var entry = System.Activator.CreateInstance(type);
			moved.Add(new GameObject("Part" + i).transform);
			moved[i].localPosition = new Vector3(i * 5, 10, 0);
			SetField(entry, "AnimateObject", moved[i].gameObject);
			SetField(entry, "EndPoint", new GameObject("End" + i).transform);
			SetField(entry, "AnimationTime", 1f);
			SetField(entry, "TimeToNextAnimation", 0.5f);
			SetField(entry, "TState", System.Enum.ToObject(type.GetField("TState").FieldType, i));
			entries.SetValue(entry, i);
		}
		SetField(builder, "_animationObjects", entries);
		builder.gameObject.SetActive(true);
		Frame();

		Run(0.4f);
		// At 0.4 s only Part0 is moving, with y between 5 and 9, while Part1 still sits at 10. At
		// 1.0 s Part1 is rotating with z between 125 and 145. By 2.0 s both are at the origin with
		// no rotation.
		Assert.InRange(moved[0].localPosition.y, 5, 9);
		Assert.Equal(10, moved[1].localPosition.y);
		Run(0.6f);
		Assert.InRange(moved[1].localEulerAngles.z, 125, 145);
		Run(1);
		Assert.True(moved.TrueForAll(t => t.localPosition == Vector3.zero));
		Near(0, moved[1].localEulerAngles.z);
	}

	[Fact]
	public void ProgressBarMovesItsMarkerAlongTheBar()
	{
		var bar = Inactive("CupProgress").AddComponent<MiniGameProgressBar>();
		var names = new[] { "_progressTarget", "_start", "_end" };
		var points = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			points[i] = new GameObject(names[i]).transform;
			// Progress target, start and end get y of 9, 1 and 5, all sharing x 0.5 and z -1.
			points[i].localPosition = new Vector3(0.5f, new[] { 9, 1, 5 }[i], -1);
			SetField(bar, names[i], points[i]);
		}
		bar.gameObject.SetActive(true);
		int changes = 0;
		bar.OnProgressBarValueChanged += () => changes++;

		bar.SetProgress(0.5f);
		// 0.5 puts the marker halfway between 1 and 5, at y 3. A value of 2 gives the end y of 5,
		// and -1 gives 0.
		Assert.Equal(new Vector3(0.5f, 3, -1), points[0].localPosition);
		bar.SetProgress(2);
		Assert.Equal(5, points[0].localPosition.y);
		bar.SetProgress(-1);
		Assert.Equal(0, points[0].localPosition.y);
		// Each SetProgress call raises OnProgressBarValueChanged, so three calls give three
		// changes.
		Assert.Equal(3, changes);
	}

	[Fact]
	public void CupShelfShowsTheRoomsCups()
	{
		var cups = new List<GameObject>();
		Host.RegisterScene("ShipScene", () =>
		{
			// cups is cleared at the start of the builder, so after the second load it holds only
			// that load's three cups.
			cups.Clear();
			var shelf = Inactive("Shelf").AddComponent<RoomCupsController>();
			var slots = new List<RoomCup>();
			for (int i = 0; i < 3; i++)
			{
				slots.Add(new GameObject("Slot").AddComponent<RoomCup>());
				cups.Add(Inactive("Cup"));
				SetField(slots[i], "_cap", new GameObject("Cap" + i));
				SetField(slots[i], "_cup", cups[i]);
			}
			SetField(shelf, "_level", LevelChangerFramework.LevelID.ShipScene);
			SetField(shelf, "_cups", slots);
			shelf.gameObject.SetActive(true);
			Button<RoomCupSetAll>("SetAll");
		});
		GlobalValues.CupCount_MainScreen = 3;
		GlobalValues.CupCount_Ship = 2;
		Application.LoadLevel("ShipScene");
		Frame();

		// The shelf is set to ShipScene, so CupCount_Ship = 2 shows the first two cups and removes
		// Cap1, while CupCount_MainScreen = 3 does not show the third.
		Assert.Equal(new[] { true, true, false }, cups.ConvertAll(c => c.activeSelf));
		Assert.Null(GameObject.Find("Cap1"));
		// Clicking SetAll and reloading the scene shows all three cups.
		Click("SetAll");
		Application.LoadLevel("ShipScene");
		Frame();
		Assert.Equal(new[] { true, true, true }, cups.ConvertAll(c => c.activeSelf));
	}
}
