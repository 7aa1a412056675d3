/// <summary>
/// The room a song is played in (GlobalData.vote), as the play result reads it: room id, room
/// mode, and the two numbers its time text is made from.
/// </summary>
public class PlayRoomInfo
{
	public string nameEnabled = string.Empty;   // room id
	public string queryInstance = string.Empty; // room mode
	public int    mediaBytes;
	public int    mediaSize;
}
