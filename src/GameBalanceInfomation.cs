/// <summary>
/// Game balance values (heart gauge, star effect timers, couple background levels, episode counts).
/// Their data is not in the first commit, so, like the hidden constant tables (stubs/ConstTables),
/// every int is 1 and every float is 1.
/// </summary>
public static class GameBalanceInfomation
{
	public const int MAX_HEART_COUNT = 1;
	public const int EPISODE_0_COUNT = 1;
	public const int MAN_BG_EPISODE_3_COUNT = 1;
	public const int MAN_CLOTHE_EPISODE_3_COUNT = 1;
	public const int MAN_HEAD_EPISODE_3_COUNT = 1;
	public const int MAN_CHARACTER_EPISODE_3_COUNT = 1;
	public const float LEVEL_INIT_HEART_0 = 1f;
	public const float LEVEL_INIT_HEART_1 = 1f;
	public const float LEVEL_INIT_HEART_3 = 1f;
	public const float TIMER_D4_DELAYTIME = 1f;
	public const float TIMER_STAR_EFFECT_FADE_IN = 1f;
	public const float TIMER_STAR_EFFECT_FADE_IN_MAX = 1f;
	public const float TIMER_STAR_EFFECT_FADE_OUT = 1f;
	public const float TIMER_STAR_EFFECT_STAR_LEFT = 1f;
}
