/// <summary>
/// Three parts valued 0 to 2, then TOTAL (3), their count.
/// </summary>
public enum eCharacterParts
{
	idPosition,
	nameEnabled,
	dataCount,
	TOTAL
}
