/*
 * A repairable part with an ordered queue of steps, each needing an instrument id. It accepts
 * instruments only after every part in _baseActions has emptied its own queue. It then reports the
 * front step to RepairMiniGameController, animates it and drops it.
 */
using Assets.Scripts.Com.Game;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Game {

	public class BaseBrokenPart : MonoBehaviour {

		[SerializeField]
		public List<BrokenPartAction> Actions;

		[SerializeField] private List<BaseBrokenPart> _baseActions;

		public bool CompareInstrument (int instrumentID) {
			if (IsEnable())
				return instrumentID==Actions[0]._instrumentId;
			return false;
		}

		public void Action () {
			if(IsEnable()) {
				RepairMiniGameController.Instance.ActionComplite(Actions[0]);
				Actions[0]._animation.Anim();
				Actions.RemoveAt(0);
				// Turning off the colliders stops the instruments' casts from hitting this part
				// once its queue is empty.
				if(Actions.Count==0)
					GetComponents<Collider>().ToList().ForEach(a => a.enabled = false);

			}
		}

		private bool IsEnable () {
			foreach (var a in _baseActions)
				if(a.Actions.Count>0)
					return false;
			return true;
		}

	}

}
