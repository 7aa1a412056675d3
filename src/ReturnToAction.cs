/// <summary>
/// The "actions" node of a reply (the first result node); 1 is the success value, as 0 is the
/// failure that DataProtocol stops on.
/// </summary>
public enum ReturnToAction
{
	Success = 1
}
