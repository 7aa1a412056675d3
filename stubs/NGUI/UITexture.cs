// Stand-in for NGUI's UITexture (NGUI is not in the first commit): a widget showing one texture through its
// material; its state (material, mainTexture, colour) is UIWidget's. The scene gave each texture widget a
// material; where none was given, one is made as NGUI makes its dynamic material.
using UnityEngine;

public class UITexture : UIWidget
{
	public override Material material
	{
		get { if (mMat == null) mMat = new Material(Shader.Find("Unlit/Texture")); return mMat; }
		set { mMat = value; }
	}
}
