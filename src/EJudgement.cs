/// <summary>
/// Judgement of a key note, valued by position as the other renamed enums are: idPosition (0) is the
/// miss, then nameEnabled, dataCount, childLock and nextQuery, the best (the one PlayJudgeEffect gives
/// the full effect and the camera shake). The value goes into the low bits of a replay byte
/// (SetRecordScore) and comes back from it (CheckInput); GetRecordScoreMe counts 1 to 3 as the lower
/// grades and the bit of 4 as the top one. NotYet marks a note not judged yet, other a
/// note that the chart editor has cleared.
/// </summary>
public enum EJudgement
{
	idPosition,
	nameEnabled,
	dataCount,
	childLock,
	nextQuery,
	NotYet,
	other
}
