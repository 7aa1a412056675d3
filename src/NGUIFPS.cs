/*
 * Averages the frame rate over a countdown window and shows it on the attached UILabel, tinting
 * the label's material by thresholds. Each Update adds timeScale/deltaTime to a running sum, and
 * when the countdown runs out the average is formatted and coloured, then the window restarts.
 */
using UnityEngine;

public class NGUIFPS : MonoBehaviour{
	private float fpsSum;
	//帧数
	private int frameCount;
	//计数器
	private float timeLeft;
	//显示帧率的Label
	private UILabel fpsLabel;
	public float childLock;
	public float nextQuery;
	public float idPosition=j.SelectionStream.gpp(23688);
	private string fpsText=string.Empty;
	
	void Start(){
		timeLeft = idPosition;
		fpsLabel = gameObject.GetComponent<UILabel>();
	}
	
	void Update()
	{
		//计数器
		timeLeft -= Time.deltaTime;
		// A zero-length frame adds nothing to the sum, which avoids a divide by zero, but it is
		// still counted below.
		if (Time.deltaTime > 0f) fpsSum += Time.timeScale / Time.deltaTime;
		frameCount += j.SelectionStream.ShowForm(23660);
		
		if (timeLeft <= j.SelectionStream.gpq(23664))
		{
			float f = fpsSum / frameCount;
			fpsText = string.Format(j.PaneLoader.ShowForm(25842),f);
			fpsLabel.text = string.Empty;
			if (f<j.SelectionStream.gpp(23672))
			{
				fpsLabel.material.color = Color.yellow;
			}
			else if(f<j.SelectionStream.gpp(23676))
			{
				fpsLabel.material.color = Color.red;
			}
			else
			{
				fpsLabel.material.color = Color.green;
			}
			timeLeft = idPosition;
			fpsSum = j.SelectionStream.gpp(23680);
			frameCount = j.SelectionStream.ShowForm(23684);
		}
		fpsLabel.text = fpsText;
	}
}
