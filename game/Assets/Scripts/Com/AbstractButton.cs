/*
 * Touch button base that needs a tk2dUIItem and BoxCollider and leaves its press and click hooks
 * empty.
 */
using UnityEngine;

namespace Assets.Scripts.Com
{
	[RequireComponent(typeof(tk2dUIItem))]
	[RequireComponent(typeof(BoxCollider))]

	public abstract class AbstractButton : AbstractToucheObject
	{
		protected override void ButtonPressed ()
		{			
		}
		
	    protected override void ButtonAction()
		{			
		}
	}
}
