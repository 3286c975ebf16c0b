/*
 * Controls one pooled falling object. While moving, it drops at Speed units per second and spins.
 * When caught or when it reaches a dead zone, it hands itself back through its release action. The
 * spawner and the tutorial configure it through chained setters that each return the same
 * instance.
 */
using System;
using MiniGames.CatchTheObject.Data;
using MiniGames.CatchTheObject.Views;
using UnityEngine;


namespace MiniGames.CatchTheObject.Controllers
{
	[RequireComponent(typeof(CatchObjectView))]
	public sealed class Catch_ObjectController : MonoBehaviour
	{
		private const string DEAD_ZONE_TAG = "DeadZone";

		[SerializeField] private CatchObjectType _objectType;
		[SerializeField] private CatchObjectView _view;
		private ItemData _data;
		[SerializeField] private ControllerParams _gameParams;
		[SerializeField] private CollisionReciever _collisions;

		private Action _releaseAction;
		
		public bool IsMoving { get; private set; }


		public CatchObjectType ObjectType => _objectType;
		
		public CatchObjectView View => _view;

		public ItemData mData => _data;

		private void OnEnable()
		{
			_collisions.OnEnter += OnCollisionsEnterHandler;
			_collisions.OnExit += OnCollisionsExitHandler;
		}
		private void OnDisable()
		{
			_collisions.OnEnter -= OnCollisionsEnterHandler;
			_collisions.OnExit -= OnCollisionsExitHandler;
		}

		private void Update()
		{
			if (!IsMoving) return;

			transform.position = new Vector3(transform.position.x, transform.position.y - Time.deltaTime * _gameParams.Speed, transform.position.z);
			transform.Rotate(Vector3.back, Time.deltaTime * _gameParams.RotationSpeed);
		}

		public Catch_ObjectController SetReleaseAction(Action action)
		{
			// Only the first action is kept, so a pooled object reused later still releases into
			// the pool it first came from.
			if(_releaseAction == null)
			{
				_releaseAction = action;
			}
			return this;
		}

		public Catch_ObjectController SetData(ItemData data)
		{
			// Null data is ignored, which leaves the previous item and sprite in place.
			if (data != null)
			{
				_data = data;
				View.SetSprite(mData);
			}

			return this;
		}

		public Catch_ObjectController SetPosition(Vector3 newPos)
		{
			transform.position = newPos;
			return this;
		}

		public Catch_ObjectController SetMove(bool state)
		{
			IsMoving = state;
			return this;
		}

		private void OnCollisionsEnterHandler(GameObject collided)
		{
			// Reaching the dead zone releases the object without counting as a catch.
			if (collided.CompareTag(DEAD_ZONE_TAG))
			{
				FreeObject();
			}
		}
		private void OnCollisionsExitHandler(GameObject collided)
		{
		}

		public void FreeObject()
		{
			// Movement stops before release, so a reused object stays still until SetMove(true).
			IsMoving = false;
			if(_releaseAction !=null)
			{
				_releaseAction.Invoke();
			}
		}

		[Serializable]
		private struct ControllerParams
		{
			public float Speed;
			public float DeltaSpeed;
			public float RotationSpeed;
		}
	}
}
