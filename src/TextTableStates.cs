/// <summary>
/// Vocabulary tables read through LoadVocabulary (ProfileBox_SelectAvata: the voice lines played on
/// closing the mini album). The first commit holds no number for them: they are numbered in
/// declaration order.
/// </summary>
public enum TextTableStates
{
	VOCABULARY_MINI_ALBUM,
}
