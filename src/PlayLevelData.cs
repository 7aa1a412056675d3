/// <summary>
/// A level of the play scene (GlobalData.playLevel, the player's; GlobalData.rivalLevel, the
/// rival's): level id (empty when the play has no level), level code, stage number, the values
/// sent with the level result, the rival character and whether the camera stays fixed.
/// </summary>
public class PlayLevelData
{
	public string idPosition = string.Empty;
	public string levelCode = string.Empty;
	public int    queryInstance;                 // stage number ("Stage/" bundle)
	public string childFilter = string.Empty;
	public string lastWindow = string.Empty;
	public int    characterId;
	public bool   fixedCamera;
}
