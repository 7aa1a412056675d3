/*
 * Animates a spark sprite widening over a fill sprite, both children of this object, from fraction
 * start to fraction end of the fill's width. Awake finds and hides the spark, SetupGage places and
 * sizes it and sets the speed, then Update widens it each frame until end is reached. fill_x, the
 * usable width, is set by SetupGage and read by Update.
 */
using UnityEngine;

public class UIGageUp : MonoBehaviour {

	private float start;
	private float end;
	private float speed;

	private float fill_x;

	private UISlicedSprite spr;
	private UISlicedSprite spr_spark;

	void Awake () {
		for (int i=0; i<gameObject.transform.GetChildCount(); i++) {
			Transform tc = gameObject.transform.GetChild(i);
			if (tc.name.Contains("fill")) {
				spr = tc.GetComponent<UISlicedSprite>();
			} else if (tc.name.Contains("spark")) {
				spr_spark = tc.GetComponent<UISlicedSprite>();
			}
		}
		if (spr_spark != null) {
			spr_spark.enabled = false;
		}
	}

	//-------------------------
	public void SetupGage(float start, float end, float speed) {
		if (spr != null) {
			if (spr_spark != null) {
				if (end == 0.0f) {
					this.speed = 0.0f;
					spr_spark.enabled = true;
					return;
				}
				this.start = start;
				this.end = end;
				this.speed = speed;
				Vector3 child_pos = spr.transform.localPosition;
				Vector3 cur_scale = spr.transform.localScale;
				// The spark is inset 2 units on each side of the fill; e.g. fill x scale 104 gives
				// fill_x 100, and start 0.25 gives a spark width of 25.
				fill_x = cur_scale.x - 4.0f;
				child_pos.x = child_pos.x + 2.0f;
				cur_scale.x = start * fill_x;
				cur_scale.y = cur_scale.y - 0.1f;
				spr_spark.transform.localPosition = child_pos;
				spr_spark.transform.localScale = cur_scale;
				spr_spark.enabled = true;
			}
		}
	}

	//--------------------------
	void Update () {
		if (speed != 0) {
			start += speed * Time.deltaTime;
			if (start >= end) {
				start = end;
				speed = 0;
			}
			Vector3 cur_scale = spr.transform.localScale;
			cur_scale.x = start * fill_x;
			spr_spark.transform.localScale = cur_scale;
		}
	}

}
