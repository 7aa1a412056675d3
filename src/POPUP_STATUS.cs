/// <summary>Which popup the profile box has open. ProfileBox.OpenPopupWindow (ProfileBox.4) numbers
/// them: 0 closes all; 1 and 7 the partner popup (two texts); 2 the gift star; 3 notice; 4 info;
/// 5 confirm; 6 the message with the partner count.</summary>
public enum POPUP_STATUS
{
	NONE,
	FRIEND_ADD_SUCCESS,
	RESULT_HEART_GOLD,
	HEART_USE,
	HEART_CERTIFY,
	HEART_CERTIFY_VIP,
	RESULT_HEART_GOLD_MISS,
	FRIEND_CANCEL,
	TREE_OPEN_ADULTER,
	BLOG,
	RESULT_HEART_VIP_MISS,
}
