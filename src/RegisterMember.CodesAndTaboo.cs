using UnityEngine;

// The other half of RegisterMember: its codes and limits, and the taboo-word list.
public partial class RegisterMember
{
	// Limits of the sign-up inputs.
	static class CONSTRAINT
	{
		public const int MIN_COUNT_NICK = 2;
		public const int MAX_COUNT_NICK = 12;
		public const int MINCOUNT_PASSWD = 4;
		public const int MAX_COUNT_RETRY_PHOTO = 3;
	}

	// Region codes, in the order of the region buttons (regionSelect_Region1 ...).
	enum eREGION_CODE
	{
		KR, US, JP, CH, TW, TH, PH, MY, SG, ID, VI, CA, BR, RU, IN, AU, ETC,
	}

	// Command codes that a reply carries back in its CMD node.
	enum eGAME_REQUEST
	{
		REQUEST_ACCOUNT_UPDATE = 1,
		REQUEST_USER_UPDATE,
		REQUEST_PORTRAIT_REMOVE,
		REQUEST_PORTRAIT_ADD,
	}

	// Result codes of a reply's RESULT_CODE node.
	enum eGAME_RESULT
	{
		SUCCESS = 0,
		CANNOT_FIND_USER,
		ACCOUNT_UPDATE_ERR_EXIST_NICKNAME,
	}

	// Result code of an account update whose referrer id is wrong.
	enum eRECOMMAND_CODE
	{
		RECOMMAND_ID_ERROR = 100,
	}

	// How the account was registered.
	enum eRequestType
	{
		Type_PRIVATE,
		Type_FACEBOOK,
	}

	// Scenes that GlobalData._previousRoom records.
	enum SceneState
	{
		eSceneType_Title,
		eSceneType_Myroom,
	}

	/// <summary>
	/// Fills the taboo-word list (CheckTabooWord) from the text asset of that name, one word a line;
	/// blank lines are skipped.
	/// </summary>
	void TabooInit()
	{
		_badWordList.Clear();
		TextAsset asset = Resources.Load("TabooWord", typeof(TextAsset)) as TextAsset;
		if (asset == null)
			return;
		foreach (string line in asset.text.Split('\n'))
		{
			string word = line.Trim();
			if (word.Length > 0)
				_badWordList.Add(word);
		}
	}
}
