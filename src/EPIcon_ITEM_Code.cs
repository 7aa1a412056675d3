/// <summary>
/// Icon codes of the gifts shown in the my room (NetworkMyroom's present icons). 0 stands for any
/// gift; the codes from HEART on are one kind for FindPresentIcon, the ones below it each their own.
/// </summary>
public enum EPIcon_ITEM_Code
{
	IGM = 1,
	USE_ONE,
	LTR,
	MOR,
	HEART
}
