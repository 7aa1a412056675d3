using UnityEngine;

/// <summary>
/// A sticker balloon shown over the profile avatar (ProfileBox.ShowPartBalloon). Balloon names that
/// are not one of the three fixed balloons are sticker ids; the sticker prefab sits under the
/// resource folder of this class, named by its id, and carries this component with its own start
/// offset.
/// </summary>
public class BlogSticker : MonoBehaviour
{
	// Offset from the default balloon position, set on the prefab.
	public Vector3 startOffset = Vector3.zero;

	// Resource path of the sticker prefab for a sticker id; null when the name is no sticker id.
	public static string GetPrefabPath(string stickerId)
	{
		int code;
		if (stickerId == null || !int.TryParse(stickerId, out code) || code < 0)
		{
			return null;
		}
		return typeof(BlogSticker).Name + "/" + stickerId;
	}

	// Puts the sticker at its start and gives back its offset from the default balloon position.
	public Vector3 InitStickerPosition()
	{
		transform.localPosition = Vector3.zero;
		return startOffset;
	}
}
