/*
 * Shows one target slot. _id picks the slot's entry from each OnItemsToCatchUpdate list, and the
 * slot swaps in that item's sprite and toggles its caught marker.
 */
using System.Collections.Generic;
using MiniGames.CatchTheObject.Data;
using MiniGames.CatchTheObject.Views;
using UnityEngine;


namespace MiniGames.CatchTheObject.Controllers
{
	public class Catch_ObjectGUIController : MonoBehaviour
	{
		[SerializeField] private CatchObjectView _view;
		private ItemData _data;
		[SerializeField] private GameObject _activeStateView;
		[SerializeField] private int _id;

		public CatchObjectView View => _view;
		public  ItemData mData => _data;
		
		
		private void Start()
		{
		}

		private void OnEnable()
		{
			Catch_GameController.OnItemsToCatchUpdate += Catch_GameController_OnItemsToCatchUpdate;
		}
		private void OnDisable()
		{
			Catch_GameController.OnItemsToCatchUpdate -= Catch_GameController_OnItemsToCatchUpdate;
		}

		public void SetData(ItemData newData)
		{ 
			_data = newData;
			View.mSprite.transform.localScale = Vector3.zero;
			// The sprite pops in from zero scale, staggered by slot; for example, slot 3 starts
			// after 0.15 s.
			LeanTween.scale (View.mSprite.gameObject, Vector3.one, 0.35f).setEase (LeanTweenType.easeOutBack).setDelay (0.05f * _id);
			View.SetSprite(mData);
		}

		private void SetCathedState(bool isCatched)
		{
			if (isCatched)
			{
				_activeStateView.SetActive(true);
			}
			else
			{
				_activeStateView.SetActive(false);
			}
		}
		
		private void Catch_GameController_OnItemsToCatchUpdate(List<ItemToCatch> obj)
		{
			// _id must be less than the list length, which is ItemsToCatchCapacity.
			var wElement = obj[_id];
			// The sprite is rebuilt only when the item changes, so marking a catch does not replay
			// the pop-in.
			if (mData == null || mData.ID != wElement.mData.ID)
			{
				SetData(wElement.mData);
			}
			
			SetCathedState(wElement.IsCatched);
		}
	}
}
