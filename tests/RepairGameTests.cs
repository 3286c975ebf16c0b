using Assets.Scripts.Com.Game;
using Rooms;
using UnityEngine;
using Xunit;
using static MiniGameScenes;

public class RepairGameTests : GameTest
{
	// The player picks a tool up, moves it over a point and holds it there for the given time before letting go.
	static void Drag(GameObject tool, GameObject target, float hold = 0)
	{
		Touch(tool.transform.position, TouchPhase.Began);
		Touch(target.transform.position, TouchPhase.Moved);
		Host.Run(hold);
		Touch(target.transform.position, TouchPhase.Ended);
		Host.SetTouches();
	}

	[Fact]
	public void TheRightToolsMendTheItemAddItsEnergyAndShowTheEndPopup()
	{
		Repair();
		Host.Frame();
		var fan = RoomRepairedDetailDictionary.FindDetailByEnum(RoomRepairedDetail.TableFan);
		int energy = GlobalValues.Energy;
		var tool1 = GameObject.Find("Tool1");
		var part1 = GameObject.Find("Part1");
		Assert.True(fan.Broken);

		// Dropped on its part, the tool mends it, and being needed no more it goes.
		Drag(tool1, part1);
		Assert.True(Host.RunUntil(() => !tool1.activeSelf, 3));
		Assert.Empty(part1.GetComponent<BaseBrokenPart>().Actions);
		Assert.Equal(0f, part1.GetComponent<tk2dSprite>().color.a);
		Assert.True(fan.Broken);

		// Held over its part, the other tool mends it without being let go.
		Drag(GameObject.Find("Tool2"), GameObject.Find("Part2"), 2);
		Assert.Empty(GameObject.Find("Part2").GetComponent<BaseBrokenPart>().Actions);
		Assert.True(Host.RunUntil(() => PopupManager.IsWindowShowed, 5));
		Assert.False(fan.Broken);
		Assert.Equal(energy + 50, GlobalValues.Energy);
		Assert.Equal("50", GameObject.Find("RepairMiniGameEnd(Clone)").GetComponentInChildren<tk2dTextMesh>().text);
		AssertNoExceptions();
	}

	[Fact]
	public void AWrongToolGoesBack()
	{
		Repair();
		Host.Frame();
		var tool2 = GameObject.Find("Tool2");
		var start = tool2.transform.position;
		var part1 = GameObject.Find("Part1");

		Drag(tool2, part1);
		Assert.NotEqual(start, tool2.transform.position);
		Host.Run(1);
		Assert.Equal(start, tool2.transform.position);
		Assert.True(tool2.activeSelf && tool2.GetComponent<BaseInstrument>().DragEnabled);
		Assert.Single(part1.GetComponent<BaseBrokenPart>().Actions);
		Assert.True(RoomRepairedDetailDictionary.FindDetailByEnum(RoomRepairedDetail.TableFan).Broken);
	}
}
