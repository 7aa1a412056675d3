/// <summary>
/// Fixed names the client uses (objects, buttons, base items, the asset bundle extension). Their
/// values are not in the first commit: each stands under its own name.
/// </summary>
public static class ClientConstString
{
	public const string Win2StHlCamera = nameof(Win2StHlCamera);
	public const string Win2NdWinAni = nameof(Win2NdWinAni);
	public const string MainLogic = nameof(MainLogic);
	public const string P31ErrorDefaultBtn = nameof(P31ErrorDefaultBtn);
	public const string ExitGame = nameof(ExitGame);
	public const string BaseHairItems = nameof(BaseHairItems);
	public const string BaseCostumeItems = nameof(BaseCostumeItems);
	public const string AssetBundleExtension = nameof(AssetBundleExtension);
}
