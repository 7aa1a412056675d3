/// <summary>
/// Interest ranking lists that MessageNetworkManager asks the server for (sections 1 to 3 of the
/// interest view); the value is sent as the request's list number. Valued by position, as the
/// first commit gives no numbers.
/// </summary>
public enum eRodeShipSpec
{
	fwTraceLabel_RankList,
	tfi_top_sectiono,
	fwTraceLabel_ExprogressBar,
	fwTraceLabel_TransLuThing
}
