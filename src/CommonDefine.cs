/// <summary>
/// Folders under the download data path (DownProgress.GetDataPath) that the start-up cleans.
/// </summary>
public static class CommonDefine
{
	// Downloaded label (localised text) files.
	public const string S_LABEL_PATH = "Label";
	// Downloaded resource files.
	public const string S_RESOURCE_PATH = "Resource";
}
