// Stand-in for the 2D Toolkit plug-in: sprites, text meshes, sprite collections, camera anchors and touch UI items.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string spriteCollectionName;
	public tk2dSpriteDefinition[] spriteDefinitions;
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int SortingOrder;
	// The sprite shown: its collection and its index there.
	public tk2dSpriteCollectionData Collection;
	public int spriteId;

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		Collection = newCollection;
		spriteId = newSpriteId;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		SetSprite(newCollection, Array.FindIndex(newCollection.spriteDefinitions, d => d.name == spriteName));
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}

public class tk2dCameraAnchor : MonoBehaviour
{
	public Camera AnchorCamera;
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value;
}

// While its item is held, the object follows the touch.
[RequireComponent(typeof(tk2dUIItem))]
public class tk2dUIDragItem : MonoBehaviour
{
}

// Raised by a press of the mouse or a touch that lands on the item's collider through the main camera,
// or by the host through the Simulate calls.
public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown, OnRelease, OnClick;

	static tk2dUIItem pressed;
	static Vector3 dragOffset;

	static tk2dUIItem()
	{
		Host.Ticked += Poll;
		Host.Resetting += () => pressed = null;
	}

	public void SimulateDown() { Raise(OnDown); }
	public void SimulateRelease() { Raise(OnRelease); }

	public void SimulateClick()
	{
		Raise(OnDown);
		Raise(OnRelease);
		Raise(OnClick);
	}

	void Raise(Action e)
	{
		if (isActiveAndEnabled && e != null) e();
	}

	static void Poll()
	{
		// The stand-in's input also reports the first touch as the mouse.
		Vector3 pos = Input.mousePosition;
		bool down = Input.GetMouseButtonDown(0), up = Input.GetMouseButtonUp(0);
		if (down && (pressed = Hit(pos)) != null)
		{
			dragOffset = pressed.transform.position - Camera.main.ScreenToWorldPoint(pos);
			pressed.SimulateDown();
		}
		else if (pressed != null && !up)
		{
			tk2dUIDragItem drag = pressed.GetComponent<tk2dUIDragItem>();
			if (drag != null && drag.enabled) drag.transform.position = Camera.main.ScreenToWorldPoint(pos) + dragOffset;
		}
		if (up && pressed != null)
		{
			tk2dUIItem item = pressed;
			pressed = null;
			item.SimulateRelease();
			if (Hit(pos) == item) item.Raise(item.OnClick);
		}
	}

	static tk2dUIItem Hit(Vector3 pos)
	{
		RaycastHit hit;
		if (Camera.main == null || !Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hit)) return null;
		tk2dUIItem item = hit.collider.GetComponentInParent<tk2dUIItem>();
		return item != null && item.isActiveAndEnabled ? item : null;
	}
}
