/// <summary>
/// Request kinds sent as a number with a DataProtocol request; MessageNetworkManager sends
/// TT_Naongscm for section 0 of the interest view. Valued by position, as the first commit gives
/// no numbers.
/// </summary>
public enum eTransactionType
{
	TT_Naongscm
}
