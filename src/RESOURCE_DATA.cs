/// <summary>
/// Keys of the resource names and addresses that ResourceData gives out.
/// </summary>
public enum RESOURCE_DATA
{
	BTN_ZZAK,
	URL_SOLUTION_USE
}
