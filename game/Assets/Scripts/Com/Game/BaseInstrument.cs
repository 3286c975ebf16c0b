/*
 * A draggable tool that is matched against broken parts under it. While it is dragged, Update
 * casts for parts every frame and times how long each matching part stays under it. Holding over
 * one part for FocusTargetTime, or releasing over one, runs InstrumentAction, which completes that
 * part's front step and sends the tool back. On return the tool either allows dragging again or
 * shrinks away, once the controller has no remaining step for its id. The animator State parameter
 * follows idle, drag and action.
 */
using Assets.Scripts.Com.Game;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Game {

	public class BaseInstrument : AbstractDragItem {

		[SerializeField] protected Transform _checkTargetPoint;
		[SerializeField] private bool _isSelfTransformCast;
		[SerializeField] private float _checkTargetRadius = 0.5f;
		[SerializeField] private int _instrumentId;
		[SerializeField] private GameObject _animatedObj;
		[SerializeField] private Vector3 _animatedObjOffset;
		[SerializeField] private bool _isNewPart;
		[SerializeField] private float _toStartPosTime = 0.5f;

		private const int IdleState = 0;
		private const int DragState = 1;
		private const int ActionState = 2;
		private const string StateAnimatorParamName = "State";
		private const float FocusTargetTime = 1.5f;

		private Animator _animator;
		private List<tk2dSprite> _sprites = new List<tk2dSprite>();
		private Vector3 _startPos;
		private Transform _touchWP;
		/// <summary>
		/// Holds one entry per matching part currently under the tool; entries for parts that leave
		/// are dropped, so a part must stay under the tool without a break.
		/// </summary>
		private List<InstrumentFocusTimeData> _brokenPartsFocusTime = new List<InstrumentFocusTimeData>();
		/// <summary>
		/// A scratch list, so entries are not removed from _brokenPartsFocusTime while it is being
		/// enumerated.
		/// </summary>
		private List<InstrumentFocusTimeData> _brokenPartsFocusTimeForDelete = new List<InstrumentFocusTimeData>();


		private void Start () {
			_startPos = transform.position;
			_animator = _animatedObj.GetComponent<Animator>();
			_sprites = GetComponentsInChildren<tk2dSprite>().ToList();
			DragEnabled = true;
		}

		void SetAnimatorState (int state) {
			if(_animator!=null)
				_animator.SetInteger(StateAnimatorParamName, state);
		}

		protected override void StartDrag () {
			SetAnimatorState(DragState);
			// The touch anchor child is made on the first drag and then reused; GetTouchPos reads
			// its z, so it must exist before that call.
			if (_touchWP==null) {
				var go = new GameObject();
				go.transform.parent = transform;
				go.name = "touchWp";
				_touchWP = go.transform;
			}
			
			_touchWP.position = GetTouchPos();

			// The anchor's local position plus the offset places the animated object under the
			// finger, relative to the tool.
			MoveTweenObjToPos (_touchWP.localPosition + _animatedObjOffset);
		}

		protected override void EndDrag () {
			if (DragEnabled) {
				// Releasing over a part whose front step takes this id starts the action;
				// otherwise the tool returns. DragEnabled stays false in both cases until the
				// return finishes.
				var brokenPart = GetAllHitBrokenPart().FirstOrDefault(a => a.CompareInstrument(_instrumentId));
				DragEnabled = false;
				if (brokenPart!=null)
					StartCoroutine(InstrumentAction(brokenPart));
				else
					GoToStartPos();
			}
		}

		void GoToStartPos () {
			System.Action action;
			// When no remaining step in the controller uses this id, the tool is removed after the
			// return tween instead of becoming draggable again.
			if (RepairMiniGameController.Instance.IsDestroyInstrument(_instrumentId))
				action = DestroyInstrument;
			else
				action = () => {
					DragEnabled = true;
				};

			SetAnimatorState(IdleState);
			LeanTween.move (gameObject, _startPos, _toStartPosTime)
				.setEase (LeanTweenType.linear)
				.setOnComplete(action);
			MoveTweenObjToPos (Vector3.zero);
		}

		IEnumerator InstrumentAction (BaseBrokenPart brokenPart) {
			DragEnabled = false;
			// A short pause before the action; the tool waits 0.2 + 0.7 = 0.9 s in total before it
			// returns.
			yield return new WaitForSeconds(0.2f);
			SetAnimatorState (ActionState);
			brokenPart.Action();
			// A new part fades its tk2d sprites from alpha 1 to 0 over 0.2 s.
			if (_isNewPart)
				LeanTween.value(gameObject, 1f, 0f, 0.2f).setEase(LeanTweenType.linear).setOnUpdate((float alpha) => {
					_sprites.ForEach(a => a.color = new Color(a.color.r, a.color.g, a.color.b, alpha));
				});
			yield return new WaitForSeconds(0.7f);
			GoToStartPos();
		}

		private void Update () {
			if(IsDrag) {
				var broknParts = GetAllHitBrokenPart();
				// Leaving every part resets all focus timers.
				if(broknParts.Count>0)
					OnDragInstrumentAction(broknParts);
				else
					_brokenPartsFocusTime.Clear();
			}
		}

		private List<BaseBrokenPart> GetAllHitBrokenPart () {
			if (_checkTargetPoint==null)
				_checkTargetPoint = transform;
			var targetPointResults = GetHitBrokenPartPerTransform(_checkTargetPoint);

			if (_isSelfTransformCast) {
				var selfTransfCastResults = GetHitBrokenPartPerTransform(transform);

				// Adds only the self-cast parts not already found, so neither cast contributes a
				// part the other already holds.
				foreach (var a in selfTransfCastResults) {
					if (targetPointResults.Find (b => b==a)==null)
						targetPointResults.Add(a);
				}

			}

			return targetPointResults;

		}

		private List<BaseBrokenPart> GetHitBrokenPartPerTransform (Transform checkTargetPoint) {
			// The cast starts at z -100 whatever the tool's depth and runs 300 units along
			// forward; with equal ends the capsule acts as a sphere of radius _checkTargetRadius.
			var calculatedPos = new Vector3(checkTargetPoint.position.x, checkTargetPoint.position.y, -100);
			var hits = Physics.CapsuleCastAll(calculatedPos, calculatedPos, _checkTargetRadius, checkTargetPoint.forward, 300).ToList();

			// Hits on objects without a BaseBrokenPart are dropped.
			var results = hits.Select(a => a.transform.GetComponent<BaseBrokenPart>()).Where(a => a!=null).ToList();

			return results;
		}

		private void OnDragInstrumentAction (List<BaseBrokenPart> brokenParts) {
			var rightInstrPart = brokenParts.Where(a => a.CompareInstrument(_instrumentId)).ToList();
			if (rightInstrPart.Count>0)
			{	
				SetAnimatorState(ActionState);
				
				// Timers for parts that no longer match are queued for removal.
				foreach (var focusData in _brokenPartsFocusTime) {
					if(rightInstrPart.FirstOrDefault(a => a==focusData.BrokenPart)==null)
						_brokenPartsFocusTimeForDelete.Add(focusData);
				}
				
				_brokenPartsFocusTimeForDelete.ForEach(a => _brokenPartsFocusTime.Remove(a));
				_brokenPartsFocusTimeForDelete.Clear();
				
				foreach (var brokenPart in rightInstrPart) {
					var focusTimeData = _brokenPartsFocusTime.FirstOrDefault(a => a.BrokenPart == brokenPart);
					// A newly matched part starts at 0 and gains time only from the next frame on.
					// At 60 fps, about 0.0167 s a frame, it needs roughly 90 more frames to reach
					// 1.5 s.
					if (focusTimeData == null)
					{
						_brokenPartsFocusTime.Add(new InstrumentFocusTimeData(brokenPart));
					}
					else {
						focusTimeData.FocusTime += Time.deltaTime;	
					}
				}
				
				// Only the first part to reach the target is acted on, and all timers are cleared
				// so the same hover cannot start a second action.
				var focusedBroknPartData = _brokenPartsFocusTime.FirstOrDefault(a => a.FocusTime>=FocusTargetTime);
				if(focusedBroknPartData!=null) {
					StartCoroutine(InstrumentAction(focusedBroknPartData.BrokenPart));
					_brokenPartsFocusTime.Clear();
				}
			}
			else {
				// Over parts that need another instrument, the tool shows the drag state and the
				// timers reset.
				SetAnimatorState(DragState);
				_brokenPartsFocusTime.Clear();
			}
		}

		private Vector3 GetTouchPos () {
			// Uses the first touch only; z is kept from the anchor, so only x and y follow the
			// finger.
			var target = Camera.main.ScreenToWorldPoint(Input.GetTouch (0).position);
			return new Vector3(target.x, target.y, _touchWP.position.z);
		}

		protected void MoveTweenObjToPos (Vector3 newPos) {
			// Cancelling first keeps an earlier move tween on the animated object from fighting
			// the new one.
			LeanTween.cancel (_animatedObj);
			LeanTween.moveLocal (_animatedObj, newPos, 0.2f).setEase (LeanTweenType.linear);
		}

		void DestroyInstrument () {
			// After a 0.2 s delay the tool shrinks to zero over 0.5 s and is then deactivated.
			LeanTween.scale(gameObject, Vector3.zero, 0.5f).setDelay(0.2f).setEase(LeanTweenType.linear).setOnComplete(() => {
				gameObject.SetActive(false);
			});
		}
	}

}
