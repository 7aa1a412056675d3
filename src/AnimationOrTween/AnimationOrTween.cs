namespace AnimationOrTween
{
	/// <summary>
	/// Direction the tween should play.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Signed values: idPosition is -1, nameEnabled 0 and dataCount 1; the default is
		/// nameEnabled, not the first member.
		/// </summary>
		idPosition = -1,
		nameEnabled = 0,
		dataCount = 1
	}

	/// <summary>
	/// Tween trigger condition.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Fourteen triggers valued 0 to 13; a default field reads as idPosition.
		/// </summary>
		idPosition,
		nameEnabled,
		dataCount,
		childLock,
		nextQuery,
		childFilter,
		queryInstance,
		lastColor,
		lastWindow,
		nextContainer,
		pathInstance,
		reasonMap,
		variableDisposed,
		valuesMap,
	}

	/// <summary>
	/// Condition used to determine if the specified game object should be active.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Two conditions, 0 and 1; the default is idPosition.
		/// </summary>
		idPosition,
		nameEnabled
	}

	/// <summary>
	/// Condition used to determine if the specified game object should be inactive.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Same -1, 0, 1 layout as Direction; the default is nameEnabled.
		/// </summary>
		idPosition = -1,
		nameEnabled = 0,
		dataCount = 1
	}
}
