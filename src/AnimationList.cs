using UnityEngine;

/// <summary>
/// A scene object that holds a set of character clips in its Animation. Its object name picks
/// the list it fills in CharacterAniScript (basic, dance, motion, sequence, second dance), and
/// CharacterAniScript.AddClips copies its clips into the character's Animation.
/// </summary>
public class AnimationList : MonoBehaviour
{
}
