/*
 * Scripted two-step tutorial. It spawns an item at a set point, freezes it and shows swipe hints
 * until the _pomogator transform leaves a range. It then repeats this with a target item to the
 * right. Input is locked while objects are placed and unlocked only while waiting for the player
 * to move. At the end it clears GlobalValues.NeedCatchTutorial and calls RaiseOnTutorialComplete,
 * whose event the game controller waits on before starting play.
 */
using System.Collections;
using Com;
using MiniGames.CatchTheObject.Controllers;
using MiniGames.CatchTheObject.Data;
using TutorialFramework;
using UnityEngine;


namespace MiniGames.CatchTheObject.Tutorial
{
	public class Catch_tutorial : AbstractTutorial
	{
		[SerializeField] private Transform _incorrectItemSpawnPoint;
		[SerializeField] private Transform _correctItemSpawnPoint;
		[SerializeField] private Transform _pomogatorStartPoint;
		[SerializeField] private Transform _pomogator;

		public event System.Action OnTutorialStart;

		public override void StartTutorial()
		{
			RaiseOnTutorialStart();

			StartCoroutine(StartTutorialCoroutine());
		}

		private IEnumerator StartTutorialCoroutine()
		{
			_pomogator.transform.position = _pomogatorStartPoint.position;
			Catch_InputController.Instance.SetControllableState(false);
			// Targets must exist before GetCorrectItemData picks one later.
			Catch_GameController.Instance.UpdateItemsToCatch();

		Catch_ObjectController wrongobj = Catch_SpawnController.Instance.SpawnObject(GetWrongItemData(), _incorrectItemSpawnPoint.position);

			yield return new WaitForSeconds(1.25f);

			wrongobj.SetMove(false);

			// Started by name so that StopCoroutine with the same string can stop it; renaming the
			// method breaks both calls.
			StartCoroutine("ShowSwipeLeftGestureCoroutine");

			Catch_InputController.Instance.SetControllableState(true);

			// Waits until x leaves the open range (-1, 1.4), that is, until x ≤ -1 or x ≥ 1.4.
			while(_pomogator.transform.position.x > -1f && _pomogator.transform.position.x < 1.4f)
			{
				yield return new WaitForEndOfFrame();
			}

			StopCoroutine("ShowSwipeLeftGestureCoroutine");

			Catch_InputController.Instance.SetControllableState(false);

			wrongobj.SetMove(true);
			yield return new WaitForSeconds(0.3f);

			Catch_ObjectController trueObject = Catch_SpawnController.Instance.SpawnObject(GetCorrectItemData(), _correctItemSpawnPoint.position);

			yield return new WaitForSeconds(1.2f);
			trueObject.SetMove(false);

			StartCoroutine("ShowSwipeRightGestureCoroutine");

			Catch_InputController.Instance.SetControllableState(true);

			// Input is left enabled from here on.
			while(_pomogator.transform.position.x < 1.3f)
			{
				yield return new WaitForEndOfFrame();
			}

			StopCoroutine("ShowSwipeRightGestureCoroutine");

			trueObject.SetMove(true);

			// Cleared before completion, so later runs skip the tutorial.
			GlobalValues.NeedCatchTutorial = false;

			RaiseOnTutorialComplete();
		}

		private IEnumerator ShowSwipeLeftGestureCoroutine()
		{
			while(true)
			{
				ShowSwipeGesture(_pomogator.transform.position + Vector3.up, Vector3.left, 3f);
				yield return new WaitForSeconds(2.5f);
			}
		}
		
		private IEnumerator ShowSwipeRightGestureCoroutine()
		{
			while(true)
			{
				ShowSwipeGesture(_pomogator.transform.position + Vector3.up, Vector3.right, 3f);
				yield return new WaitForSeconds(2.5f);
			}
		}

		private ItemData GetWrongItemData()
		{
			return Catch_GameController.Instance.ItemsData.PeekRandomItem();
		}

		private ItemData GetCorrectItemData()
		{
			return Catch_GameController.Instance.ItemsToCatch.PeekRandomItem().mData;
		}

		private void RaiseOnTutorialStart()
		{
			if(OnTutorialStart != null)
				OnTutorialStart.Invoke();
		}
	}
}
