/*
 * Builds a country picker popup and a profile-screen helper. CountryBox.Start creates one button
 * per countryTable entry under a grid and names each button after its country code. Every button
 * sends its click to the box, and the handler parses that name back into an int. The handler
 * passes the int to the callback stored by OpenCountryBox and then hides the box, so Start must
 * run before OpenCountryBox is called. InputProfile reads the screen's dimensions, assigns clips
 * to two audio sources and forces garbage collection periodically and on release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using P31RestKit;
using UnityEngine;
using j;

public partial class CountryBox : MonoBehaviour
{
	// Callback
	public delegate void funcResult (int countryCode);

	GameObject boxObject;
	/// <summary>
	/// The close button and every country item get this same method name, so all their clicks go to
	/// the one handler it names.
	/// </summary>
	string buttonFunctionName = j.PaneLoader.ShowForm(56158);

	GameObject scrollPanel;
	/// <summary>
	/// Keys become item GameObject names, which BtnProc_Country parses back into the code passed to
	/// the callback.
	/// </summary>
	Dictionary<int, string> countryTable;
	/// <summary>
	/// Replaced on each OpenCountryBox call and invoked once per item click.
	/// </summary>
	CountryBox.funcResult resultCallback;
	Transform gridTransform;

	/// <summary>
	/// Assigned in Start, so it is null until a CountryBox has started, and the most recently
	/// started box wins.
	/// </summary>
	public static CountryBox instance; // single

	void Awake ()
	{
	}	//
	
	void Start ()
	{
		instance = this;

		boxObject = base.gameObject;
		gridTransform = GameObject.Find(j.PaneLoader.ShowForm(55659)).transform;
		scrollPanel = GameObject.Find(j.PaneLoader.ShowForm(55720));
		
		GameObject gameObject = GameObject.Find(j.PaneLoader.ShowForm(55783));
		gameObject.GetComponent<UIButtonMessage>().target = base.gameObject;
		gameObject.GetComponent<UIButtonMessage>().functionName = this.buttonFunctionName;
		
		// num ends as the longer screen side and num2 as the shorter, so num / num2 is at least 1;
		// at 1280x720 it is about 1.78.
		float num = (float)Screen.width;
		if ((float)Screen.width < (float)Screen.height)
		{
			num = (float)Screen.height;
		}
		float num2 = (float)Screen.width;
		if ((float)Screen.width > (float)Screen.height)
		{
			num2 = (float)Screen.height;
		}
		float num3 = num / num2 * j.SelectionStream.gpp(37063);
		
		// The collider two levels above the button is stretched in width by the aspect ratio.
		gameObject.transform.parent.parent.GetComponent<BoxCollider>().size = new Vector3(num3, j.SelectionStream.gpp(37067), j.SelectionStream.gpp(37071));
		
		boxObject.SetActiveRecursively(j.SelectionStream.ShowForm(37075) != 0);
		
		//---국가 목록 불러오기;
		LoadCountryTable();

		// Every item's UIDragCamera gets this camera so that dragging an item scrolls the list.
		UIDraggableCamera component = this.scrollPanel.GetComponent<UIDraggableCamera>();

		GameObject prefab = Resources.Load(j.PaneLoader.ShowForm(55882)) as GameObject;
		// LoadCountryTable runs just before this loop, which iterates countryTable, so that call
		// must leave the table non-null.
		foreach (KeyValuePair<int, string> current in this.countryTable) //---프로필 국가리스트 딕셔너리;
		{

			//---오브젝트 인스턴스;
			GameObject gameObject2 = UnityEngine.Object.Instantiate(prefab) as GameObject;
			// Parenting comes first so the scale and position below are local to the grid;
			// Reposition later sets the real positions.
			gameObject2.transform.parent = gridTransform;
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.transform.localPosition = Vector3.zero;
			// For example, key 82 gives the name "82".
			gameObject2.name = current.Key.ToString ();
			
			gameObject2.GetComponent<UIButtonMessage>().target = base.gameObject;
			gameObject2.GetComponent<UIButtonMessage>().functionName = this.buttonFunctionName;
			gameObject2.GetComponent<UIDragCamera>().draggableCamera = component;

			// Only the first child holding a UILabel gets the country text; the loop stops there.
			for (int i = j.SelectionStream.ShowForm(37079); i < gameObject2.transform.GetChildCount(); i += j.SelectionStream.ShowForm(37083))
			{
				Transform child = gameObject2.transform.GetChild(i);
				UILabel component2 = child.GetComponent<UILabel>();
				if (component2 != null)
				{
					component2.text = current.Value;
					break;
				}
			}
		}
		// Layout is applied after every item exists, so Reposition places them all in one pass.
		UIGrid component3 = gridTransform.GetComponent<UIGrid>();
		component3.maxPerLine = j.SelectionStream.ShowForm(37087);
		component3.cellWidth = j.SelectionStream.gpp(37091);
		component3.cellHeight = j.SelectionStream.gpp(37095);
		component3.Reposition();
	}	//

	//---인스턴스화 시키고, 이름 변경시켜서 리턴
	public static GameObject LoadCountryBox()
	{
		// Start has not run on the new object when this returns, so its instance and fields are
		// not yet set.
		GameObject prefab = Resources.Load (PaneLoader.ShowForm(55963)) as GameObject;
		GameObject gameObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
		gameObject.name = PaneLoader.ShowForm(56042);

		return gameObject;
	}	//

	public void OpenCountryBox(CountryBox.funcResult func)
	{
		this.resultCallback = func;
		boxObject.SetActiveRecursively((j.SelectionStream.ShowForm(37099)) != 0);
		this.scrollPanel.active = ((j.SelectionStream.ShowForm(37103)) != 0);
		
		// Resetting the scroll position is deferred to the coroutine rather than done here.
		Coroutine routine = (base.StartCoroutine (CoProc_ShowCountryItem()));
	}	//

	System.Collections.IEnumerator CoProc_ShowCountryItem ()
	{
		yield return new WaitForSeconds (j.SelectionStream.gpp(125131));

		// The spring's target is set to the origin so that a running spring cannot drag the panel
		// away from the position set below.
		SpringPosition spring = this.scrollPanel.GetComponent<SpringPosition>();
		if(spring != null) {
			spring.target = Vector3.zero;
			spring.enabled = (j.SelectionStream.ShowForm(125139)) != 0;
		}
		
		this.scrollPanel.transform.localPosition = new Vector3(j.SelectionStream.gpp(125143), j.SelectionStream.gpp(125147), j.SelectionStream.gpp(125151));
		this.scrollPanel.active = ((j.SelectionStream.ShowForm(125155)) != 0);
	}	//

	
	private void BtnProc_Country (GameObject obj)
	{
		int num = j.SelectionStream.ShowForm(37107);
		// If the name is not an integer, TryParse sets num to 0, and that 0 is still passed to the
		// callback.
		bool flag = int.TryParse(obj.name, out num);
		
		//---결과에따라 콜백;
		if (this.resultCallback != null)
		{
			// The callback runs before the box is hidden.
			this.resultCallback(num);
		}
		
		boxObject.SetActiveRecursively((j.SelectionStream.ShowForm(37111)) != 0);
	}	//
	
	public string GetCountryName (int countryCode)
	{
		string text = string.Empty;
		// An unknown code returns the empty string; a known one keeps only the text after the
		// separator plus the offset.
		if (this.countryTable.TryGetValue (countryCode, out text))
		{
			text = text.Substring(text.IndexOf(PaneLoader.ShowForm(6089))+j.SelectionStream.ShowForm(37115));
		}
		return text;
	}	//
}

public class InputProfile : MonoBehaviour
{
	float screenLong;
	float screenShort;
	Vector3 anglesA;
	float imageScaleX;
	Vector3 anglesB;
	Vector3 anglesC;
	int state;
	AudioSource effectSource;
	AudioSource musicSource;

	void Start ()
	{
		SetScreen ();

		this.effectSource = GameObject.Find(j.PaneLoader.ShowForm(56189)).GetComponent<AudioSource>();
		this.effectSource.audio.clip = (Resources.Load (j.PaneLoader.ShowForm(56232), typeof(AudioClip)) as AudioClip);
		
		this.musicSource = GameObject.Find(j.PaneLoader.ShowForm(56283)).GetComponent<AudioSource>();
		this.musicSource.audio.clip = (Resources.Load(j.PaneLoader.ShowForm(56320), typeof(AudioClip)) as AudioClip);
	}

	void SetScreen ()
	{
		// A 720x1280 screen gives screenLong 1280 and screenShort 720.
		this.screenLong =  (Screen.width <= Screen.height) ? Screen.height : Screen.width;
		this.screenShort =  (Screen.width >= Screen.height) ? Screen.height : Screen.width;
		this.imageScaleX = GameObject.Find(j.PaneLoader.ShowForm(56373)).GetComponent<Transform>().localScale.x;
		
		this.anglesB.Set(j.SelectionStream.gpp(37147), j.SelectionStream.gpp(37151), j.SelectionStream.gpp(37155));
		this.anglesC.Set(j.SelectionStream.gpp(37159), j.SelectionStream.gpp(37163), j.SelectionStream.gpp(37167));
		
		float num = this.screenLong / this.screenShort * j.SelectionStream.gpp(37171) - this.imageScaleX;
	}

	void Update ()
	{
		// Forces a collection once every N frames, where N is the SelectionStream value.
		if(Time.frameCount%j.SelectionStream.ShowForm(37175) == 0) System.GC.Collect();
	}

	void ReleaseAssets()
	{
		// The second argument to DestroyImmediate permits destroying assets.
		UnityEngine.Object.DestroyImmediate(this.effectSource,j.SelectionStream.ShowForm(37179) != 0);
		UnityEngine.Object.DestroyImmediate(this.musicSource,j.SelectionStream.ShowForm(37183) != 0);
		// Unloading runs after the sources are destroyed so that their clips are no longer
		// referenced and can be freed.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
	}
}

public class InputProfileBGM : MonoBehaviour
{
}

public class InputProfileScript : MonoBehaviour
{
	UILabel mainLabel;
	GameObject mainObject;
	GameObject subObject;
	UILabel subLabel;

	void Awake ()
	{
	}//

	void BirthBtn ()
	{
	}//
}
