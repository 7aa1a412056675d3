/*
 * Plays one of the Camera_Paths clips on this object's Animation, stretched to a given duration,
 * and keeps isSetting true until that time runs out. Awake registers the clips, ActiveCam starts a
 * path, StopCam ends it and Pause toggles it. FixedUpdate counts endTime down by physics steps,
 * except while paused, and clears isSetting once endTime reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeynoteCmr : MonoBehaviour {
	public bool isPuase;
	public bool isSetting;
	public bool isResultMode;
	private float endTime;
	private int path;
	private float velo;
	private Animation camAnim;
	private Camera_Paths path1;
	private List<AnimationState> anims = new List<AnimationState>();

	void Awake () {
		// The paths are the clips of the Camera_Paths beside this camera, added to its animation in order.
		camAnim = animation;
		path1 = GetComponent<Camera_Paths>();
		foreach (AnimationClip clip in path1.moved)
		{
			camAnim.AddClip(clip, clip.name);
			anims.Add(camAnim[clip.name]);
		}
	}

	void FixedUpdate () {
		if (endTime > 0f && isSetting == true)
		{
			if (isPuase == false)
			{
				endTime -= Time.fixedDeltaTime;
			}
		}
		else
		{
			isSetting = false;
		}

	}


	public void ActiveCam(int path, float time)
	{
		isSetting = true;
		isPuase = false;
		endTime = time;
		this.path = path;
		// Speed makes the clip last time seconds: a 4-second clip played over 2 seconds gets speed
		// 2.
		velo = anims[this.path].length / time;
		anims[this.path].speed = velo;
		camAnim.Play(anims[this.path].name);
	}

	public void StopCam()
	{
		isSetting = false;
		camAnim.Stop();
	}

	public void Pause()
	{
		// Resuming restores the speed ActiveCam computed; pausing freezes the clip at speed 0.
		if (isPuase == true)
		{
			anims[path].speed = velo;
		}
		else
		{
			anims[path].speed = 0;
		}

		isPuase = (isPuase == false)?true:false;
	}
}
