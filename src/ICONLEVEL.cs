/// <summary>Icon size step of a ruby or general shop price (PS_Data, Item).</summary>
public enum ICONLEVEL
{
	ZERO,
	ONE,
	TWO,
	THREE,
	FOUR,
	FIVE,
}
