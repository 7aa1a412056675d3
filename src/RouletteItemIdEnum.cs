/// <summary>
/// Wheel slot keys of the bonus-wheel items that UIRoulette adds itself (UIRoulette.RouletteItem
/// nameStringKey). GamePlay fills the even slots 0, 2, 4 and 6; these take odd slots between them.
/// A key also names the slot's sprite, "Roulette_object_0" + (key + 1).
/// </summary>
public enum RouletteItemIdEnum
{
	NO_EXIST_KEY_INDEX = -1,
	ROULETTE_EXCLUSIVE_KEY_INDEX = 1,
	ROULETTE_03_KEY_INDEX = 3,
	ROULETTE_04_KEY_INDEX = 5,
}
