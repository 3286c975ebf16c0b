/*
 * Plays the catch mini-game by touch. PlayUntil steers the catcher under or away from the next
 * falling object, and Listed tells a wanted item from a wrong one. One test follows a caught item,
 * a wrong catch that costs a heart, and a full list that pays a reward and is replaced. The other
 * walks the tutorial's two scripted drops.
 */
using System;
using System.Linq;
using MiniGames.CatchTheObject.Controllers;
using MiniGames.CatchTheObject.Data;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;
using static MiniGameScenes;

public class CatchTests : GameTest
{
	// The player stands under the next falling object (at x 0) when it is wanted, away from it otherwise, until done.
	static bool PlayUntil(Func<Catch_ObjectController, bool> wanted, Func<bool> done)
	{
		// The loop gives up after 30 seconds of unscaled time so a game that never reaches done
		// cannot hang, and the caller asserts the returned result.
		var catcher = Object.FindObjectOfType<Catch_CatcherController>().transform;
		float end = Time.unscaledTime + 30;
		while (!done() && Time.unscaledTime < end)
		{
			// The next object is the lowest one still above a point 1.5 below the catcher, which
			// skips objects already past it. Each Touch also runs one frame.
			var next = Object.FindObjectsOfType<Catch_ObjectController>().Where(o => o.transform.position.y > catcher.position.y - 1.5f)
				.OrderBy(o => o.transform.position.y).FirstOrDefault();
			Touch(new Vector3(next != null && wanted(next) ? 0 : 4, 0, 0), TouchPhase.Moved);
		}
		return done();
	}

	static bool Listed(Catch_GameController game, Catch_ObjectController o)
	{
		// An object is wanted only when it is an ordinary object and its data is in the current
		// list; other object types never count.
		return o.ObjectType == CatchObjectType.Object && game.ItemsToCatch.Any(i => i.mData == o.mData);
	}

	[Fact]
	public void CaughtItemsAreMarkedWrongOnesCostHealthAndAFullListGivesAReward()
	{
		GlobalValues.NeedCatchTutorial = false;
		var game = Catch();
		Host.Frame();
		var list = game.ItemsToCatch;
		// Slot0 and Slot1 must show the list's first two items, compared by sprite name.
		var slots = Enumerable.Range(0, 2).Select(i => GameObject.Find("Slot" + i).GetComponent<Catch_ObjectGUIController>()).ToList();
		for (int i = 0; i < 2; i++)
		{
			var sprite = slots[i].View.mSprite;
			Assert.Equal(list[i].mData.SpriteName, sprite.Collection.spriteDefinitions[sprite.spriteId].name);
		}
		Assert.Equal(3, GlobalValues.Health);

		Assert.True(PlayUntil(o => Listed(game, o), () => list.Any(i => i.IsCatched)));
		int caught = list.FindIndex(i => i.IsCatched);
		Assert.True(slots[caught].transform.Find("Caught").gameObject.activeSelf);
		Assert.False(slots[1 - caught].transform.Find("Caught").gameObject.activeSelf);
		Assert.Equal(3, GlobalValues.Health);

		Assert.True(PlayUntil(o => o.ObjectType == CatchObjectType.Object && !Listed(game, o), () => GlobalValues.Health < 3));
		Assert.Equal(2, GlobalValues.Health);
		Assert.Equal("Fail", Object.FindObjectOfType<Animator>().triggers.Last());
		Assert.True(Object.FindObjectOfType<ParticleSystem>().isPlaying);

		int keys = GlobalValues.Key, energy = GlobalValues.Energy;
		// A full list is replaced by a new one, hence the reference check. The reward is either
		// one key or ten energy, not both, which the exclusive or checks.
		Assert.True(PlayUntil(o => Listed(game, o), () => game.ItemsToCatch != list));
		Assert.True(GlobalValues.Key == keys + 1 ^ GlobalValues.Energy == energy + 10);
		Assert.All(slots, s => Assert.False(s.transform.Find("Caught").gameObject.activeSelf));
		AssertNoExceptions();
	}

	[Fact]
	public void CatchTutorialCompletes()
	{
		var game = Catch();
		var input = Object.FindObjectOfType<Catch_InputController>();
		var catcher = Object.FindObjectOfType<Catch_CatcherController>().transform;

		// A wrong item falls and stops over the catcher: the player moves away to the left.
		Host.Frame();
		Assert.False(input.IsControllable);
		Assert.True(Host.RunUntil(() => input.IsControllable, 3));
		var wrong = Object.FindObjectOfType<Catch_ObjectController>();
		Assert.False(Listed(game, wrong));
		// Moving to x -3 takes the catcher away from the wrong item, and control ends until the
		// next drop.
		Touch(new Vector3(-3, 0, 0), TouchPhase.Moved);
		Assert.True(Host.RunUntil(() => !input.IsControllable, 1));

		// A listed item falls and stops to the right: the player moves under it and it falls in.
		Assert.True(Host.RunUntil(() => input.IsControllable, 3));
		Touch(new Vector3(3, 0, 0), TouchPhase.Moved);
		// The tutorial flag clears once the catcher reaches the listed item, before the catch
		// itself is counted.
		Assert.True(Host.RunUntil(() => !GlobalValues.NeedCatchTutorial, 1));
		Assert.True(Host.RunUntil(() => game.ItemsToCatch.Any(i => i.IsCatched), 3));
		Assert.Equal(3, GlobalValues.Health);
		Assert.Contains(Host.Logs, l => l == "correct catch");
		AssertNoExceptions();
	}
}
