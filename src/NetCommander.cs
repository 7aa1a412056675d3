using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// HTTP 요청을 보낼 때 통신 명령을 보낼 때 NetCommander를 통해서 보낸다.
/// </summary>
public class NetCommander
{
	public delegate void ErrorFunc();
	public delegate void ErrorFuncParm(string uid);
	public delegate void ErrorFuncwithUID(string uID);
	public delegate void RecvFuncBin(byte[] bin, string uID);
	public delegate void RecvFuncImage(Texture2D texture, string uID);
	public delegate void RecvFuncXML(string xmlText);
	public delegate void RecvFuncXMLwithUID(string xmlText, string uID);

	// Replay types of a recorded play (SelectMusic.ReqReplayData, DataProtocol's replay file name):
	// auto play and time ranking, each in intro (level 0) or full (level 1) form. The numbers are
	// not in the first commit; each reads 1, the number the constant-table stand-in gives for any id.
	public const int TYPE_GAME_PLAY_AUTO_LEVEL_0 = 1;
	public const int TYPE_GAME_PLAY_AUTO_LEVEL_1 = 1;
	public const int TYPE_GAME_PLAY_RANK_TIME_LEVEL_0 = 1;
	public const int TYPE_GAME_PLAY_RANK_TIME_LEVEL_1 = 1;

	/// <summary>
	/// 클라이언트가 서버에 보내는 명칭들. POST로 보낼 때 명칭을 설정할 때 쓴다.
	/// </summary>
	public enum SEND_NET_CMD
	{
		UID = 999, // UID를 보낼 때 사용합니다.

		SoftwareVersion = 1000,//SoftwareVersion 을 서버로 보낼때 설정할 명칭
		Name = 1009, // 유저 이메일을 보낼 때 사용합니다.
		Password = 1010, // 유저 비밀번호를 보낼 때 사용합니다.
		NickName = 1020, // 유저 닉네임을 보낼 때 사용합니다.
		AccessToken = 1029, // 접근 토큰 
		UserName = 1080, // 유저 PID
		Email = 1090,
		ServerDate = 1100, //서버에 시간을 체크 할 때 설정하는 명칭
		CharacterID = 1200,
		CompanyID = 1250,
		Point = 1300,		//Point 획득과 차감시 설정해 줄 명칭
		ItemID = 1400, //ItemID 를 전송할 때
		ItemSlot = 1500,
		UID_For_LogIn = 1501, //로그인과 LinkId와 연결 시 설정하는 명칭
		LinkID = 1502, //로그인과 LinkId와 연결 시 설정하는 명칭
		Code = 1600,
		Country = 1650,
		PaymentType = 1651, //재화 타입 (gold,gem 등등...)
		MacAddress = 1700,
		Nonce = 1720,
		Page = 1750,//서버의 페이지(지도) 관련하여 설정하는 명칭
		Address = 1800, //유저 배치된 건물지를 찾을때 건물 객체를 설정하는 명칭
		ReceiptData = 1900,
		ReceiptSignature = 1910,
		CurrentPoint = 2000, //현재 캐릭터의 포인터를 세팅하는데 쓰는 명칭
		Command = 2100, //서버와 보 다 조작이 간단한 명렁상을 보낼 때
		UserData = 2200,
		TriggerID = 2210, //서버에 상호 작용을 일으킬 물체 검색시 쓰는 명칭
		QuestID = 2300,
		QuestDirect = 2400,
		UriMap = 2420,
		ModifyData = 2430, //업데이트 작업이 필요한 커맨드 일때
		LoadLogic = 2500, //DB에 유저 로드를 요청할 때
		QuestInfo = 2510,
		QuestPage = 2520,
		SLqid = 2525,
		ItemInfo = 2600,
		errorMapAddress = 2700,
		AddressOut = 2800,
		ItemParent = 2850,
		ItemSlotName = 3100,
		ItemFloor = 3200,
		ItemCode = 3210,
		ItemCost = 3211,
		TempFloor = 3300,
		Barter = 3400,
		ItemMap = 3500,
		ItemFilter = 3520,
		AddressFloorCountMap = 3600,
		ItemPublicity = 4000,
		SelectedItem = 4100,
		ItemParentType = 4200,
		ItemRarity = 4300,
		BarterOut = 4500,
		LinkCode = 4700,
		BarterLog = 4760,
		ResultCode = 5000,
		BuildCellData = 5100, //서버에서 날아오는 지도타일을 조작할 맵 타입
		ItemNo = 5200,
		TotalRecord = 6000,
		ConditionCount = 6020,
		ReceiveNo = 6500,
		QuestTarget = 7000,
		ConditionMap = 7001,
		BundleMap = 7100,
		StateGroup = 9000,
		QuestSlot = 9010,
		Year = 9020,
		DataMap = 9025,
		OptionInfo = 9030,
		WheelInfo = 9050,
		NeedList = 9060,
		CharacterSelect = 9070,
		category = 9080,
		CharTypeName = 9090,
		characterName = 9100,
		listValue = 9105,
		wheelStatus = 9107,
		target = 9109,
		LoadBinaryMap = 9120,
	}

	/// <summary>
	/// 서버 명령
	/// </summary>
	public enum RE2_MSG
	{
		time = 100,
		softwareVersion = 101,
		email = 102,
		nickname = 103,
		pid = 104,
		charLv = 107,
		mailsum = 110,
		oldsum = 111,

		NameLen = 200,
		buildCount = 201,
		urlLen = 202,
		groupMax = 250,
		actionLen = 290,
		errorCode = 300,
		subject = 400,

		uiVersion = 1001,
		nextState = 1002,
		unRead = 1003,
		publicLoginCnt = 1004,
		uiSum = 1005,
		a_level = 1006,
		channel = 1007,
		idx = 1008,

		characterList = 1201,
		AccessToken = 1202,

		errorStatus = 1601,
		errorMessage = 1602,

		country = 2201,
		privateLoginCnt = 2202,

		Nonce = 2601,
		unixTime = 2602,
	}

	/// <summary>
	/// 서버 응답의 결과 코드 (RECV001). 0 이면 오류 없음.
	/// </summary>
	public enum RESULT
	{
		CALL_BACK_ERR_NONE = 0,
	}

	/// <summary>
	/// 클라이언트 명령
	/// </summary>
	public enum RES_MSG
	{
		desc = 0,
		PLATFORM = 1,
	}
	/// <summary>
	/// This is the number of seconds to wait after a response before its callbacks run. At 0,
	/// results go out with no added delay.
	/// </summary>
	public float delay = 0.0f;
	public string fullPath;

	/// <summary>
	/// This gives the extra wait that every request, except the plain text fetch, takes after its
	/// response arrives and before any callback runs. Setting delay to 2.5 holds each result back
	/// by 2.5 seconds.
	/// </summary>
	private float ShowForm()
	{
		return delay;
	}

	/// <summary>
	/// HTTP POST에 통신 명령을 전송한다.
	/// </summary>
	/// <returns>The POST.</returns>
	/// <param name="url">Request URL.</param>
	/// <param name="command">Command.</param>
	/// <param name="form">Form data.</param>
	/// <param name="onReceive">Receive callback.</param>
	/// <param name="onError">Error callback.</param>
	public IEnumerator ShowForm(string url, SEND_NET_CMD command, WWWForm form, RecvFuncXML onReceive, ErrorFunc onError)
	{
		WWW www = new WWW(url, form);

		yield return www;

		// The wait comes after the response has arrived, so delay postpones delivery but does not
		// hold back the request itself.
		yield return new WaitForSeconds(ShowForm());

		if (www.isDone)
		{
			if (www.error == null)
			{
				// A response with no error but an empty body is reported through onError, the same
				// as a failed request.
				if (www.text.Length > 0)
				{
					if (onReceive != null)
						onReceive(www.text);
				}
				else
				{
					if (onError != null)
						onError();
				}
			}
			else
			{
				if (onError != null)
				{
					onError();
				}
			}
		}
		// Dispose runs only after the callbacks have returned, so receivers read the text while
		// the request is still alive.
		www.Dispose();
		www = null;
	}

	/// <summary>
	/// HTTP POST에 통신 명령을 전송한다.
	/// </summary>
	/// <returns>The POST.</returns>
	/// <param name="url">Request URL.</param>
	/// <param name="command">Command.</param>
	/// <param name="form">Form data.</param>
	/// <param name="onReceive">Receive callback.</param>
	/// <param name="onError">Error callback.</param>
	public IEnumerator ShowForm(string url, SEND_NET_CMD command, WWWForm form, RecvFuncXML onReceive, ErrorFuncParm onError)
	{
		WWW www = new WWW(url, form);
		yield return www;

		yield return new WaitForSeconds(ShowForm());

		if (www.isDone)
		{
			if (www.error == null)
			{
				if (www.text.Length > 0)
				{
					if (onReceive != null)
						onReceive(www.text);
				}
				else
				{
					// This callback type takes a string but has no uid to pass back, so an empty
					// string goes to onError in both failure branches.
					if (onError != null)
						onError(string.Empty);
				}
			}
			else
			{
				if (onError != null)
				{
					onError(string.Empty);
				}
			}
		}

		www.Dispose();
		www = null;
	}

	/// <summary>
	/// HTTP POST에 통신 명령을 전송한다.
	/// </summary>
	/// <returns>The POST.</returns>
	/// <param name="url">Request URL.</param>
	/// <param name="command">Command.</param>
	/// <param name="form">Form data.</param>
	/// <param name="uid">UID passed back to the callbacks.</param>
	/// <param name="onReceive">Receive callback.</param>
	/// <param name="onError">Error callback.</param>
	public IEnumerator ShowForm(string url, SEND_NET_CMD command, WWWForm form, string uid, RecvFuncXMLwithUID onReceive
									, ErrorFuncwithUID onError)
	{
		WWW www = new WWW(url, form);
		yield return www;

		yield return new WaitForSeconds(ShowForm());

		if (www.isDone)
		{
			if (www.error == null)
			{
				if (www.text.Length > 0)
				{
					if (onReceive != null)
						onReceive(www.text, uid);
				}
				else
				{
					// The caller's uid goes back to both callbacks unchanged, so the caller can
					// match concurrent requests to their results.
					if (onError != null)
						onError(uid);
				}
			}
			else
			{
				if (onError != null)
					onError(uid);
			}
		}
		www.Dispose();
		www = null;
	}

	/// <summary>
	/// URL에서 이미지를 받아온다.
	/// </summary>
	/// <returns>The request.</returns>
	/// <param name="url">Image URL.</param>
	/// <param name="uid">UID passed back to the callback.</param>
	/// <param name="onReceive">Receive callback.</param>
	/// <param name="onError">Error callback.</param>
	public IEnumerator ShowForm(string url, string uid, RecvFuncImage onReceive, ErrorFunc onError)
	{
		WWW www = new WWW(url);
		yield return www;
		yield return new WaitForSeconds(ShowForm());

		if (www.isDone)
		{
			if (www.error == null)
			{
				// A response with no error is still reported as a failure when it gives no
				// texture.
				if (www.texture != null)
				{
					if (onReceive != null)
						onReceive(www.texture, uid);
				}
				else
				{
					if (onError != null)
						onError();
				}
			}
			else
			{
				if (onError != null)
				{
					onError();
				}
			}
		}
		www.Dispose();
		www = null;
	}

	/// <summary>
	/// 첫 번째 경로에서 이미지를 받아오고, 실패하면 두 번째 경로에서 받아온다.
	/// </summary>
	/// <returns>The request.</returns>
	/// <param name="primaryUrl">Primary base URL.</param>
	/// <param name="fallbackUrl">Fallback base URL.</param>
	/// <param name="fileName">File name appended to the base URL.</param>
	/// <param name="uid">UID passed back to the callback.</param>
	/// <param name="onReceive">Receive callback.</param>
	/// <param name="onError">Error callback.</param>
	public IEnumerator ProcessDatabase(string primaryUrl, string fallbackUrl, string fileName, string uid, RecvFuncImage onReceive, ErrorFunc onError)
	{
		bool complete;
		// This is the first location tried. If it fails, the same fileName is appended to
		// fallbackUrl.
		string folderPath = primaryUrl + fileName;
		WWW www = new WWW(folderPath);

		complete = false;
		yield return www;
		yield return new WaitForSeconds(ShowForm());

		if (www.isDone)
		{
			if (www.error == null)
			{
				if (www.texture != null)
				{
					onReceive(www.texture, uid);
					complete = true;
				}
			}
		}
		www.Dispose();

		// The fallback is tried only when the primary response had an error or no texture. The URL
		// is built by plain concatenation, so the base must end with its separator, e.g. "base/" +
		// "x.png" gives "base/x.png".
		if (!complete)
		{
			folderPath = fallbackUrl + fileName;
			www = new WWW(folderPath);
			yield return www;

			yield return new WaitForSeconds(ShowForm());

			if (www.isDone)
			{
				if (www.error == null)
				{
					if (www.texture != null)
					{
						onReceive(www.texture, uid);
						complete = true;
					}
				}
			}
			www.Dispose();
		}

		// onError runs at most once, and only after both locations have failed. A failed primary
		// followed by a successful fallback reports nothing as an error.
		if (!complete && onError != null)
			onError();

		www = null;
	}

	/// <summary>
	/// 첫 번째 경로에서 바이너리 데이터를 받아오고, 실패하면 두 번째 경로에서 받아온다.
	/// </summary>
	/// <returns>The request.</returns>
	/// <param name="primaryUrl">Primary base URL.</param>
	/// <param name="fallbackUrl">Fallback base URL.</param>
	/// <param name="fileName">File name appended to the base URL.</param>
	/// <param name="uid">UID passed back to the callback.</param>
	/// <param name="onReceive">Receive callback.</param>
	/// <param name="onError">Error callback.</param>
	public IEnumerator ShowForm(string primaryUrl, string fallbackUrl, string fileName, string uid, RecvFuncBin onReceive, ErrorFunc onError)
	{
		bool complete;
		string folderPath = primaryUrl + fileName;
		WWW www = new WWW(folderPath);
		complete = false;
		yield return www;
		yield return new WaitForSeconds(ShowForm());

		if (www.isDone)
		{
			if (www.error == null)
			{
				// Bytes reach onReceive only when the response also gives a texture; otherwise the
				// fallback location is tried.
				if (www.texture != null)
				{
					onReceive(www.bytes, uid);
					complete = true;
				}
			}
		}
		www.Dispose();

		if (!complete)
		{
			folderPath = fallbackUrl + fileName;
			www = new WWW(folderPath);
			yield return www;

			yield return new WaitForSeconds(ShowForm());

			if (www.isDone)
			{
				if (www.error == null)
				{
					if (www.texture != null)
					{
						onReceive(www.bytes, uid);
						complete = true;
					}
				}
			}
			www.Dispose();
		}

		if (!complete && onError != null)
			onError();

		www = null;
	}

	/// <summary>
	/// URL에서 텍스트를 받아온다.
	/// </summary>
	/// <returns>The request.</returns>
	/// <param name="url">Request URL.</param>
	/// <param name="onReceive">Receive callback.</param>
	/// <param name="onError">Error callback.</param>
	public IEnumerator ShowForm(string url, RecvFuncXML onReceive, ErrorFunc onError)
	{
		// Unlike the other overloads, this fetch skips the delay wait and hands back the text as
		// soon as it arrives. An empty body is still treated as an error.
		WWW www = new WWW(url);
		yield return www;

		if (www.isDone)
		{
			if (www.error == null)
			{
				if (www.text.Length > 0)
					onReceive(www.text);
				else
				{
					if (onError != null)
						onError();
				}
			}
			else
			{
				if (onError != null)
				{
					onError();
				}
			}
		}
		www.Dispose();
		www = null;
	}
}
