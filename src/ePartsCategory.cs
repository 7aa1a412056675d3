/// <summary>
/// Four categories valued 0 to 3 in declaration order.
/// </summary>
public enum ePartsCategory
{
	idPosition,
	nameEnabled,
	dataCount,
	childLock
}
