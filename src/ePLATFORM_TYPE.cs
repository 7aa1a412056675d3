/// <summary>
/// No member is 0, so an uninitialised field holds an unnamed value.
/// </summary>
public enum ePLATFORM_TYPE
{
	idPosition=100,
    /// <summary>
    /// Implicitly 101, one past the value before it.
    /// </summary>
    nameEnabled,
    dataCount=200,
    childLock=300,
    nextQuery=400,
    // Platforms that callers name, after the ones above.
    PLATFORM_KOR = 500,
    PLATFORM_ANDROID = 600,
}
