using UnityEngine;

/// <summary>
/// Component of one friend list item object; caa is the index of the item's friend in the list
/// the item was made from (Messenger.InitFriendListObject sets it, FriendItemCommand reads it).
/// </summary>
public class FriendItem : MonoBehaviour
{
	public int caa;

	// The friend of the item's row.
	public FriendInfo friend;

	/// <summary>A button of the item (the item prefab wires them here): the messenger's command of that button for this row.</summary>
	void OnItemButton(GameObject button)
	{
		GameObject.Find(Messenger.Name).GetComponent<Messenger>().FriendItemCommand(friend, button.name, caa);
	}
}
