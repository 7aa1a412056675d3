/// <summary>
/// One tutorial page: its state, its text (enu) and the bundle name of its picture. The default
/// instance has idPosition equal to the member valued 0 and both strings null.
/// </summary>
public struct TutorialInstruction
{
    public TUTORIALSCENESTATE idPosition;

    public string enu;

    public string Main_image_tutorial;
}
