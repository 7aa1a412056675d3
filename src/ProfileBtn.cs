/// <summary>
/// Sprite names of the profile's favourite button, on and off (ProfileBox_SelectAvata.SetSpriteFavorite).
/// The first commit holds no value for them: each string is its own name.
/// </summary>
public static class ProfileBtn
{
	public const string Spr_favoriteEnable = nameof(Spr_favoriteEnable);
	public const string Spr_favoriteDisable = nameof(Spr_favoriteDisable);
}
