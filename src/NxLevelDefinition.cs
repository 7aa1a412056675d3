/// <summary>
/// Names of the scenes that the start-up loads by constant.
/// </summary>
public static class NxLevelDefinition
{
	// The title scene: the boot checks (NetCostLogic) run there before the download and log-in.
	public const string SceneName_Title = "TitleScene";
}
