/// <summary>What the cash shop shows: the normal list, the equip view or the licence view.</summary>
public enum SHOPSTATE
{
	NORMAL,
	EQUIP,
	LICENSE,
}
