/*
 * Drives the back key through MenuScene.Back in two scenes. With the store popup open, the first
 * press only hides the popup, and the second starts loading the ship scene through the back
 * button's level changer. With a quit button, two presses raise a single native dialog. Pressing
 * "Нет" leaves the game running, and a later press answered with "Да" requests quit.
 */
using LevelChangerFramework;
using UnityEngine;
using Xunit;

public class BackKeyTests : GameTest
{
	public override void Dispose()
	{
		// CloseAppButton keeps its shown flag in a static field that would outlive this test, so
		// it is cleared before the engine state is reset.
		SetStatic(typeof(CloseAppButton), "_isShowed", false);
		base.Dispose();
	}

	[Fact]
	public void BackKeyHidesAnOpenPopupFirstThenRunsTheScenesBackAction()
	{
		MenuScene.RegisterStorePopup();
		Assert.True(MenuScene.StartGame(() =>
		{
			new GameObject("BackKey", typeof(AndroidBackButton));
			var toShip = Button<LevelChangerButton>("ToShip", 0, 0, null, "_levelToLoad", LevelID.ShipScene);
			// The back button is built inactive, so `_button` points at the ship-scene changer
			// before the component wakes.
			Add<BackLoadButton>(Inactive("Back"), "_button", toShip).gameObject.SetActive(true);
		}));
		PopupManager.ShowPopup(PopupType.Store);
		Assert.True(Host.RunUntil(() => !PopupManager.IsAnimating, 1f));

		MenuScene.Back();
		Assert.True(Host.RunUntil(() => !PopupManager.IsWindowShowed, 1f));
		// The first press is spent on the popup, so no level load has started yet.
		Assert.False(LevelManager.IsLoading);

		MenuScene.Back();
		Assert.True(LevelManager.IsLoading);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "ShipScene", 2f));
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
	}

	[Fact]
	public void QuitDialogAsksOnce()
	{
		Load("MainScene", () =>
		{
			new GameObject("BackKey", typeof(AndroidBackButton));
			new GameObject("Quit", typeof(CloseAppButton));
		});

		MenuScene.Back();
		MenuScene.Back();
		Assert.Equal("Внимание!", NativeDialog.Title);
		Assert.Equal("Покинуть игру? ", NativeDialog.Message);
		NativeDialog.Press("Нет");
		Assert.False(NativeDialog.IsShowing);
		Host.Run(0.5f);
		Assert.False(Host.QuitRequested);

		MenuScene.Back();
		NativeDialog.Press("Да");
		Assert.True(Host.QuitRequested);
	}
}
