/// <summary>
/// Two categories valued 0 and 1 by declaration order.
/// </summary>
public enum eFILE_CATEGORY
{
	idPosition,
	nameEnabled
}
