/*
 * Covers broken room items. Every second mini-game start breaks one unlocked item, and the room
 * then shows that item's repair icon and its repair button. Clicking the broken item loads the
 * repair mini-game with that item and the main scene to return to. The theories check which item a
 * break picks and how the repair popup, built here from registered prefabs, charges energy.
 */
using System;
using System.Linq;
using Assets.Scripts.Com.Game;
using LevelChangerFramework;
using Rooms;
using UnityEngine;
using Xunit;
using static RoomScene;
using static Rooms.RoomRepairedDetail;

public class BrokenItemTests : GameTest
{
	[Fact]
	public void EverySecondMiniGameBreaksAnItemHereWhoseClickLoadsTheRepairGame()
	{
		Launch(true, true, DateTime.Now);
		Unlock(false, TablePendulum, TableFan, ShipMap);
		// The first start breaks nothing, so no unlocked item is broken and the repair button
		// stays hidden.
		BrokeItemController.StartMiniGame();
		var room = Enter();
		Assert.DoesNotContain(RoomRepairedDetailDictionary.Items, a => a.Unlocked && a.Broken);
		Assert.False(room.GoToRepair.gameObject.activeSelf);

		BrokeItemController.StartMiniGame();
		room = Enter();
		var pendulum = room.Details[TablePendulum];
		Assert.Equal(new[] { TablePendulum }, RoomRepairedDetailDictionary.Items.Where(a => a.Unlocked && a.Broken).Select(a => a.Detail));
		Assert.True(Go(pendulum, "_repairIcon").activeSelf);
		Assert.False(Go(room.Details[TableFan], "_repairIcon").activeSelf);
		Assert.True(room.GoToRepair.gameObject.activeSelf);

		// The fan is not broken, so only the pendulum click sets the item the repair game
		// receives.
		Click(room.Details[TableFan]);
		Click(pendulum);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "RepairMiniGame", 5f));
		Assert.Equal(TablePendulum, RepairMiniGameController.Item);
		Assert.Equal(LevelID.MainScene, RepairMiniGameController.LevelToBack);
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(ShipMap, ShipLamp, ShipLamp, 3)]
	[InlineData(ShipMap, TableFan, ShipMap, 6)]
	public void BreakTakesThisRoomFirstThenTheLongestUnbroken(RoomRepairedDetail waitedLongest, RoomRepairedDetail waitedLess, RoomRepairedDetail other, int otherPriority)
	{
		Launch(true, true, DateTime.Now);
		Unlock(false, ShipMap, ShipLamp, TablePendulum, waitedLess);
		Data(TablePendulum).Broken = true;
		Data(waitedLongest).BrokenPriority = 5;
		Data(waitedLess).BrokenPriority = 2;
		BrokeItemController.StartMiniGame();
		BrokeItemController.StartMiniGame();
		Enter();

		// The pendulum is already broken. In the first case no other item of this room is
		// unlocked, so ShipMap (priority 5) beats ShipLamp (2), and ShipLamp rises to 3. In the
		// second case TableFan shares this room and wins over ShipMap, which rises from 5 to 6.
		var expected = other == waitedLess ? waitedLongest : waitedLess;
		Assert.True(Data(expected).Broken);
		// Breaking resets the chosen item's wait to 0, while the item left unbroken gains one.
		Assert.Equal(0, Data(expected).BrokenPriority);
		Assert.Equal(2, RoomRepairedDetailDictionary.Items.Count(a => a.Unlocked && a.Broken));
		Assert.Equal(otherPriority, Data(other).BrokenPriority);
	}

	/// <summary>
	/// With 400 energy, the price of 50 is paid, the item is fixed and the popup closes by itself.
	/// With 40 energy, nothing is charged, the item stays broken and the popup stays open until
	/// hidden.
	/// </summary>
	[Theory]
	[InlineData(400, 350, false)]
	[InlineData(40, 40, true)]
	public void RepairPopupChargesTheRepairPriceAndFixesTheItem(int energy, int energyAfter, bool broken)
	{
		Launch(true, true, DateTime.Now);
		Unlock(true, TablePendulum);
		GlobalValues.Energy = energy;
		Host.RegisterPrefab("Popups/RepairItems/_Windows/TableWindow", () => new GameObject("TableWindow"));
		Host.RegisterPrefab(Data(TablePendulum).RepairResourcesPath, () =>
		{
			var item = new GameObject("Pendulum", typeof(Animator));
			Host.SetField(item.AddComponent<RepairDetailsAnimConroller>(), "_totalAnimTime", 1f);
			return item;
		});
		Host.RegisterPrefab("Popups/RepairItems/Repairing", BuildRepairPopup);
		Enter(true);
		// The repair window takes the part to show from this static field.
		BrokenDetail._cachedPart = TablePendulum;
		PopupManager.ShowPopup(PopupType.RepairWindow);
		Host.Run(0.5f);
		var popup = Find<RepairDetailsConroller>();
		Assert.Equal("50", Get<tk2dTextMesh>(popup, "_buttonPriceLabel").text);

		Click(Get<RepairDetailsButton>(popup, "_buttonPrice"));
		Assert.Equal(energyAfter, GlobalValues.Energy);
		Assert.Equal(broken, Data(TablePendulum).Broken);
		Assert.Equal(!broken, Host.RunUntil(() => !PopupManager.IsWindowShowed, 2.5f));
		Assert.Equal(broken, popup != null);
		PopupManager.HidePopup();
		Assert.True(Host.RunUntil(() => !PopupManager.IsWindowShowed, 1f));
		AssertNoExceptions();
	}

	/// <summary>
	/// Builds the Repairing prefab: a popup whose frame holds the repair button, its price label,
	/// the parent for the repaired detail and a close collider. All of these are wired into the
	/// controller before first use.
	/// </summary>
	static GameObject BuildRepairPopup()
	{
		GameObject frame;
		var root = Popup<RepairWindowShowContainer, RepairWindowHideContainer>("Repairing", out frame);
		var controller = root.AddComponent<RepairDetailsConroller>();
		var button = Button<RepairDetailsButton>("Repair", 0, 0, frame, "_windowController", controller, "_tydysh", frame);
		Set(controller, "_buttonPrice", button, "_buttonPriceLabel", Add<tk2dTextMesh>(Node("Price", 0, 0, frame)),
			"_repairedDetailParent", frame.transform, "_closePopupButton", Add<BoxCollider>(Node("Close", 3, 0, frame)));
		return root;
	}
}
