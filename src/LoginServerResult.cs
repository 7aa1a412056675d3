/// <summary>
/// What the game server answered to the sign-in: how the account was registered (the values of
/// RegisterMember.eRequestType).
/// </summary>
public class LoginServerResult
{
	public int _registerType;
}
