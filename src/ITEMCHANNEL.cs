/// <summary>Channel number sent with a normal cash shop item (CashShop.ProcessMenuItem).</summary>
public enum ITEMCHANNEL
{
	ONE = 1,
}
