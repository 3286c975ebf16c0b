/*
 * Drives the player's catcher. It slides toward touch positions and reacts to falling objects that
 * enter its collision receiver. Caught item objects go out through OnCatchObject. The game
 * controller judges them and answers through its static OnCorrectCatch event, which triggers the
 * fail feedback here.
 */
using System;
using MiniGames.CatchTheObject.Data;
using UnityEngine;


namespace MiniGames.CatchTheObject.Controllers
{
	public class Catch_CatcherController : MonoBehaviour
	{
		[SerializeField] private CatcherView _view;
		[SerializeField] private CollisionReciever _reciever;
		[SerializeField] private Animator _animator;
		[SerializeField] private ParticleSystem _effect;

		[SerializeField] private float _moveDamping = 50;

		public event Action<ItemData> OnCatchObject;

		public CatcherView View => _view;

		private void Start()
		{
		
		}

		private void OnEnable()
		{
			_reciever.OnEnter += OnEnterHandler;
			Catch_GameController.OnCorrectCatch += OnCorrectCatchHandler;
			Catch_InputController.OnPressed += Catch_InputController_OnPressed;
		}
		private void OnDisable()
		{
			_reciever.OnEnter -= OnEnterHandler;
			Catch_GameController.OnCorrectCatch -= OnCorrectCatchHandler;
			Catch_InputController.OnPressed -= Catch_InputController_OnPressed;
		}

		private void PlayAnimation(string triggerName)
		{
			_animator.SetTrigger(triggerName);
		}

		private void OnEnterHandler(GameObject obj)
		{
			// Colliders may sit on child objects, so the controller is looked up in the parents;
			// anything without one is ignored.
			var wItem = obj.GetComponentInParent<Catch_ObjectController>();
			if (wItem != null)
			{
				PlayAnimation("Catch");

				switch (wItem.ObjectType)
				{
					case CatchObjectType.Object:
						RaiseOnCatchObject(wItem.mData);
						break;

					case CatchObjectType.Key:
					{
						GlobalValues.Key++;
						break;
					}

					case CatchObjectType.Energy:
					{
						GlobalValues.Energy += GlobalValues.EnergyMultiplier*1;
						break;
					}
				}

				// Every handled catch returns the object to its pool through its release action,
				// whatever its type.
				wItem.FreeObject();
			}
		}

		private void OnCorrectCatchHandler(bool isCorrect)
		{
			if(isCorrect)
			{
			}
		else
			{
				PlayAnimation("Fail");
				
				_effect.gameObject.SetActive(true);
				_effect.Play();
			}
		}
		
		private void Catch_InputController_OnPressed(Vector3 obj)
		{
			var wNewPos = new Vector3(obj.x, View.transform.position.y, View.transform.position.z);
	
			// This is raised from FixedUpdate, so deltaTime is the fixed step, and Lerp clamps t.
			// With a 0.02 s step and damping 50, t = 1, so the catcher jumps straight to the touch
			// x.
			View.transform.position = Vector3.Lerp(View.transform.position, wNewPos, Time.deltaTime * _moveDamping);
		}

		private void RaiseOnCatchObject(ItemData catchedData)
		{
			if (OnCatchObject != null) OnCatchObject.Invoke(catchedData);
		}
		
	}
}
