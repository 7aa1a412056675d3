/*
 * Serialized list of AnimationClips, editable in the Unity inspector; it has no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class Camera_Paths : MonoBehaviour 
{
	public List<AnimationClip> moved = new List<AnimationClip>() ;
}
