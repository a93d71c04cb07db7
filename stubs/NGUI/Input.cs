// Stand-in for NGUI (global namespace): UICamera's event dispatch, UIEventListener, drag-and-drop items,
// dragged objects and NGUITools. UICamera sends NGUI's messages (OnPress, OnClick, OnDragStart, OnDrag,
// OnDrop, OnDragEnd) to the object under the pointer; here the host says which object that is (Press,
// Release, BeginDrag, DragTo, Drop) in place of a raycast.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
	static GameObject pressed;
	static GameObject dragged;
	static bool dragStarted;

	/// <summary>The camera of the first active UICamera.</summary>
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera u in Object.FindObjectsOfType<UICamera>()) return u.GetComponent<Camera>();
			return null;
		}
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName);
		else go.SendMessage(funcName, obj);
	}

	/// <summary>Not NGUI's API: the object would be hit (active, and a collider that is on, where it has one).</summary>
	public static bool IsHit(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider[] c3 = go.GetComponents<Collider>();
		Collider2D[] c2 = go.GetComponents<Collider2D>();
		if (c3.Length + c2.Length == 0) return true;
		foreach (Collider c in c3) if (c.enabled) return true;
		foreach (Collider2D c in c2) if (c.enabled) return true;
		return false;
	}

	/// <summary>Not NGUI's API: where the object shows on the screen, through the UI camera if it is under the UI root.</summary>
	public static Vector3 ScreenPoint(GameObject go)
	{
		Camera cam = go.transform.GetComponentsInParent<UIRoot>().Length > 0 ? mainCamera : Camera.main;
		if (cam == null) cam = mainCamera ?? Camera.main;
		return cam == null ? go.transform.position : cam.WorldToScreenPoint(go.transform.position);
	}

	// ---- the host's pointer, in place of the raycast ----

	public static void Press(GameObject go)
	{
		pressed = hoveredObject = go;
		dragged = null;
		dragStarted = false;
		Input.mousePosition = ScreenPoint(go);
		Input.SetMouseButton(0, true);
		Notify(go, "OnPress", true);
	}

	/// <summary>Lets the pressed object go; without a drag between, it is a click.</summary>
	public static void Release()
	{
		GameObject go = pressed;
		pressed = null;
		Input.SetMouseButton(0, false);
		if (go == null) return;
		Notify(go, "OnPress", false);
		if (!dragStarted && go == hoveredObject) Notify(go, "OnClick", null);
	}

	public static GameObject Pressed { get { return pressed; } }
	public static GameObject Dragged { get { return dragged; } }

	/// <summary>The pointer moves to a screen point: the pressed object gets OnDragStart once, then OnDrag.</summary>
	public static void DragTo(Vector3 screen)
	{
		if (pressed == null) return;
		if (!dragStarted)
		{
			dragStarted = true;
			dragged = pressed;
			Notify(dragged, "OnDragStart", null);
		}
		Vector2 delta = screen - Input.mousePosition;
		Input.mousePosition = screen;
		Notify(dragged, "OnDrag", delta);
	}

	/// <summary>A drag-and-drop item hands the drag on to its clone.</summary>
	public static void HandOver(GameObject clone) { dragged = clone; }

	/// <summary>Lets go over the surface (null: over nothing): OnDrop on it, then OnDragEnd and the release.</summary>
	public static void Drop(GameObject surface)
	{
		hoveredObject = surface;
		if (surface != null) Input.mousePosition = ScreenPoint(surface);
		if (dragged != null && surface != null && surface != dragged) Notify(surface, "OnDrop", dragged);
		if (dragged != null) Notify(dragged, "OnDragEnd", null);
		Release();
		dragged = null;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject obj);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VoidDelegate onDragStart;
	public VectorDelegate onDrag;
	public VoidDelegate onDragEnd;
	public ObjectDelegate onDrop;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }
	void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>
/// An item dragged and dropped. While dragged its collider is off and it follows the pointer; let go, it
/// goes back to its parent with its collider on. cloneOnDrag drags a copy, which is removed when let go.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
	public bool cloneOnDrag;
	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	[System.NonSerialized] bool mDragging;

	void OnDragStart()
	{
		if (!enabled) return;
		if (cloneOnDrag)
		{
			GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
			clone.transform.localPosition = transform.localPosition;
			UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
			item.cloneOnDrag = false;
			UICamera.HandOver(clone);
			item.Begin();
			item.cloneOnDrag = true;
			return;
		}
		Begin();
	}

	void Begin()
	{
		mTrans = transform;
		mParent = mTrans.parent;
		mCollider = gameObject.GetComponents<Collider>().Length > 0 ? GetComponent<Collider>() : null;
		mDragging = true;
		OnDragDropStart();
	}

	void OnDrag(Vector2 delta)
	{
		if (mDragging) OnDragDropMove(delta);
	}

	void OnDragEnd()
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease(UICamera.hoveredObject);
	}

	protected virtual void OnDragDropStart()
	{
		if (mCollider != null) mCollider.enabled = false;
	}

	protected virtual void OnDragDropMove(Vector2 delta)
	{
		mTrans.localPosition += (Vector3)delta;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (cloneOnDrag)
		{
			NGUITools.Destroy(gameObject);
			return;
		}
		if (mCollider != null) mCollider.enabled = true;
		if (mTrans.parent != mParent) mTrans.parent = mParent;
		OnDragDropEnd();
	}

	protected virtual void OnDragDropEnd() { }
}

/// <summary>An object that follows the pointer while dragged (its own transform).</summary>
public class UIDragObject : MonoBehaviour
{
	public Vector3 dragMovement = Vector3.one;

	protected void OnDrag(Vector2 delta)
	{
		if (!enabled) return;
		transform.localPosition += Vector3.Scale((Vector3)delta, dragMovement);
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject("GameObject");
		Attach(go, parent);
		return go;
	}

	/// <summary>A copy of the prefab, under the parent, at its origin, with the prefab's name.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		Attach(go, parent);
		return go;
	}

	static void Attach(GameObject go, GameObject parent)
	{
		if (parent == null) return;
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>A new child "Sprite" showing the atlas's sprite, above the parent's other widgets.</summary>
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) if (w.depth > depth) depth = w.depth;
		GameObject child = AddChild(go);
		child.name = "Sprite";
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.depth = depth + 1;
		return sprite;
	}

	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponents<BoxCollider>().Length > 0 ? go.GetComponent<BoxCollider>() : go.AddComponent<BoxCollider>();
		UIWidget w = go.GetComponents<UIWidget>().Length > 0 ? go.GetComponent<UIWidget>() : null;
		if (w != null) box.size = new Vector3(w.width, w.height, 0);
		return box;
	}

	/// <summary>Takes the object out of its parent at once and destroys it at the end of the frame.</summary>
	public static void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max)
	{
		return min == max ? min : Random.Range(min, max + 1);
	}
}
