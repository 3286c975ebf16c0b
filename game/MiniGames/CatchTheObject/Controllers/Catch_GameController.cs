/*
 * Runs a round of the catch mini-game. It picks a batch of target items, spawns objects on a
 * timer, judges each caught item against the targets and tracks health. Start runs the tutorial
 * first when GlobalValues asks for it. Verdicts go out through static events that the catcher, the
 * reward controller and the slot GUI listen to. Instance is set in Init, so the spawner and the
 * tutorial can read the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com;
using MiniGames.CatchTheObject.Data;
using MiniGames.CatchTheObject.Tutorial;
using UnityEngine;


namespace MiniGames.CatchTheObject.Controllers
{
	public class Catch_GameController : AbstractMiniGameController
	{
		private List<ItemToCatch> _itemsToCatch;
		private List<ItemData> _itemsData = new List<ItemData>();

		[SerializeField] private GameData _gameData;
		[SerializeField] private Catch_CatcherController _catcher;
		[SerializeField] private Catch_tutorial _tutorial;
		public static  Catch_GameController Instance;

		public static event Action OnGameStarted;
		public static event Action OnGameEnded;
		public static event Action OnPlayerFailed;
		public static event Action<List<ItemToCatch>> OnItemsToCatchUpdate;
		public static event Action<ItemData> OnCatchObject;
		public static event Action<bool> OnCorrectCatch;
		public static event Action OnCompleteSequence;

		public List<ItemToCatch> ItemsToCatch => _itemsToCatch;
		public List<ItemData> ItemsData => _itemsData;

		protected override void Init()
		{
			Instance = this;
		}

		private void Start()
		{
			GlobalValues.Health += 100;
			if (GlobalValues.NeedCatchTutorial)
			{
				_tutorial.OnTutorialComplete += OnTutorialCompleteHandler;
				_tutorial.StartTutorial();
			}
			else
				StartGame();
		}

		private void OnEnable()
		{
			OnCorrectCatch += Catch_GameController_OnCorrectCatch;
			OnGameStateChange += Catch_GameController_OnGameStateChange;
			_catcher.OnCatchObject += OnCatchItemHandler;
			AdvertismentController.onRewardAdContinueGame += ContinueGame;
		}
		private void OnDisable()
		{
			OnCorrectCatch -= Catch_GameController_OnCorrectCatch;
			OnGameStateChange -= Catch_GameController_OnGameStateChange;
			_catcher.OnCatchObject -= OnCatchItemHandler;
			AdvertismentController.onRewardAdContinueGame -= ContinueGame;
		}

		public void ContinueGame()
		{
			// Resuming after a rewarded ad restarts spawning and always draws a fresh target
			// batch.
			StartCoroutine(GameSpawnCycleCoroutine());
			UpdateItemsToCatch();
			GameStateChanged(true);
		}

		protected override void StartGame()
		{
			// Existing targets are kept unless there are none or all are caught, so a restart
			// continues an unfinished batch.
			if (ItemsToCatch ==null || ItemsToCatch.Find(a=> !a.IsCatched) == null)
			{
				UpdateItemsToCatch();
			}

			StartCoroutine(GameSpawnCycleCoroutine());

			RaiseOnGameStarted();

			GameStateChanged(true);
		}
		protected override void StopGame()
		{
			StopAllCoroutines();
			GameStateChanged(false);
		}

		public void UpdateItemsToCatch()
		{
			// Draws ItemsToCatchCapacity targets from the _itemsData pool. When the pool runs dry,
			// it is refilled from all data minus the targets already drawn in this batch. Example:
			// capacity 5 with 2 left takes those 2, refills, then takes 3 more.
			_itemsToCatch = new List<ItemToCatch>();

			for (int i = 0; i < _gameData.ItemsToCatchCapacity; i++)
			{
				if(_itemsData.Count==0||_itemsData==null)
				{
					_itemsData = Catch_DataController.Instance.GetAllData();
					foreach(var item in _itemsToCatch)
					{
						_itemsData.Remove(item.mData);
					}
				}
				var wItem = _itemsData.PopRandomItem();
				ItemToCatch wObj = new ItemToCatch(wItem);
				_itemsToCatch.Add(wObj);
			}

			RaiseOnItemsToCatchUpdate(_itemsToCatch);
		}

		private IEnumerator GameSpawnCycleCoroutine()
		{
			while (true)
			{
				// The wait comes first, so the first object appears SpawnTime seconds after start;
				// the loop ends only through StopAllCoroutines.
				yield return new WaitForSeconds(_gameData.SpawnTime);
				Catch_SpawnController.Instance.SpawnObject();
			}
		}

		private void OnCatchItemHandler(ItemData data)
		{
			// ItemData has no equality override, so this matches by reference against the target
			// batch.
			var wItem = _itemsToCatch.Find(a => a.mData==data);
			if (wItem !=null)
			{
				// The verdict is raised before the entry is marked, so OnCorrectCatch handlers
				// still see it as uncaught.
				RaiseOnCorrectCatch(true);
				wItem.SetCatchedState(true);
				
				RaiseOnItemsToCatchUpdate(_itemsToCatch);
				
				Debug.Log("correct catch");
			}
			else
			{
				RaiseOnCorrectCatch(false);
				Debug.Log("Fail catch");
			}

			RaiseOnCatchObject(data);
			
			// Once every target is caught, the reward listeners fire and a new batch replaces the
			// list.
			wItem = ItemsToCatch.Find(a => !a.IsCatched);
			if(wItem==null)
			{
				RaiseOnCompleteSequence();
				UpdateItemsToCatch();
			}
		}
		
		private void Catch_GameController_OnCorrectCatch(bool isCorrectCatch)
		{
			// Only wrong catches cost health, but the zero check runs after every verdict.
			if (!isCorrectCatch) GlobalValues.Health--;
			if(GlobalValues.Health<=0)
			{
				StopGame();
			}
		}

		private void Catch_GameController_OnGameStateChange(bool isEnable)
		{
			if(isEnable)
			{
				// Each change to an enabled state adds one health on top of the 100 added in
				// Start.
				GlobalValues.Health++;
			}
		}

		private void OnTutorialCompleteHandler()
		{
			// Unsubscribed before starting, so the handler runs once per tutorial.
			_tutorial.OnTutorialComplete -= OnTutorialCompleteHandler;
			StartGame();
		}

		private void RaiseOnGameStarted()
		{
			if (OnGameStarted != null) OnGameStarted.Invoke();
		}
		private void RaiseOnPlayerFailed()
		{
			if (OnPlayerFailed != null) OnPlayerFailed.Invoke();
		}
		private void RaiseOnGameEnded()
		{
			if (OnGameEnded != null) OnGameEnded.Invoke();
		}
		private void RaiseOnItemsToCatchUpdate(List<ItemToCatch> list)
		{
			if (OnItemsToCatchUpdate != null) OnItemsToCatchUpdate.Invoke(list);
		}

		private void RaiseOnCatchObject(ItemData objectData)
		{
			if (OnCatchObject != null) OnCatchObject.Invoke(objectData);
		}
		private void RaiseOnCorrectCatch(bool isCorrect)
		{
			if (OnCorrectCatch != null) OnCorrectCatch.Invoke(isCorrect);
		}
		private void RaiseOnCompleteSequence()
		{
			if (OnCompleteSequence != null) OnCompleteSequence.Invoke();
		}
	}
}
