using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The 3D avatar stage (object "AvataManager"): its children hold the avatar cameras and
/// "CharactorParent", under which the characters stand. It opens a character for an account
/// (OpenCharacter), shows the player's own avatar (ShowMe) or another look (ShowYou) and frees
/// what it opened (ReleaseAsset). Part loads go through GlobalData.CPM, whose dataCount callback
/// callers set before asking.
/// </summary>
public class AvataManager : MonoBehaviour
{
	public static string Name = "AvataManager";

	/// <summary>Character prefab for the gender code j.PaneLoader.ShowForm(10993); null until loaded.</summary>
	public GameObject idPosition;
	private GameObject otherPrefab;

	/// <summary>"CharactorParent": the parent the characters stand under (CharRot, AvataControl).</summary>
	public GameObject queryInstance;

	/// <summary>True while the character shown is the player's own.</summary>
	public bool aar;

	/// <summary>Show the player's own avatar on Start; a scene that places its own characters clears it.</summary>
	public bool aas = true;

	private GameObject shownCharacter;
	private List<GameObject> openCharacters = new List<GameObject>();

	void Awake()
	{
		queryInstance = GameObject.Find("CharactorParent");
		GlobalData.CPM.idPosition = this;

		// The same two prefabs GamePlay.LoadCharacterMesh clones.
		idPosition = Resources.Load(j.PaneLoader.ShowForm(10934)) as GameObject;
		otherPrefab = Resources.Load(j.PaneLoader.ShowForm(10875)) as GameObject;
	}

	void Start()
	{
		if (aas)
		{
			ShowMe();
		}
	}

	/// <summary>
	/// Clones the character prefab of the account's gender under queryInstance and dresses it in
	/// the account's hair, body (or set) and trousers. Null while the prefabs are not loaded.
	/// </summary>
	public GameObject OpenCharacter(UserAccountData account)
	{
		GameObject prefab = (account.childFilter == j.PaneLoader.ShowForm(10993)) ? idPosition : otherPrefab;
		if (prefab == null || account == null)
		{
			return null;
		}

		GameObject chara = Instantiate(prefab) as GameObject;
		chara.transform.parent = queryInstance.transform;
		chara.transform.localScale = Vector3.one;
		chara.transform.localPosition = Vector3.zero;
		chara.transform.localRotation = Quaternion.identity;
		openCharacters.Add(chara);

		// A slot with no item keeps the character's default part (CharacterData.InitCharacterData).
		CharacterData data = chara.GetComponent<CharacterData>();
		int[] parts = (int[])data.GetParts().Clone();
		string body = (account.queryCache != DEF_ITEMS.pathInstance && account.queryCache != string.Empty) ? account.queryCache : account.nextOutput;
		string[] keys = { account.nameCount, body, account.captionCollection };
		for (int i = 0; i < keys.Length; i++)
		{
			int index = MeshIndex(keys[i]);
			if (index >= 0)
			{
				parts[i] = index;
			}
		}

		data.SetParts(parts);
		return chara;
	}

	/// <summary>Mesh index of an item key (GlobalData.prohibitionWordsTable), -1 for no item.</summary>
	private int MeshIndex(string itemKey)
	{
		string meshIndex;
		int index;
		if (itemKey != null && itemKey != DEF_ITEMS.pathInstance
			&& GlobalData.prohibitionWordsTable.TryGetValue(itemKey, out meshIndex)
			&& int.TryParse(meshIndex, out index))
		{
			return index;
		}
		return -1;
	}

	/// <summary>Shows the player's own avatar in place of the one shown.</summary>
	public void ShowMe()
	{
		CloseShown();
		shownCharacter = OpenCharacter(GlobalData.myAccountInfo);
		aar = (shownCharacter != null);
	}

	/// <summary>
	/// Shows the look packed in custom (five 128-character fields: hair, body, trousers, set,
	/// background, as NetworkTitle unpacks the account's; "default" or empty gives the default
	/// parts) on a character of the player's gender, as the look carries no gender; visible false
	/// keeps it scaled to nothing. True when a character was opened.
	/// </summary>
	public bool ShowYou(string custom, bool visible)
	{
		UserAccountData you = new UserAccountData();
		you.childFilter = GlobalData.myAccountInfo.childFilter;
		if (custom != null && custom.Length >= 512)
		{
			you.nameCount = custom.Substring(0, 128);
			you.nextOutput = custom.Substring(128, 128);
			you.captionCollection = custom.Substring(256, 128);
			you.queryCache = custom.Substring(384, 128);
		}

		CloseShown();
		aar = false;
		shownCharacter = OpenCharacter(you);
		if (shownCharacter == null)
		{
			return false;
		}
		if (!visible)
		{
			shownCharacter.transform.localScale = Vector3.zero;
		}
		return true;
	}

	private void CloseShown()
	{
		if (shownCharacter != null)
		{
			openCharacters.Remove(shownCharacter);
			Destroy(shownCharacter);
			shownCharacter = null;
		}
	}

	/// <summary>Destroys every character opened here and lets the parts manager free their bundles.</summary>
	public void ReleaseAsset()
	{
		for (int i = 0; i < openCharacters.Count; i++)
		{
			if (openCharacters[i] != null)
			{
				Destroy(openCharacters[i]);
			}
		}
		openCharacters.Clear();
		shownCharacter = null;
		aar = false;
		GlobalData.CPM.CoercionExcuteGarbageCollect();
	}
}
