// Stands in for NGUI's UISprite, UITexture, UIAtlas and UISpriteData (NGUI, a Unity UI library). Nothing is drawn:
// a sprite holds its atlas, sprite name and fill amount, a texture widget its texture and UV rectangle. An atlas
// looks sprites up by name; a placeholder atlas (missing art) answers a blank sprite for any name.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class UISprite : UIWidget, IShowsOnScreen
{
	UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	/// <summary>The sprite's atlas. An atlas is art kept in a prefab: a blank sprite's atlas is a placeholder prefab.</summary>
	public UIAtlas atlas
	{
		get
		{
			if (mAtlas == null && Placeholders.IsPlaceholder(gameObject))
				mAtlas = (UIAtlas)Placeholders.Create(typeof(UIAtlas), "atlas");
			return mAtlas;
		}
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	public string ScreenText
	{
		get
		{
			string shown = mFillAmount < 1f ? mSpriteName + " " + mFillAmount.ToString("0.##") : mSpriteName;
			return alpha < 1f ? (shown + " alpha " + alpha.ToString("0.##")).TrimStart() : shown;
		}
	}
}

public class UITexture : UIWidget, IShowsOnScreen
{
	Texture mTexture;     // a blank texture widget shows no texture until one is set
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	public Rect uvRect
	{
		get { return mRect; }
		set { mRect = value; }
	}

	public string ScreenText { get { return mTexture != null ? mTexture.name : ""; } }
}

public class UISpriteData
{
	public string name = "Sprite";
	public int width = 0;
	public int height = 0;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	/// <summary>The sprite of that name, or null. A placeholder atlas makes a blank sprite for a name it lacks.</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < mSprites.Count; i++)
			if (mSprites[i].name == name) return mSprites[i];
		if (!Placeholders.IsPlaceholder(gameObject)) return null;
		UISpriteData sd = new UISpriteData();
		sd.name = name;
		mSprites.Add(sd);
		return sd;
	}
}
