/// <summary>
/// The "flag" node of a reply (the second result node, read beside ReturnToAction); 1 is success.
/// </summary>
public enum ReturnToFlag
{
	Success = 1
}
