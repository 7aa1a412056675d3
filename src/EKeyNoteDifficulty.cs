/// <summary>
/// Chart difficulty. SFParser reads one block of nodes per value from Easy up to, not including, Max,
/// so the order here is the order of the blocks in a chart file.
/// </summary>
public enum EKeyNoteDifficulty
{
	Easy,
	Normal,
	Hard,
	Expert,
	Master,
	Max
}
