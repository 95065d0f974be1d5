// Stands in for NGUI's NGUITools and NGUIMath helpers (NGUI, a Unity UI library): the sound volume of NGUI's UI
// sounds, adding a child from a prefab, premultiplying a colour, and the bounds of the widgets under an object.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Volume of the sounds NGUI's widgets play (0 = muted).</summary>
	public static float soundVolume = 1f;

	/// <summary>Instantiates the prefab as a child of parent, at the parent's origin, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>The colour with its red, green and blue multiplied by its alpha.</summary>
	public static Color ApplyPMA(Color c)
	{
		if (c.a != 1f)
		{
			c.r *= c.a;
			c.g *= c.a;
			c.b *= c.a;
		}
		return c;
	}
}

public static class NGUIMath
{
	/// <summary>Bounds, in the space of t, of the active widgets under t (t included); each widget spans its width
	/// and height around its position. Empty bounds at the origin when there is none.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		for (int i = 0; i < widgets.Length; i++)
		{
			UIWidget w = widgets[i];
			if (!w.enabled) continue;
			for (int c = 0; c < 4; c++)
			{
				Vector3 p = new Vector3((c & 1) == 0 ? -0.5f * w.width : 0.5f * w.width, (c & 2) == 0 ? -0.5f * w.height : 0.5f * w.height, 0f);
				for (Transform x = w.transform; x != null && x != t; x = x.parent)
					p = x.localRotation * Vector3.Scale(p, x.localScale) + x.localPosition;
				if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}
}
