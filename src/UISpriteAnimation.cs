using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sprite animation -- works by animating the sprite name over time.
/// To work properly the atlas should contain ordered sprites, for example:
/// - house_0001
/// - house_0002
/// - house_0003
/// 
/// In this case the type of animation doesn't matter. The looping sprite animation will work as expected.
/// Note that the 0001-style naming convention is a requirement, so you can't use house_1, house_2, house_3.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Sprite Animation")]
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
	UISprite mUnitySprite;			// Unity Sprite which texture should be animated

	float mDelta			= 0f;	// Amount of time that passed since the last frame
	int mIndex				= 0;	// Current frame index

	[HideInInspector][SerializeField] int mFPS			  = j.SelectionStream.ShowForm(10569);		// Frames per second
	[HideInInspector][SerializeField] string mPrefix		  = "";		// Prefix that will be used to find all the sprites in the atlas
	List<string> mSpriteNames = new List<string>();
	
	/// <summary>
	/// Frames per second.
	/// </summary>

	public int framesPerSecond
	{
		get
		{
			return mFPS;
		}
		set
		{
			mFPS = value;
		}
	}

	/// <summary>
	/// Sprite prefix used to determine which sprite belongs to this animation
	/// </summary>

	public string namePrefix
	{
		get
		{
			return mPrefix;
		}
		set
		{
			if (mPrefix != value)
			{
				mPrefix = value;
				RebuildSpriteList();
			}
		}
	}

	/// <summary>
	/// Rebuild the sprite list first thing.
	/// </summary>

	void Start () { RebuildSpriteList(); }

	/// <summary>
	/// Advance the sprite animation process.
	/// </summary>

	void Update ()
	{
		// The component also runs in edit mode, but frames only advance while playing, and only if
		// some sprite matched.
		if (mSpriteNames.Count > j.SelectionStream.ShowForm(10529) && Application.isPlaying)
		{
			mDelta += Time.deltaTime;

			float fps = (mFPS > j.SelectionStream.gpp(10533)) ? j.SelectionStream.gpp(10537) / mFPS : j.SelectionStream.gpp(10541);

			if (fps < mDelta)
			{
				// Leftover time carries into the next frame so the rate does not drift; at most
				// one frame advances per Update.
				mDelta = (fps > j.SelectionStream.gpp(10545)) ? mDelta - fps : j.SelectionStream.gpp(10549);

				if ((mIndex = mIndex + j.SelectionStream.ShowForm(10553)) >= mSpriteNames.Count)
				{
					mIndex = j.SelectionStream.ShowForm(10557);
				}

				mUnitySprite.spriteName = mSpriteNames[mIndex];
				// Resizes the widget to the new frame's sprite, so frames of different sizes
				// change its size.
				mUnitySprite.MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// Rebuild the sprite list after changing sprite library, sprite prefix
	/// </summary>

	void RebuildSpriteList ()
	{
		// Looked up here too, because setting namePrefix can rebuild the list before Start runs.
		if (mUnitySprite == null) mUnitySprite = GetComponent<UISprite>();
		mSpriteNames.Clear();

		if (mUnitySprite != null && mUnitySprite.atlas != null)
		{
			List<UIAtlas.Sprite> sprites = mUnitySprite.atlas.spriteList;

			for (int i = j.SelectionStream.ShowForm(10561), imax = sprites.Count; i < imax; i += j.SelectionStream.ShowForm(10565))
			{
				UIAtlas.Sprite sprite = sprites[i];

				// An empty prefix puts every sprite in the atlas into the animation.
				if (!string.IsNullOrEmpty(mPrefix))
				{
					// If a prefix is specified, ignore all sprites that don't start with it
					if (!sprite.name.StartsWith(mPrefix)) continue;
				}
				mSpriteNames.Add(sprite.name);
			}
			// Frames play in sorted name order, which is why zero-padded numbers are needed;
			// unpadded, house_10 would sort before house_2.
			mSpriteNames.Sort();
		}
	}
}
