/// <summary>
/// The flag of the change-room reply (ClubModifyRoom); _1_OK, flag 1, is the one success value.
/// </summary>
public enum F_RETURNTYPE
{
	_1_OK = 1
}
