// Stand-in for NGUI's UISlider (NGUI is not in the first commit): a 0..1 value shown by scaling its foreground
// to that share of fullSize.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }

	public Transform foreground;
	public Direction direction = Direction.Horizontal;
	public Vector2 fullSize = Vector2.zero;

	[SerializeField] float rawValue = 1f;

	public float value
	{
		get { return rawValue; }
		set
		{
			rawValue = Mathf.Clamp01(value);
			if (foreground == null) return;
			Vector3 scale = foreground.localScale;
			if (direction == Direction.Horizontal) scale.x = fullSize.x * rawValue; else scale.y = fullSize.y * rawValue;
			foreground.localScale = scale;
		}
	}

	void Awake()
	{
		if (foreground != null && fullSize == Vector2.zero) fullSize = foreground.localScale;
	}
}
