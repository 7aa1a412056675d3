/*
 * Builds an unlock window: Awake finds its parts by scene name, then sizes and places them from
 * the screen aspect ratio against the DEF reference size. ShowPester switches one sub-window and
 * moves the cover labels in or out of view. UnlockWndBtnProcess maps the clicked button's name to
 * an Item call, closing the window for "Back" and "Bnt-Week Warp".
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockWndScript_Frame : MonoBehaviour {

	private Item mItem;
	public GameObject mCover;
	public GameObject mMemo;
	public GameObject mSetq;
	public GameObject childLock;
	public GameObject dataCount;
	public GameObject mPester;


	public Transform mCoverItems;
	public Transform mMemoItems;
	public Transform mSetqItems;
	public Transform mLockItems;
	

	public UILabel mCoupon;
	public UILabel mCost;
	public UILabel mResult;
	public UILabel mDayPrice;
	public UILabel mweekPrice;
	public UILabel mSetFilter;


	public UISprite mLockSprite;
	public UISprite mHireSprite;
	public UISlicedSprite mLockResult;
	public UISlicedSprite mHireResult;

	public UITexture mBanner1;
	public UITexture mBanner2;

	private static Dictionary<string, int> mFilterType;

	public int mStep = 0;
	private void Awake()
	{
		mItem = GameObject.Find("LobbyScripts").GetComponent<Item>();


		mCover = GameObject.Find("1Cover");
		mMemo = GameObject.Find("2Memo");
		mSetq = GameObject.Find("3Setq");
		childLock = GameObject.Find("MyNoSetWnd");
		dataCount = GameObject.Find("MyNoDayWnd");
		mPester = GameObject.Find("MyNoQuestionWnd");

		mCoverItems = GameObject.Find("Labels-Cover").transform;
		mMemoItems = GameObject.Find("Labels-Memo").transform;
		mSetqItems = GameObject.Find("Labels-Setq").transform;
		mLockItems = GameObject.Find("PopupLock").transform;

		mCoupon = GameObject.Find("Label-Coupon Number").GetComponent<UILabel>();
		mCost = GameObject.Find("Label-Coupon Cost").GetComponent<UILabel>();
		mResult = GameObject.Find("Label-Filter Result").GetComponent<UILabel>();
		mDayPrice = GameObject.Find("Label-Day Cost").GetComponent<UILabel>();
		mweekPrice = GameObject.Find("Label-WeekCost").GetComponent<UILabel>();
		mSetFilter = GameObject.Find("Label-Set Filter").GetComponent<UILabel>();

		mLockSprite = GameObject.Find("Sprite-LockSymbol").GetComponent<UISprite>();
		mLockResult = GameObject.Find("Label-LockResult").GetComponent<UISlicedSprite>();
		mHireSprite = GameObject.Find("Sprite-HireSymbol").GetComponent<UISprite>();
		mHireResult = GameObject.Find("Label-HireResult").GetComponent<UISlicedSprite>();

		mBanner1 = GameObject.Find("LockBanner").GetComponent<UITexture>();
		mBanner2 = GameObject.Find("HireBanner").GetComponent<UITexture>();

		float aspectWidth = DEF.FLOAT_WIDTH_SIZE / DEF.FLOAT_HEIGHT_SIZE;
		float currentAspect = (float)Screen.width / (float)Screen.height;
		float aspectGap = currentAspect - aspectWidth;
		// Collider width grows with the aspect ratio: 16:9 (about 1.778) gives about 3.842.
		float lockRetireScale = currentAspect * 2.1611f;
		Vector3 lockRetirePos = new Vector3(1071f,-227f,0);

		// A wide gap pushes the cover right in proportion, e.g. a gap of 0.7612 doubles x from
		// 1071 to 2142.
		if(aspectGap >= 0.7838f)
		{
			lockRetirePos.x = lockRetirePos.x + (lockRetirePos.x * (aspectGap / 0.7612f));
		}
		else
		{
			// Otherwise the memo is stretched by the ratio of the two aspects and the cover moves
			// left; a ratio of 1 gives 1071 - 1071 * 0.875 = 133.875.
			float lockHeight = currentAspect / aspectWidth;
			float lockWidth = 1.875f - lockHeight;
			Vector3 temp = new Vector3(lockHeight,1f,1f);
			mMemo.transform.localScale = temp;

			lockRetirePos.x = lockRetirePos.x - (lockRetirePos.x * lockWidth);
		}

		childLock.GetComponent<BoxCollider>().size = new Vector3(lockRetireScale,58f,0);
		mCover.transform.localPosition = lockRetirePos;

	}

	void Start()
	{
		
	}

	public void ShowPester(bool enabled)
	{
		if(enabled)
		{
			mPester.SetActiveRecursively(true);
			mCoverItems.localPosition = new Vector3(0,-2,0);
		}
		else
		{
			mPester.SetActiveRecursively(false);
			// Moving the labels to x 10000 puts them out of view while leaving them active.
			mCoverItems.localPosition = new Vector3(10000,0,0);
		}
	}


	private void UnlockWndBtnProcess(GameObject obj)
	{
		string filter = obj.name;
		
		if (filter != null)
		{
			if (mFilterType == null)
			{
				// Keys must match button object names exactly as written, including "Bnt-"; the
				// static table is filled once for all instances.
				Dictionary<string, int> filterType = new Dictionary<string, int>(5);
				filterType.Add("Back", 0);
				filterType.Add("Btn-Lock Filter", 1);
				filterType.Add("Btn-Hire Filter", 2);
				filterType.Add("Bnt-Day Warp", 3);
				filterType.Add("Bnt-Week Warp", 4);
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
					// Each buy button passes its own count to Btn_BuyDayFrame: 3, 7 or 2.
					mItem.Btn_BuyDayFrame(3);
					break;

				case 2:
					mItem.Btn_BuyDayFrame(7);
					break;

				case 3:
					mItem.Btn_BuyDayFrame(2);
					break;

				case 4:
					gameObject.SetActiveRecursively(false);
					mItem.OpenPester();
					break;
				}
			}
		}
		// The touch sound plays for every click, matched or not.
		NxSoundMgr.CreateObject().Play("SE_Touch");
	}
}
