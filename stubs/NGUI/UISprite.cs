// Stand-in for NGUI's UISprite (NGUI is not in the first commit): a widget showing one sprite of an atlas by name.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	UIAtlas.Sprite mSprite;

	public UIAtlas atlas { get { return mAtlas; } set { if (mAtlas != value) { mAtlas = value; mSprite = null; } } }

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	/// <summary>The atlas entry of spriteName (blank when there is no atlas); setting it takes its name.</summary>
	public UIAtlas.Sprite sprite
	{
		get
		{
			if (mSprite == null || mSprite.name != mSpriteName)
			{
				mSprite = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
				if (mSprite == null) { mSprite = new UIAtlas.Sprite(); mSprite.name = mSpriteName; }
			}
			return mSprite;
		}
		set { mSprite = value; mSpriteName = value != null ? value.name : null; }
	}

	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : base.material; } set { base.material = value; } }

	/// <summary>Scales the sprite to its size in the atlas, one unit a pixel.</summary>
	public override void MakePixelPerfect()
	{
		Rect outer = sprite.outer;
		transform.localScale = new Vector3(Mathf.RoundToInt(outer.width), Mathf.RoundToInt(outer.height), 1f);
		base.MakePixelPerfect();
	}
}

/// <summary>Stand-in for NGUI's UISlicedSprite: a sprite whose border stays unscaled, so it keeps the size it
/// was given when made pixel-perfect.</summary>
public class UISlicedSprite : UISprite
{
	public override void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
	}
}

/// <summary>Stand-in for NGUI's UITiledSprite: a sliced sprite that repeats its inner part.</summary>
public class UITiledSprite : UISlicedSprite { }
