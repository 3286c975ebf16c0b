using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using UnityEngine;
using Xunit;
using static ServiceScene;
using static UnityEngine.Host;

public class StoreTests : GameTest
{
	private GameObject _connecting;

	// The main scene's locked mini-game and room buttons, and the store's connection overlay.
	private void BuildScene()
	{
		var game = Button<MiniGameAvailabilityButton>("Lamps");
		SetField(game, "_needToUnlock", true);
		SetField(game, "_prefsName", "LAMPS_LOCK");
		SetField(game, "_lock", new GameObject("Lock"));
		var room = Button<RoomsAvailabilityButton>("Device");
		SetField(room, "_levelToLoad", LevelID.DeviceScene);
		SetField(room, "_priceLabel", new GameObject("Price").AddComponent<tk2dTextMesh>());
		SetField(room, "_buttonSprite", Sprite("Sprite"));
		var store = Inactive("InApp").AddComponent<InAppController>();
		SetField(store, "_connectionToStore", _connecting = new GameObject("Connecting"));
		store.gameObject.SetActive(true);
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
		SetField(Object.FindObjectOfType<MiniGameAvailabilityButton>(), "_priceToUnlock", price);

		ServiceScene.Click(button);
		Assert.Equal(offer, NativeDialog.Message);
	}

	[Fact]
	public void UnpaidPurchaseLeavesNothingToRestore()
	{
		Load("MainScene", BuildScene);
		InAppController.PurchaseProduct(InAppProductType.removeAds);
		Assert.Contains("Google Play billing: purchase remove_ads not paid", Logs);
		Assert.False(NativeDialog.IsShowing);

		InAppController.ShowConnectionToStore();
		InAppController.RestorePurchases();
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
