/// <summary>
/// Three emotion states valued 0 to 2, then TOTAL (3), their count.
/// </summary>
public enum eFaceEmotionState
{
	idPosition,
	nameEnabled,
	dataCount,
	TOTAL
}
