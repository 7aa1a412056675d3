// Stand-in for NGUI's UIWidget (NGUI is not in the first commit): the base of every drawn UI element.
// It keeps the state callers set and read (colour, depth, pivot, material); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Material mMat;
	[SerializeField] protected Texture mTex;
	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	public virtual Material material { get { return mMat; } set { mMat = value; } }
	public virtual Texture mainTexture
	{
		get { return mTex != null ? mTex : (material != null ? material.mainTexture : null); }
		set { mTex = value; }
	}

	/// <summary>Size of the widget in its own units; the transform's scale makes it pixels.</summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>Rounds the position to whole pixels (a sprite also takes its atlas size).</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
	}
}
