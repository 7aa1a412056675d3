/// <summary>
/// Three values, 0 to 2, assigned by declaration order.
/// </summary>
public enum eFixedDragCam
{
	idPosition,
	nameEnabled,
	dataCount
}
