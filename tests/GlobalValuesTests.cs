/*
 * Tests that GlobalValues keeps player values in PlayerPrefs and that its setters clamp or reject
 * values. Restart resets the Host and reloads the GlobalValues statics, so values are read back
 * from PlayerPrefs as on a new run. Dispose deletes every PlayerPref before it reloads, so the
 * next test reads defaults again.
 */
using Assets.Scripts.Com.Services.InApp;
using UnityEngine;
using Xunit;

public class GlobalValuesTests : GameTest
{
	// A new run of the game: the engine re-reads PlayerPrefs, and the game's statics start again.
	private static void Restart()
	{
		Host.Reset();
		Reload(typeof(GlobalValues));
	}

	// The other tests run in the game's first session, as a new process starts it.
	public override void Dispose()
	{
		// The prefs are cleared before the reload; in the other order the reloaded statics would
		// read the values this test saved.
		PlayerPrefs.DeleteAll();
		Reload(typeof(GlobalValues));
		base.Dispose();
	}

	[Fact]
	public void PlayerValuesSurviveARestart()
	{
		Restart();
		Assert.Equal(400, GlobalValues.Energy);
		Assert.Equal(3, GlobalValues.Health);
		Assert.Equal(30, GlobalValues.Key);
		Assert.True(GlobalValues.NeedRopeTutorial);
		Assert.True(GlobalValues.IsFirstStart);

		GlobalValues.Energy = 1234;
		GlobalValues.Health = 1;
		GlobalValues.Key = 7;
		GlobalValues.CupCount_Ship = 2;
		GlobalValues.NeedRopeTutorial = false;
		// IsFirstStart stays true for the whole session that began it and reads false only after
		// the next Restart.
		Assert.True(GlobalValues.IsFirstStart);
		Restart();

		Assert.False(GlobalValues.IsFirstStart);
		Assert.Equal(1234, GlobalValues.Energy);
		Assert.Equal(1, GlobalValues.Health);
		Assert.Equal(7, GlobalValues.Key);
		Assert.Equal(2, GlobalValues.CupCount_Ship);
		// Devices cups were never written, so after the restart they read their default of 0,
		// while the ship count comes back as 2.
		Assert.Equal(0, GlobalValues.CupCount_Devices);
		Assert.False(GlobalValues.NeedRopeTutorial);
		Assert.True(GlobalValues.NeedFlyTutorial);
	}

	[Fact]
	public void SettersKeepTheirRules()
	{
		// Counts OnValuesChanged raises, to tell a clamped write, which still notifies, from a
		// rejected one.
		int changes = 0;
		System.Action changed = () => changes++;
		GlobalValues.OnValuesChanged += changed;
		try
		{
			// The four writes below are clamped: -20 becomes 0, 5000000 becomes MaxEnergy, 4 cups
			// become MaxCups and -1 becomes 0, and each one raises the event, so the count is 4.
			GlobalValues.Energy = -20;
			Assert.Equal(0, GlobalValues.Energy);
			GlobalValues.Energy = 5000000;
			Assert.Equal(GlobalValues.MaxEnergy, GlobalValues.Energy);
			GlobalValues.CupCount_MainScreen = 4;
			Assert.Equal(GlobalValues.MaxCups, GlobalValues.CupCount_MainScreen);
			GlobalValues.CupCount_Devices = -1;
			Assert.Equal(0, GlobalValues.CupCount_Devices);
			Assert.Equal(4, changes);

			// A negative key count is rejected outright: Key keeps 30 and no event fires, so the
			// count stays at 4.
			GlobalValues.Key = -1;
			Assert.Equal(30, GlobalValues.Key);
			Assert.Equal(4, changes);

			// Once it is cleared, the catch tutorial flag cannot be set back to true.
			GlobalValues.NeedCatchTutorial = false;
			GlobalValues.NeedCatchTutorial = true;
			Assert.False(GlobalValues.NeedCatchTutorial);
		}
		finally
		{
			GlobalValues.OnValuesChanged -= changed;
		}
	}

	[Fact]
	public void HeartsUpgradeRaisesTheHealthCap()
	{
		// Before the upgrade, MaxHealth is 3, so a write of 5 is clamped to 3.
		GlobalValues.Health = 5;
		Assert.Equal(3, GlobalValues.Health);

		// The addHearts purchase raises the cap to 5 but leaves current health at 3; the later
		// write of 6 is then clamped to 5.
		InAppDictionary.GetInAppDataByEnum(InAppProductType.addHearts).OnPurchaseAction();
		Assert.Equal(5, GlobalValues.MaxHealth);
		Assert.Equal(3, GlobalValues.Health);
		GlobalValues.Health = 6;
		Assert.Equal(5, GlobalValues.Health);
		// Even with the HEALTH key removed from PlayerPrefs, the getter still returns 5, so the
		// value read comes from memory.
		PlayerPrefs.DeleteKey("HEALTH");
		Assert.Equal(5, GlobalValues.Health);
	}
}
