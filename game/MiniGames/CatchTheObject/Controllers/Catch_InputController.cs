/*
 * Reads the first touch each physics step and broadcasts its world position through the static
 * OnPressed event, but only while IsControllable is set. The tutorial toggles that flag to lock
 * input.
 */
using System;
using UnityEngine;


namespace MiniGames.CatchTheObject.Controllers
{
	public class Catch_InputController : MonoBehaviour
	{

		public static Catch_InputController Instance;
		public bool IsControllable { get; private set; }

		public static event Action<Vector3> OnPressed;


		private void Awake()
		{
			Instance = this;

			IsControllable = true;
		}

		private void FixedUpdate()
		{
			if (!IsControllable) return;
			

			if (IsPress())
			{
				// The ray's origin serves as the world point for the touch's screen position.
				var wTouchPos = Camera.main.ScreenPointToRay(GetTouch()).origin;
				RaiseOnPressed(wTouchPos);
			}

		}

		private Vector3 GetTouch()
		{
			return Input.GetTouch(0).position;
		}
		private bool IsPress()
		{
			return Input.touchCount > 0;
		}

		public void SetControllableState(bool isControlActive)
		{
			IsControllable = isControlActive;
		}

		public void RaiseOnPressed(Vector3 pos)
		{
			if (OnPressed != null) OnPressed.Invoke(pos);
		}
	}
}
