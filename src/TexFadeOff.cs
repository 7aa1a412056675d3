using UnityEngine;

public class TexFadeOff : MonoBehaviour
{
	private UITexture _texture = null;
	private float _alpha			= 0;


	// Use this for initialization
	void Start ()
	{
		_texture = GetComponent<UITexture>();
		_alpha		= 1.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( _texture != null )
		{
			if ( _alpha != 0 )
			{
				// Alpha falls by 1/8 per second, so a full fade takes 8 seconds and then stops
				// updating at 0.
				_alpha -= Time.deltaTime / 8.0f;
				if ( _alpha < 0 )
				{
					_alpha	= 0;
				}
				_texture.material.SetColor( "_TintColor", new Color( _alpha, _alpha, _alpha, _alpha ) );
			}
		}
	}
}
