/*
 * Spins the daily bonus wheel two days after the last launch, with RegisterDailyBonus fixing the
 * zone it lands in. The test checks that the bonus is granted once, that the zone shows its label,
 * and that the popup closes.
 */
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
	public void WheelGrantsTheBonusOfTheZoneItLandsInOnceAndCloses(DailyBonus zone, int keys, int energy, string shown)
	{
		Launch(true, true, DateTime.Now.AddDays(-2));
		RegisterDailyBonus(zone);
		Enter();
		DailyBonusButton wheel = null;
		Assert.True(Host.RunUntil(() => (wheel = Find<DailyBonusButton>()) != null && !PopupManager.IsAnimating, 2f));
		var arrow = Go(wheel, "_drumArrow").transform;
		var zoneData = Get<IList>(wheel, "_bonusZones")[(int)zone];
		var icons = Go(zoneData, "Icons");

		Click(wheel);
		// A second click while the wheel spins must grant nothing more: either keys go from 30 to
		// 31 or energy goes from 400 to 450.
		Click(wheel);
		Host.Run(3.3f);
		// Each zone spans 120 degrees of the arrow's z rotation, so zone n stops between n times
		// 120 and the next multiple.
		Assert.Equal((int)zone, (int)(arrow.eulerAngles.z / 120f));
		Assert.Equal(keys, GlobalValues.Key);
		Assert.Equal(energy, GlobalValues.Energy);
		Assert.True(icons.activeSelf);
		Assert.Equal(shown, Get<tk2dTextMesh>(zoneData, "BonusCount").text);
		Assert.Equal(Vector3.one, Go(wheel, "_bonus").transform.localScale);
		Assert.True(Host.RunUntil(() => !PopupManager.IsWindowShowed, 3f));
		Assert.Null(Find<DailyBonusButton>());
		AssertNoExceptions();
	}
}
