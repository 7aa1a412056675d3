/*
 * Sends a friend-add request for the account's MenuControlText, shows a rotating loading square
 * while waiting, and handles the reply. CallAddFriend sets inputLock, starts RotateLoadingImage by
 * name, and passes Recv_sendUpFriendState and Error_sendUpFriendState as callbacks to
 * dataProtocol.sendUpFriendState. The reply handler reads member_id and score from XML. On a
 * matching id it appends the request text to MenuCategory, plays an animation and resizes a
 * collider. Failure paths go through one of two NetworkError overloads, which stop the coroutine,
 * set the loading widgets and inputLock, and show a message. Start must run first, since it caches
 * the widgets and error box the other methods use.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using SelectionStream = j.SelectionStream;
using PaneLoader = j.PaneLoader;

public class AddFriend : MonoBehaviour
{
	public INPUT_LOCK inputLock;
	/// <summary>
	/// Longer and shorter screen sides, captured in Start whatever the orientation; their ratio
	/// widens the friend object's collider in Recv_sendUpFriendState.
	/// </summary>
	private float screenLong;
	private float screenShort;

    private UITexture loadingImage;
    private UISlicedSprite loadingSquare;

    private GameObject networkErrorBox;

    /// <summary>
    /// By declaration order Master is 0 and Free is 1. inputLock is always set by casting an int,
    /// and C# accepts an int outside these two without error.
    /// </summary>
    public enum INPUT_LOCK
    {
        Master,
        Free
    }

    /// <summary>
    /// StopCoroutine(string) only stops coroutines started with StartCoroutine(string), so the
    /// start and every stop must keep using this same name.
    /// </summary>
    private string loadingCoroutineName = "RotateLoadingImage";

    // Use this for initialization
    void Start()
    {
		// The larger dimension becomes the long side and the smaller the short side, so 1920x1080
		// and 1080x1920 both give long 1920 and short 1080.
		float vw = (Screen.width > Screen.height) ? (float)Screen.width : (float)Screen.height;
		float vh = (Screen.width < Screen.height) ? (float)Screen.width : (float)Screen.height;

		screenLong = vw;
		screenShort = vh;


        // GameObject.Find returns null when no active object has the name, and these three results
        // are used later without checks, so the objects must exist and be active when Start runs.
        networkErrorBox = GameObject.Find("networkErrorBox");

        loadingImage = GameObject.Find("SmallLoadingImage").GetComponent<UITexture>();
        loadingImage.enabled = SelectionStream.ShowForm(105108) != 0;

        loadingSquare = GameObject.Find("SmallLoadingSquare").GetComponent<UISlicedSprite>();
        loadingSquare.enabled = SelectionStream.ShowForm(105112) != 0;
        inputLock = (INPUT_LOCK)SelectionStream.ShowForm(105116);
    }

	public void CallAddFriend()
	{
		///로딩화면 On
		inputLock = (INPUT_LOCK)SelectionStream.ShowForm(105120);
		// The rotation loop never ends by itself; it keeps running until a StopCoroutine call with
		// the same name.
		StartCoroutine(loadingCoroutineName);

		///아이디 바로 받고 친구 추가

		///네트워크로 연결
		GlobalData.dataProtocol.sendUpFriendState(GlobalData.myAccountInfo.MenuControlText, Recv_sendUpFriendState, Error_sendUpFriendState) ;
    }
	/// <summary>
	/// A null reply is logged as a missing user, and unparsable XML goes to the two-argument
	/// NetworkError together with the raw text. Otherwise member_id and score are read from the
	/// document's first child.
	/// </summary>
	void Recv_sendUpFriendState(string xmlData)
	{
		inputLock = (INPUT_LOCK)SelectionStream.ShowForm(105124);

		///로딩화면 Off
		if(xmlData == null)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(105128)));
            GlobalData.Log("사용자가 존재하지 않습니다.");
			return;
		}

		XmlDocument xmlDoc = new XmlDocument() ;
		try
		{
			xmlDoc.LoadXml(xmlData);
		}
		catch(XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(105132)), xmlData) ;
			return;
		}

		// The reply must begin with the element holding member_id and score; with a leading XML
		// declaration FirstChild would be that declaration. A missing child makes SelectSingleNode
		// return null, and the InnerText read then throws.
		XmlNode nowFirstNode = xmlDoc.FirstChild ;
		XmlNode memberIdNode = nowFirstNode.SelectSingleNode("member_id") ;
		string result_member_idString = memberIdNode.InnerText;
        GlobalData.Log("result2/ntentity = " + memberIdNode.InnerText);

		XmlNode nowNode = nowFirstNode.SelectSingleNode("score") ;
		string result_scoreString = nowNode.InnerText;
        GlobalData.Log("result2/ntbrickPrice = " + result_scoreString);

		// int.Parse throws FormatException or OverflowException for non-numeric or out-of-range
		// text, and nothing here catches it.
		int memberId = int.Parse(result_member_idString) ;
		int.Parse(result_scoreString);

		// The friend is recorded locally only when the returned id equals this value; the same
		// MenuControlText sent with the request is what gets appended.
		if(memberId == SelectionStream.ShowForm(105136))
		{
			GlobalData.myAccountInfo.MenuCategory.Add(GlobalData.myAccountInfo.MenuControlText) ;

			///화면에 잠시 친구 녀석 보여주기
			///친구 정보 씌우기

			GameObject.Find(PaneLoader.ShowForm(160488)).GetComponent<Animation>().Play(PaneLoader.ShowForm(27489));

            // Collider width scales with aspect: on 1920x1080, screenLong / screenShort is about
            // 1.778, which multiplies the first gpp value.
            GameObject.Find(PaneLoader.ShowForm(160488)).GetComponent<BoxCollider>().size = new Vector3(screenLong / screenShort * SelectionStream.gpp(105140), SelectionStream.gpp(105144), SelectionStream.gpp(105148));
            GameObject.Find(PaneLoader.ShowForm(160488)).GetComponent<Transform>().localPosition = new Vector3(SelectionStream.gpp(105152), SelectionStream.gpp(105156), SelectionStream.gpp(105160));
		}
    }

	void Error_sendUpFriendState()
	{
	///로딩화면 Off
		loadingImage.enabled = SelectionStream.ShowForm(105164) != 0;
		loadingSquare.enabled = SelectionStream.ShowForm(105168) != 0;
		///함수 정지
		StopCoroutine(loadingCoroutineName) ;
		NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(105172)));
		
	}

    /// <summary>
    /// Puts desc into the lbNetworkErrorDesc child, found by a path built from the box's own name,
    /// then moves the box to a position made from gpp values.
    /// </summary>
    void NetworkError(string desc)
    {
        StopCoroutine(loadingCoroutineName);
        loadingSquare.enabled = SelectionStream.ShowForm(105176) != 0;
        loadingImage.enabled = SelectionStream.ShowForm(105180) != 0;
		///로딩화면 off
		inputLock = (INPUT_LOCK)SelectionStream.ShowForm(105184);
		UILabel vDesc = GameObject.Find(networkErrorBox.name + "/lbNetworkErrorDesc").GetComponent<UILabel>();
		vDesc.text = desc;
        
        networkErrorBox.transform.localPosition = new Vector3(SelectionStream.gpp(105188), SelectionStream.gpp(105192), SelectionStream.gpp(105196));
    }

    /// <summary>
    /// Used for XML parse failures. It forwards desc and the raw reply to
    /// ShortTimeMessage.OpenNetworkError when that object exists. If it is absent, only the loading
    /// widgets and inputLock are reset.
    /// </summary>
    void NetworkError(string desc, string xmlError)
    {
        StopCoroutine(loadingCoroutineName);
        loadingSquare.enabled = SelectionStream.ShowForm(105200) != 0;
        loadingImage.enabled = SelectionStream.ShowForm(105204) != 0;
        ///로딩화면 off
        inputLock = (INPUT_LOCK)SelectionStream.ShowForm(105208);
        GameObject msg = GameObject.Find("ShortTimeMessage");
        if (null != msg)
        {
            ShortTimeMessage comM = msg.GetComponent<ShortTimeMessage>();
            comM.OpenNetworkError(desc, xmlError);
        }
    }

	/// <summary>
	/// Each pass adds Time.deltaTime to i and then waits. Once i passes the threshold, i resets and
	/// j is lowered, so the square's Z angle turns in fixed steps, not smoothly.
	/// </summary>
	public IEnumerator RotateLoadingImage()
	{
		float i = SelectionStream.gpp(129099);
		float j = SelectionStream.gpp(129103);
		while(true)
		{
			i += Time.deltaTime;
			yield return new WaitForSeconds(SelectionStream.gpp(129107)) ;
			if(i > SelectionStream.gpp(129115))
			{
				i = SelectionStream.gpp(129119);
				j -= SelectionStream.gpp(129123);
				// Unity's null comparison is also true for a destroyed sprite, so the loop
				// survives the square being removed while it still runs.
				if(loadingSquare != null)
				{
				loadingSquare.transform.localEulerAngles = new Vector3(SelectionStream.gpp(129127), SelectionStream.gpp(129131), j);
				}
			}
		}
	}

}
