/*
 * Sizes the transform to the sprite's inner rectangle times scale, once in Awake and again
 * whenever Rescale is called.
 */
using UnityEngine;

public class SpriteScaleFix : MonoBehaviour
{
	private UISprite _screenSprite;
	public Vector2 scale = Vector2.one;

	void Awake ()
	{
		_screenSprite = GetComponent<UISprite>();
		Rescale();
	}

	public void Rescale ()
	{
		if ( _screenSprite != null )
		{
			float w = _screenSprite.sprite.inner.width * scale.x;
			float h = _screenSprite.sprite.inner.height * scale.y;
			transform.localScale = new Vector3( w, h, 1.0f );
		}
	}
}
