/*
 * Tests the store popup through PopupManager's static events, whose calls are counted in fields.
 * The show button opens the popup, and its goods collider stays off while the open or close
 * animation runs. The backdrop fades to 0.7 alpha, and a second show click is refused. The hide
 * button closes the popup and destroys it. A second test loads another scene during the backdrop
 * fade-in and checks that the backdrop ends clear.
 */
using PopupFramework;
using UnityEngine;
using Xunit;

public class PopupTests : GameTest
{
	/// <summary>
	/// These count the calls made by the PopupManager events. _hideArgument keeps the last bool
	/// passed to OnPopupHide.
	/// </summary>
	private int _starts, _shows, _hides;
	private bool _hideArgument;

	private void Starting() { _starts++; }
	private void Shown() { _shows++; }
	private void Hidden(bool state) { _hides++; _hideArgument = state; }

	public PopupTests()
	{
		PopupManager.OnStartShowAnimation += Starting;
		PopupManager.OnPopupShow += Shown;
		PopupManager.OnPopupHide += Hidden;
	}

	/// <summary>
	/// The events are static and outlive this instance, so they are unsubscribed before base
	/// cleanup. A handler left behind would keep counting for later tests.
	/// </summary>
	public override void Dispose()
	{
		PopupManager.OnStartShowAnimation -= Starting;
		PopupManager.OnPopupShow -= Shown;
		PopupManager.OnPopupHide -= Hidden;
		base.Dispose();
	}

	// A scene with the store popup's show button.
	private static PopupShowButton StoreScene()
	{
		MenuScene.RegisterStorePopup();
		PopupShowButton showButton = null;
		Load("MainScene", () =>
		{
			MainCamera();
			showButton = Button<PopupShowButton>("StoreButton", 0, 0, null, "_showType", PopupType.Store);
		});
		return showButton;
	}

	[Fact]
	public void ShowButtonOpensThePopupWhichRefusesASecondAndHidesFromItsButton()
	{
		var showButton = StoreScene();

		Click(showButton);
		var popup = Object.FindObjectOfType<PopupWindow>();
		var goods = popup.transform.Find("Goods");
		Assert.True(PopupManager.IsWindowShowed);
		// The goods do not take clicks until the show animation ends.
		Assert.False(goods.GetComponent<Collider>().enabled);
		Assert.True(Host.RunUntil(() => _shows == 1, 1f));
		Assert.False(PopupManager.IsAnimating);
		Assert.Equal(new Vector2(1, 1), (Vector2)goods.localScale);
		Assert.True(goods.GetComponent<Collider>().enabled);
		Host.Run(0.1f);
		// A short while after showing, the backdrop sprite holds 0.7 alpha.
		Assert.Equal(0.7f, Object.FindObjectOfType<SpriteRenderer>().color.a, 3);

		showButton.GetComponent<tk2dUIItem>().SimulateClick();
		Host.Run(0.3f);
		Assert.Equal(1, _starts);
		Assert.Single(Object.FindObjectsOfType<PopupWindow>());

		popup.GetComponentInChildren<PopupHideButton>().GetComponent<tk2dUIItem>().SimulateClick();
		Assert.False(goods.GetComponent<Collider>().enabled);
		Assert.True(Host.RunUntil(() => _hides == 1, 1f));
		Assert.True(_hideArgument);
		Assert.False(PopupManager.IsWindowShowed);
		Assert.Equal(0f, goods.localScale.x, 3);
		// The destroyed window still exists until the frame ends, so one frame is run before
		// checking.
		Host.Frame();
		Assert.Empty(Object.FindObjectsOfType<PopupWindow>());
		Host.Run(0.3f);
		Assert.Equal(0f, Object.FindObjectOfType<SpriteRenderer>().color.a, 3);
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
	}

	[Fact]
	public void ASceneLoadedWhileThePopupBackdropFadesInIsNotLeftDimmed()
	{
		var showButton = StoreScene();
		Click(showButton);
		Host.Run(0.05f);
		Load("ShipScene", () => MainCamera());
		Host.Run(0.3f);
		// The backdrop from the old scene must not stay dimmed once the next scene is loaded.
		Assert.Equal(0f, Object.FindObjectOfType<SpriteRenderer>().color.a, 3);
	}
}
