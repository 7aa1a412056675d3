/// <summary>
/// Birth signs in the order MyProfileEdit.GetBirthSign numbers them (ARIES 0 ... PISCES 11);
/// ProfileBox.GetBirthSign returns these values and the sign sprite names are built from them.
/// </summary>
public enum BIRTH_SIGN
{
	ARIES,
	TAURUS,
	GEMINI,
	CANCER,
	LEO,
	VIRGO,
	LIBRA,
	SCORPIO,
	SAGITTARIUS,
	CAPRICORN,
	AQUARIUS,
	PISCES
}
