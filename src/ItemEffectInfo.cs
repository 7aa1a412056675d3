/// <summary>
/// An item effect of the play scene (GlobalData.comuEffect, the effects on offer, and
/// GlobalData.lastItemEffect, the one used last): its id, empty when none.
/// </summary>
public class ItemEffectInfo
{
	public string idPosition = string.Empty;
}
