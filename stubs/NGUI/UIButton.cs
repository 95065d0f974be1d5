// Stands in for NGUI's UIButton and UIEventListener (NGUI, a Unity UI library): they react to the NGUI messages
// that a tap sends to the tapped object ("OnPress" true/false, then "OnClick").
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>A button is enabled while the component is enabled and its collider, if any, is enabled.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else enabled = value;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	/// <summary>Two clicks this close together (seconds) make a double click.</summary>
	const float DoubleClickTime = 0.25f;

	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;

	float mLastClick = float.NegativeInfinity;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
		// NGUI's UICamera sends "OnDoubleClick" after a second click in quick succession; no UICamera routes the
		// taps of the stand-in, so the listener times the clicks itself.
		float now = Time.time;
		if (now - mLastClick < DoubleClickTime)
		{
			mLastClick = float.NegativeInfinity;
			if (onDoubleClick != null) onDoubleClick(gameObject);
		}
		else mLastClick = now;
	}

	/// <summary>The listener of the object, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
