/// <summary>
/// Names of the controls of ClubPlay's room list and user info card; ClubPlay finds the objects by
/// the names of these members.
/// </summary>
public class UITitle
{
	public enum eUIControl
	{
		idPosition,
		nameEnabled,
		dataCount,
		portraitInstance,
		portrait,
		name,
		contributionInstance,
		dtlPassInstance,
		outputInstance
	}
}
