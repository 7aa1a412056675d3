/// <summary>
/// Default instance has idPosition equal to the member valued 0 and both strings null.
/// </summary>
public struct TutorialInstruction
{
    public TUTORIALSCENESTATE idPosition;

    public string enu;

    public string nameEnabled;
}
