/// <summary>
/// Animation states of a character (CharacterData.SetAnimationState, CharacterAniScript).
/// IDLE plays the basic clips and DANCE the dance clips; E_ANI_PLAY and SUCCESS play the
/// sequence clips; HIT_WIN to AniDance_F_3 play one motion clip each. States after
/// AniDance_F_3 have no clip list in CharacterAniScript.StartAnimation.
/// </summary>
public enum EAniState
{
	IDLE,
	DANCE,
	HIT_WIN,
	HIT_LOSE,
	E_ANI_PLAY,
	SUCCESS,
	ROULETTE,
	RESULT,
	MENU_READY,
	AniDance_F_3,
	AniDance_F_Appeal,
	AniDance_M_1,
	AniDance_M_Appeal
}
