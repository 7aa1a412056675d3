/// <summary>
/// Codes of the cached message-server replies that MessageNetworkManager.DelCode drops.
/// GET_AVATA_INFO is dropped after the favourites list changes (ProfileBox_SelectAvata); the first
/// commit drops code 1 at the same step in ClubPlay's favourite reply, so it reads 1.
/// </summary>
public static class MessageNetWork
{
	public const int GET_AVATA_INFO = 1;
}
