/// <summary>
/// Type of a chart node (KeyNoteNode.type): one byte per node of the chart file, which SFParser keeps
/// as it reads it. No code tests its values.
/// </summary>
public enum EType
{
}
