/*
 * Checks buying a locked room with keys and a locked mini-game with energy, through the native
 * confirmation dialog. Build launches and enters the room, and its extra callback adds a Ship room
 * button on the left and a Fly mini-game button on the right. The button, price label and lock are
 * kept in fields. Each test sets keys, energy, network or the billing answer before Build, then
 * answers the dialog with NativeDialog.Press.
 */
using LevelChangerFramework;
using UnityEngine;
using Xunit;

public class UnlockTests : GameTest
{
	private RoomsAvailabilityButton _room;
	private MiniGameAvailabilityButton _game;
	private GameObject _lock;
	private tk2dTextMesh _price;

	private void Build()
	{
		RoomScene.Launch();
		RoomScene.Enter(extra: () =>
		{
			_room = Button<RoomsAvailabilityButton>("Ship", -3, 0, null, "_levelToLoad", LevelID.ShipScene,
				"_priceLabel", _price = Add<tk2dTextMesh>(Node("Price")), "_buttonSprite", Add<tk2dSprite>(Node("Sprite")), "_lockerState", Node("RoomLock"));
			_game = Button<MiniGameAvailabilityButton>("Fly", 3, 0, null, "_levelToLoad", LevelID.FlyMiniGame,
				"_needToUnlock", true, "_prefsName", "FLY_UNLOCK", "_lock", _lock = Node("GameLock"));
		});
	}

	[Fact]
	public void RoomIsBoughtWithKeysAfterYes()
	{
		GlobalValues.Key = 130;
		Build();
		// With 130 keys the price label reads 100. Saying yes leaves 30 keys, marks ShipScene
		// available and loads it.
		Assert.Equal("100", _price.text);

		Click(_room.gameObject.transform);
		Assert.Equal("Вы действительно хотите открыть новую локацию за 100 ключей?", NativeDialog.Message);
		NativeDialog.Press("Да");

		Assert.Equal(30, GlobalValues.Key);
		Assert.True(RoomsAvailabilityDictionary.GetAvailabilityData(LevelID.ShipScene).IsAvailability);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "ShipScene" && !LevelManager.IsLoading, 5));
		AssertNoExceptions();
	}

	[Fact]
	public void MiniGameIsOpenedForEnergyAfterYesThenLoads()
	{
		GlobalValues.Energy = 1500;
		Build();
		// The lock shows until the game is paid for. Saying yes takes 1000 of the 1500 energy and
		// hides the lock.
		Assert.True(_lock.activeSelf);

		Click(_game.gameObject.transform);
		Assert.Equal("Вы действительно хотите открыть новую миниигру за 1000 энергии?", NativeDialog.Message);
		NativeDialog.Press("Да");
		Assert.Equal(500, GlobalValues.Energy);
		Assert.False(_lock.activeSelf);

		// The second click loads Fly with no dialog and no further charge, and records MainScene
		// as the level to return to.
		Click(_game.gameObject.transform);
		Assert.False(NativeDialog.IsShowing);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Fly" && !LevelManager.IsLoading, 5));
		Assert.Equal(LevelID.MainScene, MiniGameAvailabilityButton.LevelToBack);
		Assert.Equal(500, GlobalValues.Energy);
	}

	[Fact]
	public void OfflineARoomShortOfKeysSaysSoAndThatTheConnectionIsMissing()
	{
		// With no network, a room click while short of keys plays the short-of-keys sound and
		// shows a no-connection dialog. The keys stay at 30, the amount Build starts with when no
		// test sets them.
		Application.reachability = NetworkReachability.NotReachable;
		Build();
		Click(_room.gameObject.transform);
		Assert.True(RoomScene.Played("Мало ключей"));
		Assert.Equal("Нет подключения к интернету!", NativeDialog.Title);
		NativeDialog.Press("OK");
		Assert.False(NativeDialog.IsShowing);
		Assert.Equal(30, GlobalValues.Key);
	}

	[Theory]
	[InlineData(true, false, "У вас мало ключей!", "Хотите докупить 100 ключей за 149RUB?", "Мало ключей")]
	[InlineData(false, false, "У вас мало энергии!", "Хотите докупить 1500 энергии за 75RUB?", "Нехватает энергии")]
	[InlineData(true, true, "У вас мало ключей!", "Хотите докупить 100 ключей за 149RUB?", "Мало ключей")]
	public void WhenShortTheStoreOfferIsMadeAndOnlyAPaidAnswerAddsThePack(bool room, bool paid, string title, string offer, string sound)
	{
		GooglePlayBilling.AnswerPaid = paid;
		Build();
		var button = room ? _room.gameObject : _game.gameObject;

		Click(button.transform);
		Assert.Equal(title, NativeDialog.Title);
		Assert.Equal(offer, NativeDialog.Message);
		// Saying no closes the dialog and plays the shortage sound.
		NativeDialog.Press("Нет");
		Assert.True(RoomScene.Played(sound));
		Assert.False(NativeDialog.IsShowing);

		Click(button.transform);
		// Saying yes adds 100 keys, from 30 to 130, only when billing answers paid. Energy stays
		// at 400, neither the room nor the game unlocks, and the scene stays MainScene.
		NativeDialog.Press("Да");
		Assert.Equal(paid ? 130 : 30, GlobalValues.Key);
		Assert.Equal(400, GlobalValues.Energy);
		Assert.Equal(paid, NativeDialog.IsShowing && NativeDialog.Message == "Покупка совершена");
		Assert.False(RoomsAvailabilityDictionary.GetAvailabilityData(LevelID.ShipScene).IsAvailability);
		Assert.True(_lock.activeSelf);
		Assert.Equal("MainScene", Application.loadedLevelName);
	}
}
