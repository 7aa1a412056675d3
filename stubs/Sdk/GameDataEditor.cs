// Stand-in for the GameDataEditor plug-in: the game imports its namespace and uses nothing in it.
namespace GameDataEditor
{
	internal static class GameDataEditorNamespace
	{
	}
}
