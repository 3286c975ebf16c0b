/*
 * Replay button that deactivates its game object at Start, so it stays hidden; clicks do nothing.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Services.ReplayKitService
{
	public class ReplayButton : AbstractGUIButton
	{
		[SerializeField]
		private tk2dSprite _buttonSprite;

		private void Start()
		{
			gameObject.SetActive (false);
		}

		protected override void OnClickHandler ()
		{
		}
	}
}
