/*
 * Counts the UILabel on this object up toward an end score at speed per second, showing the
 * truncated value each frame until end is reached.
 */
using UnityEngine;

public class UIScoreUp : MonoBehaviour {

	private float start;
	private float end;
	private float speed;

	private UILabel score;

	void Awake () {
		score = gameObject.GetComponent<UILabel>();
	}

	//-------------------------
	public void SetupScore(int start, int end, float speed) {
		if (score != null) {
			this.start = start;
			this.end = end;
			this.speed = speed;
			score.text = start.ToString();
		}
	}

	//-------------------------
	public void SetupScore(int score, float speed) {
		// Retargets a running count without resetting start, so the label continues from its
		// current value.
		if (this.score != null) {
			this.end = score;
			this.speed = speed;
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
			score.text = ((int)start).ToString();
		}
	}

}
