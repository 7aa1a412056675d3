/// <summary>
/// The account of the sign-in service that a new member registers with: id, password, and the
/// name, message and photo the service gives, which RegisterMember offers as the first profile.
/// </summary>
public class LoginUserData
{
	public string _accountID       = string.Empty;
	public string _accountPassword = string.Empty;
	public string _name            = string.Empty;
	public string _message         = string.Empty;
	public string _photoURL        = string.Empty;
}
