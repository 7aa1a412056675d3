/// <summary>
/// One frame of the blinking eye: acl is the name of its texture in the face-blink bundle
/// (CharacterData.LoadBlinkTexture). Rows are kept by CharacterBlinkEyeTable, male and female.
/// </summary>
public class SBlinkEyeInfo
{
	public string acl;
}
