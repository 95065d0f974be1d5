// Stands in for NGUI's UIPanel, UIRoot and UICamera (NGUI, a Unity UI library). Nothing is drawn or clipped: a panel
// holds its alpha and knows its window size; UIRoot marks the top of an NGUI hierarchy and finds the UI collider that
// covers the screen, if any; UICamera answers whether a screen point is over NGUI's UI (a collider under a UIRoot or
// UIPanel, hit by the stand-in physics from its camera).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>Size of the panel's window: an unclipped panel covers the screen.</summary>
	public Vector2 GetWindowSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}

	void Awake() { list.Add(this); }

	void OnDestroy() { list.Remove(this); }

	/// <summary>The panel on this very transform, if any.</summary>
	internal static UIPanel Of(Transform t)
	{
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i].transform == t) return list[i];
		return null;
	}
}

public class UIRoot : MonoBehaviour
{
	static List<UIRoot> list = new List<UIRoot>();

	void Awake() { list.Add(this); }

	void OnDestroy() { list.Remove(this); }

	/// <summary>True when t is under (or is) a UIRoot or a UIPanel.</summary>
	internal static bool IsUI(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			if (UIPanel.Of(t) != null) return true;
			for (int i = 0; i < list.Count; i++)
				if (list[i] != null && list[i].transform == t) return true;
		}
		return false;
	}

	/// <summary>The shown UI collider that covers the screen (its widget at least the screen's size), if any.</summary>
	internal static GameObject ScreenCover()
	{
		foreach (UIWidget w in Object.FindObjectsOfType<UIWidget>())
		{
			Collider c = (Collider)w.gameObject.FindLocal(typeof(Collider));
			if (w.enabled && w.width >= Screen.width && w.height >= Screen.height && c != null && c.enabled && IsUI(w.transform))
				return w.gameObject;
		}
		return null;
	}
}

public class UICamera : MonoBehaviour
{
	static List<UICamera> list = new List<UICamera>();

	/// <summary>The camera of the first enabled UICamera.</summary>
	public static Camera currentCamera
	{
		get
		{
			for (int i = 0; i < list.Count; i++)
				if (list[i] != null && list[i].enabled && list[i].gameObject.activeInHierarchy) return list[i].GetComponent<Camera>();
			return null;
		}
	}

	void Awake() { list.Add(this); }

	void OnDestroy() { list.Remove(this); }

	/// <summary>True when the screen point is over an NGUI collider seen by a UI camera.</summary>
	public static bool Raycast(Vector3 inPos)
	{
		for (int i = 0; i < list.Count; i++)
		{
			UICamera uc = list[i];
			if (uc == null || !uc.enabled || !uc.gameObject.activeInHierarchy) continue;
			Camera cam = uc.GetComponent<Camera>();
			if (cam == null) continue;
			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(inPos), out hit) && hit.collider != null && UIRoot.IsUI(hit.collider.transform))
				return true;
		}
		return false;
	}
}
