/*
 * Tests how the room pet reacts to input, judged by the animator triggers recorded in
 * Pet.triggers. Taps and swipes fire body-part triggers. A non-cancelable animation or a held
 * arrow holds taps back. A special animation costs energy, and energy bands switch the visible
 * character. The pet's ask-to-play sound depends on whether an item is broken. Build runs one
 * second so the room's opening finishes, then clears the triggers so each test sees only its own.
 */
using Tamagochi;
using UnityEngine;
using Xunit;

public class PetTests : GameTest
{
	private RoomScene _room;

	private void Build()
	{
		RoomScene.Launch();
		_room = RoomScene.Enter();
		Host.Run(1);
		_room.Pet.triggers.Clear();
	}

	[Fact]
	public void TapsOnHeadBodyAndLegsAndSwipesPlayTheirAnimations()
	{
		Build();
		Click(_room.Head.transform);
		// The head controller has two states, so a second tap plays HeadTap1.
		Click(_room.Head.transform);
		Click(_room.LeftLeg.transform);
		// A positive drag gives Jump0 and a negative one gives Crouch0.
		_room.Swipe(60);
		_room.Swipe(-60);
		Click(_room.Torso.transform);

		Assert.Equal(new[] { "HeadTap0", "HeadTap1", "LeftLeg0", "Jump0", "Crouch0", "Stomach0" }, _room.Pet.triggers);
		AssertNoExceptions();
	}

	[Fact]
	public void TapsWaitForANonCancelableAnimationAndWhileTheRoomMoves()
	{
		Build();
		var right = _room.Right.GetComponent<tk2dUIItem>();
		Click(_room.Torso.transform);
		Click(_room.Head.transform);
		// While the stomach animation's one-second lock runs, the head tap adds no trigger.
		Assert.Equal(new[] { "Stomach0" }, _room.Pet.triggers);
		Host.Run(1);
		Click(_room.Head.transform);

		right.SimulateDown();
		// With the right arrow held, the head tap adds no trigger.
		Click(_room.Head.transform);
		right.SimulateRelease();
		Click(_room.Head.transform);
		Assert.Equal(new[] { "Stomach0", "HeadTap0", "MoveRight0", "StopMove0", "HeadTap1" }, _room.Pet.triggers);
	}

	[Fact]
	public void ASpecialAnimationCostsItsEnergyAndEnergyBandsSwitchTheMood()
	{
		// An energy of 120 falls in the 100-299 band, which is Bored.
		GlobalValues.Energy = 120;
		Build();
		var mood = TamaCharacterStateController.instance;
		Assert.Equal(TamaCharacterStateController.CharacterState.Bored, mood.GetCurrentState());
		Assert.True(_room.Nolik.activeSelf);

		_room.Player.ShowSpecialAnimation(1);
		Assert.Equal(new[] { "Phone" }, _room.Pet.triggers);
		Assert.Equal(120, GlobalValues.Energy);
		Host.Run(3.1f);
		// The phone animation lasts 3 seconds and then costs 50: 120 - 50 = 70. That drops into
		// the 0-99 band, which is Bolt.
		Assert.Equal(70, GlobalValues.Energy);
		Assert.Equal(TamaCharacterStateController.CharacterState.Bolt, mood.GetCurrentState());
		Assert.True(_room.Bolt.activeSelf);
		Assert.False(_room.Nolik.activeSelf);

		// 70 + 1500 = 1570, which lies in the 300+ band, which is Default.
		GlobalValues.Energy += 1500;
		Assert.Equal(TamaCharacterStateController.CharacterState.Default, mood.GetCurrentState());
		Assert.True(_room.Nolik.activeSelf);
		Assert.False(_room.Bolt.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ThePetAsksToPlayUnlessAnItemIsBroken(bool broken)
	{
		RoomScene.Launch();
		RoomScene.Unlock(false, RoomScene.Parts);
		RoomScene.Data(Rooms.RoomRepairedDetail.TableBabyMonitor).Broken = broken;
		var room = RoomScene.Enter();
		Add<TamaPlayer>(Node("TamaPlayer"), "_playerAnimator", room.Pet, "_anmationController", room.Player);
		// The TamaPlayer added after entering needs about two seconds to give the thumb animation
		// and the sound.
		Host.Run(2.1f);
		Assert.Contains("ThumbLeftDown", room.Pet.triggers);
		Assert.Equal(!broken, RoomScene.Played("Давай играть"));
	}

	[Fact]
	public void APlayerSwitchedOffAndOnTakesEachTapOnceAndAnimatesAgain()
	{
		Build();
		var player = _room.Player.gameObject;
		var right = _room.Right.GetComponent<tk2dUIItem>();
		Click(_room.Torso.transform);
		player.SetActive(false);
		// A press made while the player is inactive gives no MoveRight0. The release after
		// reactivation gives only StopMove0.
		right.SimulateDown();
		player.SetActive(true);
		right.SimulateRelease();
		Click(_room.Head.transform);
		player.SetActive(false);
		// A tap while the player is inactive adds nothing, so HeadTap0 appears once.
		Click(_room.Head.transform);
		Assert.Equal(new[] { "Stomach0", "StopMove0", "HeadTap0" }, _room.Pet.triggers);
	}
}
