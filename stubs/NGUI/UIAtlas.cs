// Stand-in for NGUI's UIAtlas (NGUI is not in the first commit): a named list of sprite rectangles over one material.
// There is no atlas art, so a sprite asked for by name that the list lacks is added blank, as the atlas would have held it.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	[SerializeField] Material material;
	[SerializeField] List<Sprite> sprites = new List<Sprite>();

	public Material spriteMaterial { get { return material; } set { material = value; } }
	public List<Sprite> spriteList { get { return sprites; } set { sprites = value; } }

	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		Sprite s = sprites.Find(x => x.name == name);
		if (s == null) { s = new Sprite(); s.name = name; sprites.Add(s); }
		return s;
	}
}
