// Stand-in for NGUI's UICamera (NGUI is not available here): the event state the scripts read, and stand-in-only
// calls with which the host plays the mouse on objects, sent with SendMessage in NGUI's order.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }

	public class MouseOrTouch
	{
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public Vector2 delta;
		public float clickTime = float.NegativeInfinity;
		internal GameObject clicked;
	}

	public static GameObject hoveredObject;
	public static int currentTouchID = -100;
	public static MouseOrTouch currentTouch;
	public static MouseOrTouch controller = new MouseOrTouch();
	public static ControlScheme currentScheme = ControlScheme.Mouse;
	static readonly MouseOrTouch[] mMouse = { new MouseOrTouch(), new MouseOrTouch(), new MouseOrTouch() };

	public static Camera mainCamera
	{
		get
		{
			UICamera ui = FindObjectOfType<UICamera>();
			return ui != null ? ui.GetComponent<Camera>() : null;
		}
	}

	// Stand-in-only: the mouse moves onto (true) or off (false) the object. Returns false when the object could not
	// be under the mouse (inactive, or no enabled collider).
	public static bool Hover(GameObject go, bool isOver)
	{
		if (isOver && !Hit(go)) return false;
		Begin(go, 0);
		hoveredObject = isOver ? go : null;
		Notify(go, "OnHover", isOver);
		End();
		return true;
	}

	// Stand-in-only: presses (true) or releases (false) a mouse button (0 left, 1 right, 2 middle) on the object.
	public static bool Press(GameObject go, bool isPressed, int button = 0)
	{
		if (isPressed && !Hit(go)) return false;
		Begin(go, button);
		currentTouch.pressed = isPressed ? go : null;
		Notify(go, "OnPress", isPressed);
		End();
		return true;
	}

	// Stand-in-only: press, release, click; a second click on the same object within 0.35 s of real time is
	// followed by OnDoubleClick, as in NGUI.
	public static bool Click(GameObject go, int button = 0)
	{
		if (!Hit(go)) return false;
		Begin(go, button);
		MouseOrTouch touch = currentTouch;
		touch.pressed = go;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		touch.pressed = null;
		Notify(go, "OnClick", null);
		float time = Time.realtimeSinceStartup;
		if (touch.clicked == go && touch.clickTime + 0.35f > time) Notify(go, "OnDoubleClick", null);
		touch.clicked = go;
		touch.clickTime = time;
		End();
		return true;
	}

	// Stand-in-only: two clicks in a row with the left button.
	public static bool DoubleClick(GameObject go)
	{
		mMouse[0].clicked = null;
		return Click(go) && Click(go);
	}

	// Stand-in-only: presses on source, drags it across the objects in over (OnDragOver, OnDragOut) and releases it on
	// target (null or no enabled collider: released over nothing). hoveredObject follows the pointer.
	public static bool Drag(GameObject source, GameObject[] over, GameObject target, int button = 0)
	{
		if (!Hit(source)) return false;
		Begin(source, button);
		MouseOrTouch touch = currentTouch;
		touch.pressed = source;
		Notify(source, "OnPress", true);
		touch.dragged = source;
		Notify(source, "OnDragStart", null);
		if (!Hit(target)) target = null;
		Camera cam = mainCamera;
		touch.delta = cam != null && target != null ? (Vector2)(cam.WorldToScreenPoint(target.transform.position) - cam.WorldToScreenPoint(source.transform.position)) : Vector2.zero;
		Notify(source, "OnDrag", touch.delta);
		if (over != null)
			foreach (GameObject go in over)
			{
				if (!Hit(go)) continue;
				touch.current = hoveredObject = go;
				Notify(go, "OnDragOver", source);
				Notify(go, "OnDragOut", source);
			}
		touch.current = hoveredObject = target;
		if (target != null)
		{
			Notify(target, "OnDragOver", source);
			Notify(target, "OnDrop", source);
			Notify(target, "OnDragOut", source);
		}
		Notify(source, "OnDragEnd", null);
		Notify(source, "OnPress", false);
		touch.pressed = touch.dragged = null;
		End();
		return true;
	}

	// NGUI finds the hovered object again each frame: one that is inactive or has no enabled collider is hovered no more.
	void Update()
	{
		if (hoveredObject != null && !Hit(hoveredObject)) Hover(hoveredObject, false);
	}

	static bool Hit(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		return col != null && col.enabled;
	}

	static void Begin(GameObject go, int button)
	{
		currentScheme = ControlScheme.Mouse;
		currentTouchID = -1 - button;
		currentTouch = mMouse[button];
		currentTouch.current = go;
		hoveredObject = go;
	}

	static void End()
	{
		currentTouch = null;
		currentTouchID = -100;
	}

	// Messages without an argument use Unity's no-argument SendMessage, as NGUI's null argument does.
	static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
