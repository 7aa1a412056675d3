/// <summary>
/// Settings of the player's own blog board that ProfileBoard sends with every board update
/// (GlobalData.t_playerBlogData): the open level (1 or more shows the open-to-all text) and the
/// text sent beside it.
/// </summary>
public class PlayerBlogData
{
	public int    primeCode;
	public string childFilter = string.Empty;
}
