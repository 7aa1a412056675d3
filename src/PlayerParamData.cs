using System.Collections.Generic;

/// <summary>
/// Parameters of the player for the play result (GlobalData.playerData): numbered parameters
/// and the score bonus rate (per 50) against each rival character.
/// </summary>
public class PlayerParamData
{
	public Dictionary<int, int> parameters = new Dictionary<int, int>();
	public Dictionary<int, int> rivalBonusRates = new Dictionary<int, int>();

	public int GetParam(int index)
	{
		int value;
		parameters.TryGetValue(index, out value);
		return value;
	}

	public int GetRivalBonusRate(int characterId)
	{
		int rate;
		rivalBonusRates.TryGetValue(characterId, out rate);
		return rate;
	}
}
