/// <summary>
/// Icon and sprite names of the tip box (ProfileBox_SelectAvata.BtnProcess_Tip). The first commit
/// holds no value for them: each string is its own name.
/// </summary>
public static class PlayTooltip
{
	public const string Tex_Medal = nameof(Tex_Medal);
	public const string Spr_Footer = nameof(Spr_Footer);
}
