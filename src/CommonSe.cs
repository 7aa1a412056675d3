/// <summary>
/// Sound effect names that Messenger plays through NxSoundMgr. Their values are not in the first
/// commit, so they follow the rule of the other constant tables (see SoundConstants): a string is
/// its own name.
/// </summary>
public static class CommonSe
{
	public const string Button_medium_1 = "Button_medium_1";
	public const string accpetFriend = "accpetFriend";
	public const string fadeIn = "fadeIn";
	public const string fadeOut = "fadeOut";
	public const string listCheck = "listCheck";
	public const string shareChat = "shareChat";
}
