/*
 * Base for popups whose Show and Hide take a callback to run when the animation ends; the two
 * public delegate fields hold such callbacks.
 */
using UnityEngine;

namespace PopupFramework
{
  public abstract class AbstractPopup : MonoBehaviour
  {
    public delegate void CompleteAnimationDelegate();

    public CompleteAnimationDelegate _showComplete;
		public CompleteAnimationDelegate _hideComplete;

    public abstract void Show(CompleteAnimationDelegate newCompleteShowCallback);

    public abstract void Hide(CompleteAnimationDelegate newCompleteHideCallback);
  }
}
