/*
 * Tweens the color of one UI widget on this object, the first found among sliced sprite, tiled
 * sprite, sprite, label and texture, linearly from its current color to a target. SetChangeColor
 * or StartFadeOn starts a tween. Update then advances progress by deltaTime times speed and
 * applies startColor plus deltaColor times progress until progress reaches 1, then sets endColor
 * and disables itself. Awake zeroes speed, so nothing runs until a tween starts.
 */
using UnityEngine;

public class UIColorChange : MonoBehaviour
{
	public Color	startColor;
	public Color	endColor;
	public Color	curColor;
	public Color	deltaColor;

	public float	speed;
	/// <summary>
	/// Runs from 0 to 1, so speed 2 finishes in half a second.
	/// </summary>
	public float	progress;

	private UISlicedSprite	_slicedSprite		= null;
	private UISprite	_sprite		= null;
	private UITiledSprite	_tiledSprite		= null;
	private UILabel		_label		= null;
	private UITexture	_texture	= null;

	public bool			disableOnEnd		= false;

	/// <summary>
	/// Time.time to wait for before starting, or -1 for none; both SetChangeColor overloads reset
	/// it to -1, so set it after calling them.
	/// </summary>
	public float		delayTime;

	private Color _fadeStartColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	void Awake ()
	{
		_slicedSprite			= GetComponent<UISlicedSprite>();
		_tiledSprite			= GetComponent<UITiledSprite>();
		_sprite			= GetComponent<UISprite>();
		_label		= GetComponent<UILabel>();
		_texture		= GetComponent<UITexture>();
		speed			= 0;
	}

	void Update ()
	{
		if ( enabled )
		{
			if ( gameObject.active )
			{
				if ( speed > 0 )
				{
					if ( delayTime != -1.0f )
					{
						if( delayTime > Time.time )
							return;
						// Once the delay has passed it is cleared, so later frames skip the check.
						delayTime = -1;
					}

					progress			+= Time.deltaTime * speed;
					curColor		= startColor + deltaColor * progress;

					if ( progress >= 1 )
					{
						// Progress overshoots 1, so the end color is set exactly; disabling stops
						// further updates, yet the color below is still applied this frame.
						curColor		= endColor;
						enabled			= false;
						speed			= 0;

						if ( disableOnEnd )
						{
							if ( _slicedSprite != null )
								_slicedSprite.enabled = false;
							else if ( _tiledSprite != null )
								_tiledSprite.enabled = false;
							else if ( _sprite != null )
								_sprite.enabled = false;
							else if ( _label != null )
								_label.enabled = false;
							else if ( _texture != null )
								_texture.enabled = false;
						}
					}

					if ( _slicedSprite != null )
						_slicedSprite.color			= curColor;
					else if ( _tiledSprite != null )
						_tiledSprite.color			= curColor;
					else if ( _sprite != null )
						_sprite.color			= curColor;
					else if ( _label != null )
						_label.color			= curColor;
					else if ( _texture != null )
						_texture.color			= curColor;
				}
			}
		}
	}

	public void SetChangeColor (float r, float g, float b, float a, float speed )
	{
		// Starts from the widget's current color, so a tween begun during another one continues
		// without a jump.
		if ( _slicedSprite != null )
			startColor		= _slicedSprite.color;
		else if ( _tiledSprite != null )
			startColor		= _tiledSprite.color;
		else if ( _sprite != null )
			startColor		= _sprite.color;
		else if ( _label != null )
			startColor		= _label.color;
		else if ( _texture != null )
			startColor		= _texture.color;

		endColor		= new Color( r, g, b, a );

		this.speed = speed;
		deltaColor	= endColor - startColor;
		progress = 0.0f;
		enabled		= true;
		// disableOnEnd is reset here as well, so it must be set after each call.
		disableOnEnd		= false;
		delayTime		= -1;
	}

	public void SetChangeColor ( Color col, float speed )
	{
		if ( _slicedSprite != null )
			startColor		= _slicedSprite.color;
		else if ( _tiledSprite != null )
			startColor		= _tiledSprite.color;
		else if ( _sprite != null )
			startColor		= _sprite.color;
		else if ( _label != null )
			startColor		= _label.color;
		else if ( _texture != null )
			startColor		= _texture.color;
		
		endColor		= col;
		
		this.speed				= speed;
		deltaColor		= endColor - startColor;
		progress				= 0.0f;
		enabled			= true;
		disableOnEnd				= false;
		delayTime				= -1;
	}

	public void StartFadeOn( float speed )
	{
		if ( _slicedSprite != null )
			_slicedSprite.color			= _fadeStartColor;
		else if ( _tiledSprite != null )
			_tiledSprite.color			= _fadeStartColor;
		else if ( _sprite != null )
			_sprite.color			= _fadeStartColor;
		else if ( _label != null )
			_label.color			= _fadeStartColor;
		else if ( _texture != null )
			_texture.color			= _fadeStartColor;

		// The white set above becomes startColor, which gives a tween from white to opaque black.
		SetChangeColor( 0, 0, 0, 1, speed );
	}

	public void SetColor( Color color )
	{
		if ( _slicedSprite != null )
			_slicedSprite.color			= color;
		else if ( _tiledSprite != null )
			_tiledSprite.color			= color;
		else if ( _sprite != null )
			_sprite.color			= color;
		else if ( _label != null )
			_label.color			= color;
		else if ( _texture != null )
			_texture.color			= color;
	}

	public Color GetColor()
	{
		if ( _slicedSprite != null )
			return _slicedSprite.color;
		else if ( _tiledSprite != null )
			return _tiledSprite.color;
		else if ( _sprite != null )
			return _sprite.color;
		else if ( _label != null )
			return _label.color;
		else if ( _texture != null )
			return _texture.color;

		// White when no supported widget is on the object.
		return Color.white;
	}
}
