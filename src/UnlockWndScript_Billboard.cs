/*
 * Handles clicks in a billboard message window by mapping the clicked object's name to an action
 * through a static table built on first use. "Back" hides the window and returns the Item script
 * to its previous stage; "BtnSend" hands the input text to Item and empties the field.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockWndScript_Billboard : MonoBehaviour {

	private Item mItem;
	public UILabel mCoupon;
	public UILabel mMemo;
	public UILabel mSetq;
	public UILabel childLock;
	public GameObject mInputObj;
	public UILabel mRemainTime;
	public UILabel mSetFilter_Result;
	public UISprite mSchedule;

	private static Dictionary<string, int> mFilterType;

	public int mStep = 0;
	
	private void Awake()
	{
		// These lookups replace any inspector assignments, so the named scene objects must exist
		// when Awake runs.
		mItem = GameObject.Find("LobbyScripts").GetComponent<Item>();

		mCoupon = GameObject.Find("Label-Coupon").GetComponent<UILabel>();
		mMemo = GameObject.Find("Label-Memo").GetComponent<UILabel>();
		mSetq = GameObject.Find("Label-Setq").GetComponent<UILabel>();
		childLock = GameObject.Find("Label-Lock").GetComponent<UILabel>();
		mInputObj = GameObject.Find("Input-Coupon");
		mRemainTime = GameObject.Find("Label-RemainTime").GetComponent<UILabel>();
		mSetFilter_Result = GameObject.Find("Label-Filter-Result").GetComponent<UILabel>();
		mSchedule = GameObject.Find("Schedule").GetComponent<UISprite>();


	}
	
	void Start()
	{
	}





	private void BtnProc_Billboard(GameObject obj)
	{
		string filter = obj.name;

		if (filter != null)
		{
			// Built once and shared by every instance; names not in the table do nothing.
			if (mFilterType == null)
			{
				Dictionary<string, int> filterType = new Dictionary<string, int>(2);
				filterType.Add("Back", 0);
				filterType.Add("BtnSend", 1);
				mFilterType = filterType;
			}


			int filterVal;
			if (mFilterType.TryGetValue(filter, out filterVal))
			{
				switch (filterVal)
				{
				case 0:
					gameObject.SetActiveRecursively(false);
					mItem.RevertStage();

					break;
				
				case 1:
					mItem.SendBillboardMessage(mInputObj.GetComponent<UIInput>().text);
					mInputObj.GetComponent<UIInput>().text = "";
					break;	
				}
			}
		}

		// Plays on every call, even for unmatched names.
		NxSoundMgr.CreateObject().Play("SE_Touch");
	}
}
