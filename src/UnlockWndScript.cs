/*
 * Drives the unlock window. Awake finds its objects by name and fits the layout to the screen
 * aspect, ShowPester toggles the restart guide and shifts the window, and UnlockWndBtnProcess
 * turns button clicks into calls on the lobby's Item component.
 */
using UnityEngine;

public class UnlockWndScript : MonoBehaviour {
	Item m_sT;
	
	public GameObject m_goGuide;
	public GameObject m_goBuyGenItem;
	public GameObject m_goBackGround;
	
	public GameObject m_goBtn_Cross;
	public GameObject m_goBtn_Restart;
	
	public Transform m_trWnd;
	public UILabel m_nxLabel_Restart_Flush;
	public UILabel m_nxLabel_GoldBuy_Flush;
	public UILabel m_nxLabel_GoldCost_Flush;
	public UILabel m_nxLabel_RubyBuy_Flush;
	public UILabel m_nxLabel_RubyCost_Flush;
	
	public UISprite m_nxSprite_GoldIcon_Big;
	public UISprite m_nxSprite_RubyIcon_Big;
	public UISlicedSprite m_nxSpriteGoldBtn;
	public UISlicedSprite m_nxSpriteRubyBtn;
	
	public int scrNUM = 32;
	
	void Awake()
	{
		// All of these lookups use names in the active scene. If "LobbyScripts" or "Wnd" is missing,
		// Awake throws and the fields after it stay unset.
		m_sT = GameObject.Find("LobbyScripts").GetComponent<Item>();
		
		m_goGuide = GameObject.Find("ReStartGuide");
		m_goBuyGenItem = GameObject.Find("BuyGenItemBox");
		m_goBackGround = GameObject.Find("BackGround");
		
		m_goBtn_Cross = GameObject.Find("UnlockWndBtn_Cross");
		m_goBtn_Restart = GameObject.Find("UnlockWndBtn_Restart");
		
		m_trWnd = GameObject.Find("Wnd").transform;
		
		m_nxLabel_GoldBuy_Flush = GameObject.Find("UnlockWndLabel_GoldBuy").GetComponent<UILabel>();
		m_nxLabel_GoldCost_Flush = GameObject.Find("UnlockWndLabel_GoldCost").GetComponent<UILabel>();
		m_nxLabel_RubyBuy_Flush = GameObject.Find("UnlockWndLabel_RubyBuy").GetComponent<UILabel>();
		m_nxLabel_RubyCost_Flush = GameObject.Find("UnlockWndLabel_RubyCost").GetComponent<UILabel>();
		m_nxLabel_Restart_Flush = GameObject.Find("UnlockWndLabel_Restart").GetComponent<UILabel>();
		
		m_nxSprite_GoldIcon_Big = GameObject.Find("UnlockWndIcon_Gold").GetComponent<UISprite>();
		m_nxSprite_RubyIcon_Big = GameObject.Find("UnlockWndIcon_Crystal").GetComponent<UISprite>();
		m_nxSpriteGoldBtn = GameObject.Find("UnlockWndBtn_GoldBuy").GetComponent<UISlicedSprite>();
		m_nxSpriteRubyBtn = GameObject.Find("UnlockWndBtn_RubyBuy").GetComponent<UISlicedSprite>();
		
		// The base aspect comes from DEF's width and height. Screens at least 0.2 wider take the
		// first branch, and narrower ones scale m_goBuyGenItem horizontally. vPos.x starts at 0,
		// so both x adjustments leave it at 0, and the background ends at (0, -112, -60).
		float fBaseAspect    = DEF.FLOAT_WIDTH_SIZE / DEF.FLOAT_HEIGHT_SIZE;
		float fScreenAspect  = (float)Screen.width / (float)Screen.height;
		float fAspectGap     = fScreenAspect - fBaseAspect;
		// The cross button's collider width is 3.75 times the screen aspect, about 6.67 on a 16:9
		// screen.
		float fColliderGap   = fScreenAspect * 3.75f;
		Vector3 vPos = new Vector3(0, -112f, -60f);
		
		if(fAspectGap >= 0.2f)
		{
			vPos.x += vPos.x * (fAspectGap/0.25f);
		}
		else
		{
			// On a screen at 90% of the base aspect, fAspectScale is 0.9, so m_goBuyGenItem's x
			// scale becomes 0.9.
			float fAspectScale = fScreenAspect / fBaseAspect;
			float fAspectFront = 1.25f - fAspectScale;
			Vector3 vScaleTmp = new Vector3(fAspectScale, 1.0f, 1.0f);
			m_goBuyGenItem.transform.localScale = vScaleTmp;
			vPos.x -= vPos.x * fAspectFront;
		}
		m_goBtn_Cross.GetComponent<BoxCollider>().size = new Vector3(fColliderGap, 1009.0f, 50f);
		m_goBackGround.transform.localPosition = vPos;
	}
	
	void Start()	{	}

	public void ShowPester(bool enabled)
	{
		if(enabled)
		{
			m_goGuide.SetActiveRecursively(true);
			// Showing the guide moves the window 2.27 units left, and hiding it returns x to 0.
			m_trWnd.localPosition = new Vector3(-2.27f, 503f, -60f);
		}
		else
		{
			m_goGuide.SetActiveRecursively(false);
			m_trWnd.localPosition = new Vector3(0, 503f, -60f);
		}
	}
	
	void UnlockWndBtnProcess(GameObject obj)
	{
		switch(obj.name)
		{
		case "UnlockWndBtn_Cross":
			gameObject.SetActiveRecursively(false);
			m_sT.RevertStage();
			break;
		case "UnlockWndBtn_RubyBuy":
			// When NxMarketDialog exists alongside a UI Root, the click goes to
			// CashShop.ProcessMenuItem and UnlockItem is skipped; otherwise Item.UnlockItem
			// handles it.
			if(GameObject.Find("UI Root") != null)
			{
				GameObject marketDialog = GameObject.Find("NxMarketDialog");
				if(marketDialog != null)
				{
					CashShop cashShop = marketDialog.GetComponent<CashShop>();
					cashShop.ProcessMenuItem();
					break;
				}
			}
			m_sT.UnlockItem();
			break;
		case "UnlockWndBtn_StylePopup":
			gameObject.SetActiveRecursively(false);
			m_sT.OpenPester();
			break;
		}
		// The click sound plays for every button name, including names that no case matches.
		NxSoundMgr.CreateObject().Play("event_click");
	}
}
