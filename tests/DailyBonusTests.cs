using System;
using System.Collections;
using UnityEngine;
using Xunit;
using static RoomScene;

public class DailyBonusTests : GameTest
{
	[Theory]
	[InlineData(DailyBonus.keys, 31, 400, "+1")]
	[InlineData(DailyBonus.energy, 30, 450, "+50")]
	[InlineData(DailyBonus.doubleEnergy, 30, 500, "+100")]
	public void WheelGrantsTheBonusOfTheZoneItLandsInOnceAndCloses(DailyBonus zone, int keys, int energy, string shown)
	{
		Launch(true, true, DateTime.Now.AddDays(-2));
		RegisterDailyBonus(zone);
		Enter();
		DailyBonusButton wheel = null;
		Assert.True(Host.RunUntil(() => (wheel = UnityEngine.Object.FindObjectOfType<DailyBonusButton>()) != null && !PopupManager.IsAnimating, 2f));
		var arrow = Host.GetField<GameObject>(wheel, "_drumArrow").transform;
		var zoneData = Host.GetField<IList>(wheel, "_bonusZones")[(int)zone];
		var icons = Host.GetField<GameObject>(zoneData, "Icons");

		Click(wheel);
		Click(wheel);
		Host.Run(3.3f);
		Assert.Equal((int)zone, (int)(arrow.eulerAngles.z / 120f));
		Assert.Equal(keys, GlobalValues.Key);
		Assert.Equal(energy, GlobalValues.Energy);
		Assert.True(icons.activeSelf);
		Assert.Equal(shown, Host.GetField<tk2dTextMesh>(zoneData, "BonusCount").text);
		Assert.Equal(Vector3.one, Host.GetField<GameObject>(wheel, "_bonus").transform.localScale);
		Assert.True(Host.RunUntil(() => !PopupManager.IsWindowShowed, 3f));
		Assert.Null(UnityEngine.Object.FindObjectOfType<DailyBonusButton>());
		AssertClean();
	}
}
