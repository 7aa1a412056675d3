/// <summary>
/// Plain data holder pairing an integer BarAge with an ExistCheck flag.
/// </summary>
public class LoadingState
{
    public int BarAge;
    public bool ExistCheck;
}
