/// <summary>
/// A wish answered by a present: whose wish it is (idPosition, the profile uid), the wished item
/// code (cov) and the image path sent with the gift (pathInstance). CategoryLogic.ckh holds one.
/// </summary>
public class WishGift
{
	public string idPosition;
	public int cov;
	public string pathInstance;
}
