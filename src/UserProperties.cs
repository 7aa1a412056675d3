using System.Collections.Generic;

/// <summary>
/// The user property lists of the settings file; GlobalData.LoadUserPropertyTable fills one list
/// per XML node.
/// </summary>
public class UserProperties
{
	public List<string> idPosition = new List<string>();
	public List<string> nameEnabled = new List<string>();
	public List<string> dataCount = new List<string>();
	public List<string> childLock = new List<string>();
	public List<string> nextQuery = new List<string>();
	public List<string> childFilter = new List<string>();
	public List<string> queryInstance = new List<string>();
	public List<string> lastColor = new List<string>();
	public List<string> lastWindow = new List<string>();
}
