using UnityEngine;

/// <summary>
/// Component of one friend list item object; caa is the index of the item's friend in the list
/// the item was made from (Messenger.InitFriendListObject sets it, FriendItemCommand reads it).
/// </summary>
public class FriendItem : MonoBehaviour
{
	public int caa;
}
