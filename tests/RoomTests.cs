/*
 * Drives the room scene through RoomScene's Launch and Enter helpers and checks what happens on
 * entering. It covers the first-visit camera tour before the pet and gift appear, and the daily
 * bonus that depends on the saved last-bonus time and breaks unlocked items. It also covers the
 * camera jump to a pending cup with its firework, and the same flows with Enter's first argument
 * set or with the mood controller removed. Each test sets its saved state first, enters, and then
 * advances simulated time with Host.Run or Host.RunUntil before asserting. Most tests end by
 * checking that no exception was logged.
 */
using System;
using System.Linq;
using Rooms;
using UnityEngine;
using Xunit;
using static RoomScene;
using static Rooms.RoomRepairedDetail;

public class RoomTests : GameTest
{
	[Fact]
	public void FirstVisitPlaysTheTourThenShowsTheGift()
	{
		Launch(false, false);
		var room = Enter();
		var gift = room.Details[TableBabyMonitor];
		Host.Frame();

		// While the tour runs, the gift detail shows its item rather than its contour, the pet is
		// hidden and the gift button is scaled to zero.
		Assert.True(Go(gift, "_item").activeSelf);
		Assert.False(Go(gift, "_contour").activeSelf);
		Assert.False(room.Pet.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, room.Gift.transform.localScale);
		// After 6.5 s the world has panned to x = -8. Within 4 s more the pet appears, the gift
		// becomes the current item priced 100, its contour shows and the pet receives the JumpDown
		// trigger.
		Host.Run(6.5f);
		Assert.Equal(-8f, room.World.transform.position.x, 3);
		Assert.True(Host.RunUntil(() => room.Pet.gameObject.activeSelf, 4f));
		Assert.Equal(TableBabyMonitor, GiftController.ItemData.Detail);
		Assert.False(Go(gift, "_item").activeSelf);
		Assert.True(Go(gift, "_contour").activeSelf);
		Assert.Equal("100", Get<tk2dTextMesh>(gift, "_price").text);
		Assert.Contains("JumpDown", room.Pet.triggers);
		Host.Run(2.5f);
		Assert.Equal(Vector3.one, room.Gift.transform.localScale);
		Assert.False(PopupManager.IsWindowShowed);

		// A second Enter in the same run skips the tour: the pet is active on the first frame and
		// the world stays at x = 0.
		room = Enter();
		Host.Frame();
		Assert.True(room.Pet.gameObject.activeSelf);
		Assert.Equal(0f, room.World.transform.position.x);
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(true, 25, true)]
	[InlineData(true, 23, false)]
	[InlineData(false, 48, false)]
	public void DailyBonusComesADayAfterTheLastOneAndBreaksHalfTheItems(bool appStartedBefore, int hoursAgo, bool bonus)
	{
		// The cases put the last bonus 25, 23 or 48 hours back. Only 25 hours with
		// appStartedBefore true gives the bonus, so 23 hours is too early, and a first start gives
		// none even after 48 hours.
		var last = DateTime.Now.AddHours(-hoursAgo);
		Launch(appStartedBefore, true, last);
		RegisterDailyBonus(DailyBonus.keys);
		Unlock(false, TableBabyMonitor, TablePendulum, TableFan, ShipMap);
		Enter();
		Host.Run(0.5f);

		Assert.Equal(bonus, PopupManager.IsWindowShowed && Find<DailyBonusButton>() != null);
		// With the bonus, two of the four unlocked items end up broken, which is half of them;
		// without it none are.
		Assert.Equal(bonus ? 2 : 0, RoomRepairedDetailDictionary.Items.Count(a => a.Broken && a.Unlocked));
		// BONUSTIME holds a DateTime in binary form as a string, and it moves past last only when
		// the bonus was given.
		var saved = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("BONUSTIME")));
		Assert.Equal(bonus, saved > last);
		AssertNoExceptions();
	}

	[Fact]
	public void ACupWonInAMiniGameIsRewardedOnceOnEnteringTheRoom()
	{
		Launch(true, true, DateTime.Now);
		// A value of 2 marks cup 2 as pending for the main screen.
		GlobalValues.CupToReward_MainScreen = 2;
		var room = Enter(extra: () =>
		{
			// Cup2 is built inactive so that RoomCup's fields are all set before activation runs
			// its start-up code.
			var cup = Inactive("Cup2");
			Add<RoomCup>(cup, "_cap", Node("Cap", 0, 0, cup), "_cup", Node("Cup", 0, 0, cup), "_fireworkWP", cup.transform, "_fireworkId", 2);
			cup.SetActive(true);
		});
		Host.Frame();
		// One frame later the world sits at cup 2's waypoint, the pending cup is cleared to 0, and
		// a firework appears within 2.5 s. Entering again leaves the world at the origin and makes
		// no firework, so the reward happens once.
		Assert.Equal(room.CupWps[2].position, room.World.transform.position);
		Assert.Equal(0, GlobalValues.CupToReward_MainScreen);
		Assert.True(Host.RunUntil(() => GameObject.Find("Firework(Clone)") != null, 2.5f));

		room = Enter();
		Host.Run(2.5f);
		Assert.Equal(Vector3.zero, room.World.transform.position);
		Assert.Null(GameObject.Find("Firework(Clone)"));
		AssertNoExceptions();
	}

	[Fact]
	public void OlderRoomControllerMovesToThePendingCupAndGivesTheDailyBonus()
	{
		Launch(true, true, DateTime.Now.AddDays(-3));
		RegisterDailyBonus(DailyBonus.keys);
		Unlock(false, TablePendulum, TableFan);
		GlobalValues.CupToReward_MainScreen = 2;
		// rewarded starts at -1, so an event that is never raised fails the check for 2. The
		// listener is removed after the wait so that later tests do not write to this local.
		int rewarded = -1;
		Action<int> listener = c => rewarded = c;
		SceneContoller.OnRewardCup += listener;
		var room = Enter(true);
		// Here the camera move, the cup clearing and the current item are already in place
		// straight after Enter, without a frame. After 1.5 s the bonus popup shows and one of the
		// two unlocked items is broken.
		Assert.Equal(room.CupWps[2].position, room.World.transform.position);
		Assert.Equal(0, GlobalValues.CupToReward_MainScreen);
		Assert.Equal(TableBabyMonitor, SceneContoller.ItemData.Detail);
		Host.Run(1.5f);
		SceneContoller.OnRewardCup -= listener;
		Assert.Equal(2, rewarded);
		Assert.True(PopupManager.IsWindowShowed);
		Assert.Equal(1, RoomRepairedDetailDictionary.Items.Count(a => a.Broken && a.Unlocked));
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ARoomWithoutAMoodControllerStillGreetsAndGivesTheDailyBonus(bool oldController)
	{
		Launch(true, true, DateTime.Now.AddDays(-3));
		RegisterDailyBonus(DailyBonus.keys);
		Enter(oldController, () =>
		{
			// DestroyImmediate removes the component at once, and clearing the static instance
			// field as well leaves no mood controller for the scene to find.
			UnityEngine.Object.DestroyImmediate(Find<Tamagochi.TamaCharacterStateController>());
			SetStatic(typeof(Tamagochi.TamaCharacterStateController), "instance", null);
		});
		// The greeting sound is expected by 0.7 s, and the bonus popup with its button by 1.7 s.
		Host.Run(0.7f);
		Assert.True(Played("Привет"));
		Host.Run(1f);
		Assert.True(PopupManager.IsWindowShowed && Find<DailyBonusButton>() != null);
		AssertNoExceptions();
	}
}
