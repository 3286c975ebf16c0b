/*
 * Checks the store: which pack is offered when a locked mini-game or room is clicked without
 * enough to pay, and what purchases and restores leave behind. BuildScene adds the two buttons and
 * an InAppController, and keeps its connection overlay in _connecting.
 * GooglePlayBilling.AnswerPaid decides whether a purchase counts as paid.
 */
using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using UnityEngine;
using Xunit;
using static UnityEngine.Host;

public class StoreTests : GameTest
{
	private GameObject _connecting;

	// The main scene's locked mini-game and room buttons, and the store's connection overlay.
	private void BuildScene()
	{
		Button<MiniGameAvailabilityButton>("Lamps", 0, 0, null, "_needToUnlock", true, "_prefsName", "LAMPS_LOCK", "_lock", Node("Lock"));
		Button<RoomsAvailabilityButton>("Device", 0, 0, null, "_levelToLoad", LevelID.DeviceScene, "_priceLabel", Add<tk2dTextMesh>(Node("Price")),
			"_buttonSprite", Add<tk2dSprite>(Node("Sprite")));
		Add<InAppController>(Inactive("InApp"), "_connectionToStore", _connecting = Node("Connecting")).gameObject.SetActive(true);
	}

	[Theory]
	[InlineData("Lamps", 5400, "Хотите докупить 5000 энергии за 149RUB?")]
	[InlineData("Lamps", 5401, "Хотите докупить 10000 энергии за 229RUB?")]
	[InlineData("Device", 0, "Хотите докупить 50 ключей за 75RUB?")]
	public void OfferPicksThePackByTheShortfall(string button, int price, string offer)
	{
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		GlobalValues.Key = 0;
		Load("MainScene", BuildScene);
		// _priceToUnlock is set after Load, on the live button. A price of 5400 still gets the
		// 5000 pack and 5401 gets the 10000 pack. Device, with keys at 0, gets the 50-key pack.
		SetField(Object.FindObjectOfType<MiniGameAvailabilityButton>(), "_priceToUnlock", price);

		Click(button);
		Assert.Equal(offer, NativeDialog.Message);
	}

	[Fact]
	public void UnpaidPurchaseLeavesNothingToRestore()
	{
		Load("MainScene", BuildScene);
		// Without AnswerPaid, the remove-ads purchase is logged as not paid, shows no dialog, and
		// ads stay active after the restore.
		InAppController.PurchaseProduct(InAppProductType.removeAds);
		Assert.Contains("Google Play billing: purchase remove_ads not paid", Logs);
		Assert.False(NativeDialog.IsShowing);

		InAppController.ShowConnectionToStore();
		InAppController.RestorePurchases();
		// The overlay shows during the restore and is hidden once YieldRestoreTime has passed; the
		// extra 0.1 s is a margin.
		Assert.True(_connecting.activeSelf);
		Run(InAppController.YieldRestoreTime + 0.1f);
		Assert.Equal("Нет покупок доступных для восстановления", NativeDialog.Message);
		Assert.False(_connecting.activeSelf);
		Assert.True(InAppDictionary.IsAdActive());
	}

	[Fact]
	public void PaidUpgradeIsKeptAndComesBackOnRestore()
	{
		GooglePlayBilling.AnswerPaid = true;
		Load("MainScene", BuildScene);
		InAppController.PurchaseProduct(InAppProductType.addHearts);
		Assert.Equal("Покупка совершена", NativeDialog.Message);
		Assert.Contains("Statistic: PROFIT / buy_inapp / add_hearts / 149", Logs);
		// The hearts upgrade raises MaxHealth to 5 and logs a profit of 149.
		Assert.Equal(5, GlobalValues.MaxHealth);

		// A fresh install: the kept upgrade comes back; a second restore finds it already there.
		PlayerPrefs.DeleteAll();
		InAppController.RestorePurchases();
		Run(InAppController.YieldRestoreTime + 0.1f);
		Assert.Equal("Восстановление покупок прошло успешно", NativeDialog.Message);
		Assert.True(InAppDictionary.IsHeartsUpgrade());
		InAppController.RestorePurchases();
		Run(InAppController.YieldRestoreTime + 0.1f);
		Assert.Equal("Все доступные для восстановления покупки уже сделаны", NativeDialog.Message);
	}
}
