using System.Collections.Generic;

/// <summary>
/// Delay, in seconds, before the voice lines of each vocabulary table (TextTableStates) play
/// (GlobalData.ahu; ProfileBox_SelectAvata passes it to OpenVoiceRnd on closing the mini album).
/// </summary>
public class VocabularyTable
{
	public Dictionary<int, float> delays = new Dictionary<int, float>();

	public float LoadVocabulary(int table)
	{
		float delay;
		delays.TryGetValue(table, out delay);
		return delay;
	}
}
