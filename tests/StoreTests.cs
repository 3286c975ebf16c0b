using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	private MiniGameAvailabilityButton _miniGame;
	private GameObject _connecting;

	// The main scene's locked mini-game and room buttons, and the store's connection overlay.
	private void BuildScene()
	{
		_miniGame = ServiceScene.Button<MiniGameAvailabilityButton>("Lamps");
		Host.SetField(_miniGame, "_levelToLoad", LevelID.LampsMiniGame);
		Host.SetField(_miniGame, "_needToUnlock", true);
		Host.SetField(_miniGame, "_prefsName", "LAMPS_LOCK");
		Host.SetField(_miniGame, "_lock", new GameObject("Lock"));
		foreach (var level in new[] { LevelID.DeviceScene, LevelID.ShipScene })
		{
			var room = ServiceScene.Button<RoomsAvailabilityButton>(level.ToString());
			Host.SetField(room, "_levelToLoad", level);
			Host.SetField(room, "_priceLabel", new GameObject("Price").AddComponent<tk2dTextMesh>());
			Host.SetField(room, "_buttonSprite", ServiceScene.Sprite("Sprite"));
		}
		var store = new GameObject("InApp");
		store.SetActive(false);
		_connecting = new GameObject("Connecting");
		Host.SetField(store.AddComponent<InAppController>(), "_connectionToStore", _connecting);
		store.SetActive(true);
	}

	private void Click(string name)
	{
		GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick();
	}

	private void OfferEnergy(int price)
	{
		Host.SetField(_miniGame, "_priceToUnlock", price);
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
		ServiceScene.Load("MainScene", BuildScene);
		Host.SetField(_miniGame, "_priceToUnlock", price);

		Click(button);

		Assert.True(NativeDialog.IsShowing);
		Assert.Equal(offer, NativeDialog.Message);
		NativeDialog.Press("Нет");
		Assert.False(NativeDialog.IsShowing);
	}

	[Fact]
	public void UnpaidPurchaseAndRestoreChangeNothingAndSaySo()
	{
		ServiceScene.Load("MainScene", BuildScene);
		Host.Run(0.1f);
		OfferEnergy(1000);
		NativeDialog.Press("Да");

		Assert.Contains("Google Play billing: purchase energy_1500 not paid", Host.Logs);
		Assert.False(NativeDialog.IsShowing);
		Assert.Equal(400, GlobalValues.Energy);

		InAppController.ShowConnectionToStore();
		InAppController.RestorePurchases();
		Assert.True(_connecting.activeSelf);
		Host.Run(InAppController.YieldRestoreTime + 0.1f);

		Assert.Equal("Нет покупок доступных для восстановления", NativeDialog.Message);
		Assert.False(_connecting.activeSelf);
		Assert.True(InAppDictionary.IsAdActive());
		Assert.False(InAppDictionary.IsHeartsUpgrade());
	}

	[Fact]
	public void PaidAnswerAppliesTheProductAndRestoreBringsBackUpgrades()
	{
		GooglePlayBilling.AnswerPaid = true;
		ServiceScene.Load("MainScene", BuildScene);
		OfferEnergy(1000);
		NativeDialog.Press("Да");

		Assert.Equal(1900, GlobalValues.Energy);
		Assert.Equal("Покупка совершена", NativeDialog.Message);
		Assert.Contains("Statistic: PROFIT / buy_inapp / energy_1500 / 75", Host.Logs);
		NativeDialog.Press("OK");

		InAppController.PurchaseProduct(InAppProductType.addHearts);
		NativeDialog.Press("OK");
		Assert.Equal(5, GlobalValues.MaxHealth);

		// A fresh install: the kept upgrade comes back, the used-up energy does not.
		PlayerPrefs.DeleteAll();
		InAppController.RestorePurchases();
		Host.Run(InAppController.YieldRestoreTime + 0.1f);
		Assert.Equal("Восстановление покупок прошло успешно", NativeDialog.Message);
		Assert.True(InAppDictionary.IsHeartsUpgrade());
		Assert.Equal(400, GlobalValues.Energy);

		InAppController.RestorePurchases();
		Host.Run(InAppController.YieldRestoreTime + 0.1f);
		Assert.Equal("Все доступные для восстановления покупки уже сделаны", NativeDialog.Message);
	}
}
