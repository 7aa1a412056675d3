/// <summary>
/// The action code of two account requests sent from the option screen: the login-memory setting
/// (ENABLE_LOGIN when it is on, DISABLE_LOGIN when it is off) and the account leave (ENABLE_JOIN).
/// </summary>
public enum ActionState
{
	ENABLE_LOGIN,
	DISABLE_LOGIN,
	ENABLE_JOIN
}
