/*
 * One repair step: the instrument id it needs and the animation played when it is done.
 */
using System;

namespace Assets.Scripts.Com.Game {
	[Serializable]
	public class BrokenPartAction {

		public int _instrumentId;
		public BrokenPartAbstractAnim _animation;

	}

}
