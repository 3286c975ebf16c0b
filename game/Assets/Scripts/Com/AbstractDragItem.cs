/*
 * Drag-capable touch object: tk2dUIItem down and release events set IsDrag and then call the
 * subclass's StartDrag or EndDrag.
 */
using UnityEngine;

namespace Assets.Scripts.Com
{
	[RequireComponent(typeof(tk2dUIDragItem))]
	public abstract class AbstractDragItem : AbstractToucheObject
	{
		[SerializeField]
		private bool _isDragAvalibal = true;

		private tk2dUIDragItem _dragItem;
		private bool _isDrag = false;

		public bool DragEnabled
		{
			get { return _isDragAvalibal; }
			set
			{
				// Needs a Collider on this object and Awake to have already cached _dragItem;
				// turning the flag off disables both touch input and dragging.
				gameObject.GetComponent<Collider>().enabled = value;
				_isDragAvalibal = value;
				_dragItem.enabled = value;
			}
		}

		public bool IsDrag { get { return _isDrag; } }

		protected override void Awake ()
		{
			base.Awake ();
			_dragItem = transform.GetComponent<tk2dUIDragItem>();
		}

		protected override void StartDragEvent()
		{
			_isDrag = true;
			StartDrag();
		}

		protected override void EndDragEvent()
		{
			_isDrag = false;
			EndDrag ();
		}
		protected abstract void StartDrag();
		protected abstract void EndDrag();
	}
}
