/*
 * Drives a full-screen black overlay's alpha and a loading object's visibility from Update, with
 * mTimer holding an absolute end time and 0 meaning idle. The Active* methods arm that state:
 * ActiveLoadingTimer and ActiveLoadingFunc start a fade-in from transparent when idle,
 * ActiveLoadingOut starts opaque and only fades out, and ActiveLoading sets fixed two-second
 * timings. Awake must find the scene objects before any of them is called.
 */
using UnityEngine;

public class LoadingUI : MonoBehaviour {

	GameObject mLoadingUI;
	UITexture mBlack;
	public GameObject mLoadingGo;

	public delegate void FadeFunc();

	public float mTimer = 0;
	
	/// <summary>
	/// Fade length in seconds; mFadeSpeed is kept at its reciprocal, so elapsed time times speed
	/// spans 0 to 1 (fadeTime 2 gives speed 0.5, alpha 0.5 after one second).
	/// </summary>
	float mFadeTimer = 1.0f;
	float mFadeSpeed = 1.0f;
	float mCurTimer = 0;
	/// <summary>
	/// Time.time when a fade-in began; 0 means none is running, which also stops Update from hiding
	/// the loading object.
	/// </summary>
	float mFadeInStart = 0;

	LoadingUI.FadeFunc m_FadeFunc;

	void Awake( ) {

		mLoadingUI = GameObject.Find("figure");
		mBlack = mLoadingUI.GetComponent<UITexture>();
		mLoadingGo = GameObject.Find("LoadingAction");
		mLoadingGo.SetActiveRecursively(false);

		mTimer = 0;

	}

	void Start () {


		// Shorter side over longer side keeps the ratio at or below 1 in either orientation:
		// 1280x720 gives 0.5625, times 2.2966 is about 1.292 for the x scale.
		float width = Screen.width > Screen.height ? Screen.height : Screen.width;
		float height = Screen.width < Screen.height ? Screen.height : Screen.width;
		float setX , setY , setZ =0;
		Vector3 temp;


		setX = mLoadingUI.transform.localScale.x;
		setY = mLoadingUI.transform.localScale.y;
		setZ = ((float)width / (float)height)* 2.2966f;	

		temp = new Vector3(setZ,1f,1f);
		
		mLoadingUI.transform.localScale = temp;

		( (BoxCollider)mLoadingUI.GetComponent<BoxCollider>() ).transform.localScale =  temp;
	}

	void Update () {

		if(mTimer != 0)
		{
			float time = mTimer - Time.time;
			if(time <= 0 && mFadeInStart == 0)
			{
				mLoadingGo.SetActiveRecursively(false);
				mTimer = 0;
			}
			else
			{
				if(mFadeInStart != 0)
				{
					float blackTime = Time.time - mFadeInStart;
					if(blackTime < mFadeTimer)
					{
						//  각각의 상태에 따라 연산 한 뒤 조정
						if(mCurTimer < 1f)
						{
							mCurTimer = blackTime * mFadeSpeed;

							mBlack.color = new Color(0,0,0,mCurTimer);
						}
					}
					else
					{
						// Fade-in finished: the alpha is reset and the stored callback runs once,
						// then is cleared so later frames skip it.
						mBlack.color = new Color(0,0,0,0);
						mFadeInStart = 0;
						
						if(m_FadeFunc != null)
						{
							m_FadeFunc();
							m_FadeFunc = null;
						}
					}
				}
							
				// In the last mFadeTimer seconds the alpha follows the time left (fadeTime 2, one
				// second left gives 0.5), snapping to 0 below 0.04; this runs after the fade-in
				// block, so its colour wins when both apply.
				if(time < mFadeTimer)
				{
					mCurTimer = time * mFadeSpeed;
					
					if(mCurTimer > 0.04f ) 
						mBlack.color = new Color(0,0,0,mCurTimer);
					else
						mBlack.color = new Color(0,0,0,0);
				}
			}
		}

	}

	public void ActiveLoading(bool enabled)
	{
		if(enabled)
		{
			mLoadingGo.SetActiveRecursively(true);
			mBlack.color = Color.white;

			mTimer = Time.time + 2f;
		}
		else
		{
			mLoadingGo.SetActiveRecursively(true);
			mFadeTimer = 2f;
			mTimer = Time.time + mFadeTimer;
			mFadeSpeed = 1f / mFadeTimer;
			mCurTimer = 0f;
		}
	}

	public void ActiveLoadingTimer(float timer , float fadeTime)
	{
		// Only an idle loader starts a new fade-in; a running one just has its end time pushed
		// out, though the fade length below changes either way.
		if(mTimer == 0)
		{
			mLoadingGo.SetActiveRecursively(true);
			mBlack.color = Color.white;
			// Apha 
			mFadeInStart = Time.time;
			mTimer = mFadeInStart + timer;
			mCurTimer = 0;
			mBlack.color = new Color(0,0,0,0);
		}
		else if(mTimer > 0)
		{
			mTimer = Time.time + timer;
		}
		
		mFadeTimer = fadeTime;
		mFadeSpeed = 1f / mFadeTimer;
	}
	public void ActiveLoadingOut(float timer , float fadeTime)
	{
		mLoadingGo.SetActiveRecursively(true);
		mBlack.color = Color.white;
		// Apha 
		mFadeInStart = 0;
		mTimer = Time.time + timer;
		mCurTimer = 0;
		// Starts fully opaque with mFadeInStart at 0, so Update runs only the fade-out ramp and
		// then hides the loading object.
		mBlack.color = new Color(0,0,0,1f);

		mFadeTimer = fadeTime;
		mFadeSpeed = 1f / mFadeTimer;
	}

	public void ActiveLoadingFunc(float timer , float fadeTime , LoadingUI.FadeFunc func)
	{
		if(mTimer == 0)
		{
			mLoadingGo.SetActiveRecursively(true);
			mBlack.color = Color.white;
			// Apha 
			mFadeInStart = Time.time;
			mTimer = mFadeInStart + timer;
			mCurTimer = 0;
			mBlack.color = new Color(0,0,0,0);
		}
		else if(mTimer > 0)
		{
			mTimer = Time.time + timer;
		}
		
		mFadeTimer = fadeTime;
		mFadeSpeed = 1f / mFadeTimer;
		// Replaces any callback that has not run yet; with no fade-in running it runs at once.
		if(mFadeInStart != 0)
			m_FadeFunc = func;
		else
		{
			m_FadeFunc = null;
			if(func != null)
				func();
		}

	}
}
