/*
 * Restarts this object's Animation every tenth of a second while enabled and active, rewinding it
 * if it is still playing and otherwise playing it again.
 */
using UnityEngine;

public class UIAniLoop : MonoBehaviour 
{
	private Animation	_animation = null;
	// Use this for initialization
	void Start ()
	{
		_animation		= gameObject.GetComponent<Animation>();
	}

	// Update is called once per frame
	void Update ()
	{
		if ( _animation != null )
		{
			if ( enabled )
			{
				if ( gameObject.active )
				{
					// Fires when the tenths digit of the time changed since the last frame, e.g.
					// 1.18 to 1.23.
					float prev = Time.time - Time.deltaTime;
					int lhs		= (int)(Time.time * 10.0f );
					int rhs		= (int)(prev * 10.0f);
					if ( lhs != rhs )
					{
						if ( _animation.isPlaying == true )
						{
							_animation.Rewind();
						}
						else
						{
							_animation.Play();
						}
					}
				}
			}
		}
	}
}
