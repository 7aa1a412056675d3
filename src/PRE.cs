/// <summary>
/// Prefab and object names that the short tutorial loads or looks for. Each value is its
/// constant's own name: the prefabs and scene objects they name are not in the first commit.
/// </summary>
public static class PRE
{
	public const string POPUP_SHORT_TUTORIAL_BOX = "POPUP_SHORT_TUTORIAL_BOX";
	public const string POPUP_NOTICE_POINTER = "POPUP_NOTICE_POINTER";
	public const string POPUP_PROFILE_BOX = "POPUP_PROFILE_BOX";
	public const string PANEL_MUSICSELECT = "PANEL_MUSICSELECT";
}
