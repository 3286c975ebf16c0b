/*
 * Turns tk2dUIItem down, click and release events into overridable hooks, subscribing while
 * enabled and unsubscribing when disabled so a disabled object gets no callbacks.
 */
using UnityEngine;

namespace Assets.Scripts.Com
{
	// Расширяет возможности tk2dUIItem
	public class AbstractToucheObject : MonoBehaviour
	{
		private tk2dUIItem _UIItem;

		protected virtual void Awake()
		{
			_UIItem = GetComponent<tk2dUIItem>();
		}

		protected virtual void OnEnable()
		{
			// Without a tk2dUIItem on the object, none of the hooks ever fire.
			if (_UIItem != null)
			{
				_UIItem.OnDown += OnDownEvent;
				_UIItem.OnClick += OnClickEvent;
				_UIItem.OnRelease += OnReleaseEvent;
			}
		}

		protected virtual void OnDisable()
		{
			if (_UIItem != null)
			{
				_UIItem.OnDown -= OnDownEvent;
				_UIItem.OnClick -= OnClickEvent;
				_UIItem.OnRelease -= OnReleaseEvent;
			}
		}

		private void OnDownEvent() {
			// A single press starts a drag before the press hook runs.
			StartDragEvent();
			ButtonPressed();
		}

		private void OnClickEvent() {
			ButtonAction();
		}

		private void OnReleaseEvent() {
			EndDragEvent();
		}

		protected virtual void ButtonPressed () {
		}
		
		protected virtual void ButtonAction() {
		}
		
		protected virtual void StartDragEvent() {
		}

		protected virtual void EndDragEvent() {
		}
	}
}
