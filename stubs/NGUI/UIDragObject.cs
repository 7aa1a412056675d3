// Stand-in for NGUI's UIDragObject (NGUI is not in the first commit): only its DragEffect, which the drag
// camera takes.
public static class UIDragObject
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }
}
