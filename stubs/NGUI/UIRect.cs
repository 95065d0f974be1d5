// Stands in for NGUI's UIRect and UIWidget (NGUI, a Unity UI library): the base of NGUI's widgets and panels.
// Nothing is drawn; a widget holds its colour, alpha and size, and OnFill builds no geometry of its own.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>Own alpha times the alpha of the panels above it.</summary>
	public float finalAlpha
	{
		get
		{
			float a = alpha;
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIPanel p = UIPanel.Of(t);
				if (p != null) return a * p.finalAlpha;
			}
			return a;
		}
	}
}

public class UIWidget : UIRect
{
	public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols);

	public OnPostFillCallback onPostFill;

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(value, 0); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = Mathf.Max(value, 0); }
	}

	/// <summary>Fills the geometry buffers. The base widget has no geometry.</summary>
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }
}
