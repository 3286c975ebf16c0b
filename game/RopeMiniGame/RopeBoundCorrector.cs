/*
 * 0.1 s after enabling, moves the box collider 2 units along x to the side of the object's local
 * position: positive x gives (2, 0), and zero or negative gives (-2, 0).
 */
using UnityEngine;

namespace RopeMiniGame {
	public class RopeBoundCorrector : MonoBehaviour {
		[SerializeField] BoxCollider2D _boxCollider;

		void OnEnable () {
			Invoke("CorrectBounds", 0.1f);
		}

		void CorrectBounds () {
			if (transform.localPosition.x>0)
				_boxCollider.offset = new Vector2(2f, 0f);
			else
				_boxCollider.offset = new Vector2(-2f, 0f);
		}
	}	

}
