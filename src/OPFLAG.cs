/// <summary>
/// User option flags of the club room editor (ClubModifyRoom.UpdateMenu): one per mode button of
/// timed (SYNCHRO) and round (NORMAL) play, and one per password menu state.
/// </summary>
public enum OPFLAG
{
	TIMERCLUBGAMEMODEIMAGE,
	TIMERCLUBGAMEMODETYPE,
	ROUNDCLUBGAMEMODEIMAGE,
	ROUNDCLUBGAMEMODETYPE,
	OFFROOMPASSWORDMENU,
	ONROOMPASSWORDMENU,
}
