using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using UnityEngine;
using Xunit;
using static ServiceScene;
using static UnityEngine.Host;

public class StoreTests : GameTest
{
	private MiniGameAvailabilityButton _miniGame;
	private GameObject _connecting;

	// The main scene's locked mini-game and room buttons, and the store's connection overlay.
	private void BuildScene()
	{
		_miniGame = Button<MiniGameAvailabilityButton>("Lamps");
		SetField(_miniGame, "_needToUnlock", true);
		SetField(_miniGame, "_prefsName", "LAMPS_LOCK");
		SetField(_miniGame, "_lock", new GameObject("Lock"));
		foreach (var level in new[] { LevelID.DeviceScene, LevelID.ShipScene })
		{
			var room = Button<RoomsAvailabilityButton>(level.ToString());
			SetField(room, "_levelToLoad", level);
			SetField(room, "_priceLabel", new GameObject("Price").AddComponent<tk2dTextMesh>());
			SetField(room, "_buttonSprite", Sprite("Sprite"));
		}
		var store = Inactive("InApp").AddComponent<InAppController>();
		SetField(store, "_connectionToStore", _connecting = new GameObject("Connecting"));
		store.gameObject.SetActive(true);
	}

	private void OfferEnergy(int price)
	{
		SetField(_miniGame, "_priceToUnlock", price);
		Click("Lamps");
	}

	[Theory]
	[InlineData("Lamps", 1000, 400, "Хотите докупить 1500 энергии за 75RUB?")]
	[InlineData("Lamps", 5400, 400, "Хотите докупить 5000 энергии за 149RUB?")]
	[InlineData("Lamps", 5401, 400, "Хотите докупить 10000 энергии за 229RUB?")]
	[InlineData("DeviceScene", 50, 0, "Хотите докупить 50 ключей за 75RUB?")]
	[InlineData("ShipScene", 100, 49, "Хотите докупить 100 ключей за 149RUB?")]
	public void OfferPicksThePackByTheShortfall(string button, int price, int have, string offer)
	{
		TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
		GlobalValues.Key = have;
		Load("MainScene", BuildScene);
		SetField(_miniGame, "_priceToUnlock", price);

		Click(button);
		Assert.Equal(offer, NativeDialog.Message);
	}

	[Fact]
	public void UnpaidPurchaseAndRestoreChangeNothingAndSaySo()
	{
		Load("MainScene", BuildScene);
		OfferEnergy(1000);
		NativeDialog.Press("Да");

		Assert.Contains("Google Play billing: purchase energy_1500 not paid", Logs);
		Assert.False(NativeDialog.IsShowing);
		Assert.Equal(400, GlobalValues.Energy);

		InAppController.ShowConnectionToStore();
		InAppController.RestorePurchases();
		Assert.True(_connecting.activeSelf);
		Run(InAppController.YieldRestoreTime + 0.1f);

		Assert.Equal("Нет покупок доступных для восстановления", NativeDialog.Message);
		Assert.False(_connecting.activeSelf);
		Assert.True(InAppDictionary.IsAdActive());
	}

	[Fact]
	public void PaidAnswerAppliesTheProductAndRestoreBringsBackUpgrades()
	{
		GooglePlayBilling.AnswerPaid = true;
		Load("MainScene", BuildScene);
		OfferEnergy(1000);
		NativeDialog.Press("Да");

		Assert.Equal(1900, GlobalValues.Energy);
		Assert.Equal("Покупка совершена", NativeDialog.Message);
		Assert.Contains("Statistic: PROFIT / buy_inapp / energy_1500 / 75", Logs);
		NativeDialog.Press("OK");

		InAppController.PurchaseProduct(InAppProductType.addHearts);
		NativeDialog.Press("OK");
		Assert.Equal(5, GlobalValues.MaxHealth);

		// A fresh install: the kept upgrade comes back, the used-up energy does not.
		PlayerPrefs.DeleteAll();
		InAppController.RestorePurchases();
		Run(InAppController.YieldRestoreTime + 0.1f);
		Assert.Equal("Восстановление покупок прошло успешно", NativeDialog.Message);
		Assert.True(InAppDictionary.IsHeartsUpgrade());
		Assert.Equal(400, GlobalValues.Energy);

		InAppController.RestorePurchases();
		Run(InAppController.YieldRestoreTime + 0.1f);
		Assert.Equal("Все доступные для восстановления покупки уже сделаны", NativeDialog.Message);
	}
}
