/*
 * Grants a bonus each time a full target batch is caught. Range(0, 2) yields 0 or 1, so energy (10
 * times the multiplier) and a key each come up half the time, with the matching view shown.
 */
using System;
using MiniGames.CatchTheObject.Data;
using MiniGames.CatchTheObject.Views;
using UnityEngine;


namespace MiniGames.CatchTheObject.Controllers
{
	public class Catch_RewardController : MonoBehaviour
	{
		[SerializeField] private CatchRewardView _keyView;
		[SerializeField] private CatchRewardView _energyView;

		private void OnEnable()
		{
			Catch_GameController.OnCompleteSequence += OnCompleteSequenceHandler;
		}
		private void OnDisable()
		{
			Catch_GameController.OnCompleteSequence -= OnCompleteSequenceHandler;
		}

		private void ShowBonus()
		{
			int wRandomNum;
			wRandomNum = UnityEngine.Random.Range(0, 2);
			if (wRandomNum == 1)
			{
				_energyView.ShowReward(CatchObjectType.Energy);
				GlobalValues.Energy += 10 * GlobalValues.EnergyMultiplier;
			}
			else
			{
				_keyView.ShowReward(CatchObjectType.Key);
				GlobalValues.Key++;
			}
		}

		private void OnCompleteSequenceHandler()
		{
			ShowBonus();
		}
	}
}
