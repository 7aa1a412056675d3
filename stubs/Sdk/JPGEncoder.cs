// Stand-in for the JPGEncoder script that the game turns textures into JPEG bytes with; the JPEG
// coding itself is done by StbImageWriteSharp.
using System;
using System.IO;
using StbImageWriteSharp;
using UnityEngine;

public class JPGEncoder
{
	private readonly Color[] pixels;
	private readonly int width;
	private readonly int height;
	private readonly int quality;
	private byte[] bytes;

	/// <summary>pixels as Texture2D.GetPixels gives them (rows from the bottom up); quality 1 to 100.</summary>
	public JPGEncoder(Color[] pixels, int width, int height, float quality)
	{
		this.pixels = pixels;
		this.width = width;
		this.height = height;
		this.quality = Math.Clamp((int)quality, 1, 100);
	}

	public void doEncoding()
	{
		byte[] rgb = new byte[width * height * 3];
		int i = 0;
		// JPEG rows run from the top down, Unity's from the bottom up.
		for (int y = height - 1; y >= 0; y--)
		{
			for (int x = 0; x < width; x++)
			{
				Color c = pixels[y * width + x];
				rgb[i++] = ToByte(c.r);
				rgb[i++] = ToByte(c.g);
				rgb[i++] = ToByte(c.b);
			}
		}
		using (MemoryStream stream = new MemoryStream())
		{
			new ImageWriter().WriteJpg(rgb, width, height, ColorComponents.RedGreenBlue, stream, quality);
			bytes = stream.ToArray();
		}
	}

	/// <summary>The JPEG file bytes of the last doEncoding (null before it).</summary>
	public byte[] GetBytes()
	{
		return bytes;
	}

	private static byte ToByte(float value)
	{
		return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f);
	}
}
