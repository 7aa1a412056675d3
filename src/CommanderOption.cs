/// <summary>
/// Payment type codes that the cash shop sends as the first number of a use-item request
/// (DataProtocol.DeletePath / AttachSolution). The numbers are the currency types that the shop
/// switches on: 1 pays from PHM.lastWindow, 2 from PHM.queryInstance. The licence (wear) and the
/// normal item are both checked against PHM.queryInstance before the request (CashShop.JoinDomain).
/// </summary>
public static class CommanderOption
{
	public const int NETWORK_WEAR_TYPE = 2;
	public const int NETWORK_USE_ITEM_TYPE = 2;
}
