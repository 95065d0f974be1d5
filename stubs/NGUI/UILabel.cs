// Stands in for NGUI's UILabel, UIFont and NGUIText (NGUI, a Unity UI library). Nothing is drawn: a label holds its
// text, colour, fonts and effect; the geometry helpers work on the buffers they are given, and since the stand-in has
// no glyphs, printing text adds no quads.
using UnityEngine;
using UnityEngine.StandIn;

public class UILabel : UIWidget, IShowsOnScreen
{
	public enum Effect { None, Outline, Outline8 }

	[SerializeField] string mText = "";
	UIFont mFont;         // fonts are art: a blank label gets no placeholder font
	Font mTrueTypeFont;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set { mEffectDistance = value; }
	}

	/// <summary>The text as it is printed (no wrapping or clipping without glyph sizes).</summary>
	public string processedText { get { return mText; } }

	public string ScreenText { get { return mText; } }

	/// <summary>Hands this label's fonts to NGUIText before printing.</summary>
	public void UpdateNGUIText()
	{
		NGUIText.bitmapFont = mFont;
		NGUIText.dynamicFont = mTrueTypeFont;
	}

	/// <summary>Shifts the vertices from start on by the offset of the widget's top-left corner from its centre (its
	/// pivot); returns that offset.</summary>
	public Vector2 ApplyOffset(BetterList<Vector3> verts, int start)
	{
		Vector2 po = new Vector2(-0.5f * mWidth, 0.5f * mHeight);
		for (int i = start; i < verts.size; ++i)
		{
			Vector3 v = verts.buffer[i];
			verts.buffer[i] = new Vector3(v.x + po.x, v.y + po.y, v.z);
		}
		return po;
	}

	/// <summary>Adds a copy of the vertices [start, end) moved by (x, y), in the effect colour.</summary>
	public void ApplyShadow(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, int start, int end, float x, float y)
	{
		Color c = mEffectColor;
		c.a *= finalAlpha;
		Color32 c32 = c;
		for (int i = start; i < end; ++i)
		{
			Vector3 v = verts.buffer[i];
			verts.Add(new Vector3(v.x + x, v.y + y, v.z));
			uvs.Add(uvs.buffer[i]);
			cols.Add(c32);
		}
	}
}

/// <summary>A bitmap font. Its material (art) is not in the stand-in, and a font without a material uses neither a
/// premultiplied-alpha nor a packed-font shader.</summary>
public class UIFont : MonoBehaviour
{
	public bool premultipliedAlphaShader { get { return false; } }

	public bool packedFontShader { get { return false; } }
}

public static class NGUIText
{
	public static UIFont bitmapFont;
	public static Font dynamicFont;
	public static Color tint = Color.white;

	/// <summary>Prints text into the buffers. The stand-in has no glyphs, so no quads are added.</summary>
	public static void Print(string text, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }
}
