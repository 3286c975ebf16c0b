/*
 * Tests of the gift popup and the map, run through the GameTest harness: each test launches the
 * game, enters a room, acts by clicks while Host advances simulated time, then checks
 * GlobalValues, the room's detail data and PopupManager's state. The gift test registers a popup
 * prefab built by BuildGiftPopup under the Popups path before it shows the popup. The map tests
 * find the MapScrollStartManager that the click or the static OpenMapOnMiniGameChoose call brings
 * up, and read its private fields by name.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Com;
using LevelChangerFramework;
using Rooms;
using UnityEngine;
using Xunit;
using static RoomScene;
using static Rooms.RoomRepairedDetail;

public class GiftAndMapTests : GameTest
{
	/// <summary>
	/// Each row gives the button, the starting keys and energy, and the expected balances. With a
	/// price of 10 keys or 100 energy, the first row goes from 30 keys to 20, and the second from
	/// 400 energy to 300. In the third and fourth rows 9 keys and 99 energy are under the price, so
	/// both balances stay as they were.
	/// </summary>
	[Theory]
	[InlineData(true, 30, 400, 20, 400)]
	[InlineData(false, 30, 400, 30, 300)]
	[InlineData(true, 9, 400, 9, 400)]
	[InlineData(false, 30, 99, 30, 99)]
	public void GiftIsBoughtWithKeysOrEnergyOnlyWhenThereAreEnough(bool withKeys, int keys, int energy, int keysAfter, int energyAfter)
	{
		Launch(true, true, DateTime.Now);
		GlobalValues.Key = keys;
		GlobalValues.Energy = energy;
		// The first detail's gift path loads an object named BabyMonitor, so the clone's name
		// checked below shows which item the popup placed under its item node.
		Host.RegisterPrefab(RoomRepairedDetailDictionary.Items[0].GiftResourcesPath, () => new GameObject("BabyMonitor"));
		Host.RegisterPrefab("Popups/RepairItems/Gift", BuildGiftPopup);
		Enter();
		PopupManager.ShowPopup(PopupType.Gift);
		Host.Run(0.3f);
		var popup = Find<GiftPopupController>();
		Assert.Equal("10", Get<tk2dTextMesh>(popup, "_keyPrice").text);
		Assert.Equal("100", Get<tk2dTextMesh>(popup, "_energyPrice").text);
		Assert.Equal("BabyMonitor(Clone)", Go(popup, "_itemGO").transform.GetChild(0).name);

		Click(Get<tk2dUIItem>(popup, withKeys ? "_keyButton" : "_energyButton"));
		Assert.Equal(keysAfter, GlobalValues.Key);
		Assert.Equal(energyAfter, GlobalValues.Energy);
		// A purchase is read off a changed balance; the rows that cannot afford the gift leave
		// both values alone, so they expect no unlock.
		bool bought = keysAfter != keys || energyAfter != energy;
		Assert.Equal(bought, GiftPopupController.IsBought);
		Assert.Equal(bought, Data(TableBabyMonitor).Unlocked);
		Host.Run(1f);
		// BuildGiftPopup starts the item at zero scale, and only a purchase grows it to one within
		// the second of run time.
		Assert.Equal(bought ? Vector3.one : Vector3.zero, Go(popup, "_itemGO").transform.localScale);
		// Only after a purchase does the popup close by itself within three seconds; otherwise
		// RunUntil times out, returns false, and the explicit HidePopup below has to close it.
		Assert.Equal(bought, Host.RunUntil(() => !PopupManager.IsWindowShowed, 3f));
		PopupManager.HidePopup();
		Assert.True(Host.RunUntil(() => !PopupManager.IsWindowShowed, 1f));
		AssertNoExceptions();
	}

	[Fact]
	public void LockedItemOpensTheMapAtItsSlotWhereEnergyUnlocksIt()
	{
		Launch(true, true, DateTime.Now);
		var room = Enter();
		var pendulum = room.Details[TablePendulum];
		Host.Run(0.5f);
		Click(pendulum);
		Host.Run(1.5f);
		var map = Find<MapScrollStartManager>();
		// The second gift button of the map is the pendulum's slot; its parent's local y of 5 is
		// where the map scrolled it into view.
		var slot = Get<List<MapPopupButton>>(map, "_gifts")[1];
		Assert.Equal(5f, slot.transform.parent.localPosition.y, 3);

		Click(slot);
		// Energy drops to 200 as the slot's button unlocks the pendulum, and the room's detail
		// shows its item at once.
		Assert.Equal(200, GlobalValues.Energy);
		Assert.True(Data(TablePendulum).Unlocked);
		Assert.True(Go(pendulum, "_item").activeSelf);
		Assert.True(Host.RunUntil(() => !PopupManager.IsWindowShowed, 1f));
		// Once the map closes, the room's world sits at x 3 and the pet is hidden, so the view is
		// centred on the newly unlocked detail.
		Assert.Equal(3f, room.World.transform.position.x, 3);
		Assert.False(room.Pet.gameObject.activeSelf);
		Assert.True(GiftController.IsBought);
		// The firework clone is parented under the pendulum only after a delay, which is why the
		// test runs 2.5 seconds before looking for it.
		Host.Run(2.5f);
		Assert.NotNull(pendulum.transform.Find("Firework(Clone)"));
		AssertNoExceptions();
	}

	/// <summary>
	/// Each row pairs the requested level with the y that the map's scroll content must reach.
	/// </summary>
	[Theory]
	[InlineData(LevelID.ShipScene, 27f)]
	[InlineData(LevelID.DeviceScene, 10.8f)]
	public void MapScrollsToTheRequestedRoom(LevelID level, float y)
	{
		Launch(true, true, DateTime.Now);
		Enter();
		TamaSceneController.OpenMapOnMiniGameChoose(level);
		Host.Run(2.7f);
		var map = Find<MapScrollStartManager>();
		// The scroll content is a private transform of the ScrollableArea, which is itself a
		// private field of the map manager.
		var content = Get<Transform>(Get<ScrollableArea>(map, "_scrollableArea"), "_scrollContainer");
		Assert.Equal(y, content.localPosition.y, 3);
		var star = Go(map, "_roomStarAnim");
		Assert.True(star.activeSelf);
		Assert.Equal(Get<Transform>(map, level == LevelID.ShipScene ? "_ship" : "_device").position, star.transform.position);
		// After the scroll, the static request reads Logo again, so the requested level has been
		// consumed.
		Assert.Equal(LevelID.Logo, MapScrollStartManager.LevelToScroll);
		AssertNoExceptions();
	}

	/// <summary>
	/// Builds the gift popup from show and hide containers and wires the controller's private
	/// fields by name through Set; the two buttons share the name Button and differ only by x, -2
	/// for keys and 2 for energy, while the item and Tydysh nodes start at zero scale so a purchase
	/// can be seen as growth.
	/// </summary>
	static GameObject BuildGiftPopup()
	{
		GameObject frame;
		var root = Popup<GiftShowContainer, GiftHideContainer>("Gift", out frame);
		var item = Node("Item", 0, 2, frame);
		var tydysh = Node("Tydysh", 0, 2, frame);
		item.transform.localScale = tydysh.transform.localScale = Vector3.zero;
		Set(root.AddComponent<GiftPopupController>(), "_keyPrice", Add<tk2dTextMesh>(Node("KeyPrice", 0, 0, frame)),
			"_energyPrice", Add<tk2dTextMesh>(Node("EnergyPrice", 0, 0, frame)), "_keyButton", Button<tk2dUIItem>("Button", -2, -3, frame),
			"_energyButton", Button<tk2dUIItem>("Button", 2, -3, frame), "_giftGO", Node("Gift", 0, 0, frame), "_itemGO", item, "_tydyshGO", tydysh);
		return root;
	}
}
