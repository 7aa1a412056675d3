/// <summary>
/// Kind of a key note. Play uses three kinds, valued by position as the other renamed enums are
/// (idPosition 0, nameEnabled 1, dataCount 2): Once, a tap; LongNote, the start of a held (slide)
/// note, the value 1 that GameSub tests; LongNoteL, the end of a held note. hit/start/end and
/// idPosition/nameEnabled/dataCount are the spellings other GamePlay pieces use for the same three.
/// NONE, NORMAL and TRUE_HOLD are the chart bytes that GamePlay.LoadKeynote turns into play kinds.
/// </summary>
public enum EKeyNoteType
{
	Once,
	LongNote,
	LongNoteL,
	NONE,
	NORMAL,
	TRUE_HOLD,
	hit = Once,
	start = LongNote,
	end = LongNoteL,
	idPosition = Once,
	nameEnabled = LongNote,
	dataCount = LongNoteL
}
