/*
 * Opens the cash shop menu in response to a button press, using scene objects that Start looks up
 * by name. OpenCashShop first checks a touch cooldown shared with CategoryLogic and returns at
 * once while a short message popup is showing. When the shop's awm object is inactive, it shows
 * the menu position, closes the item, gift box and news UI, loads shop data, picks a view from the
 * pressed button's name, requests the inventory and starts the shop animations. After the two
 * guard checks, every path sets a new cooldown, and true is returned only when the shop was
 * opened.
 */
using UnityEngine;

public class CashShopManager : MonoBehaviour {

    public GameObject gameLink;
    public Camera cam;
    public CategoryLogic category;

    void Start()
    {
        gameLink = GameObject.Find("MenuPostion");
        cam = GameObject.Find("Main Cam").GetComponent<Camera>();
        category = GameObject.Find("ContainerBase").GetComponent<CategoryLogic>();
    }

    public bool OpenCashShop(GameObject gameObject)
    {
        // m_fTouchElapsed is the time before which presses are ignored; setting it to Time.time +
        // 2 blocks input for two seconds.
        if( category.m_fTouchElapsed > Time.time ) return false;
        if( category.m_ShortTimeMessage.isPopup() ) return false;



        GameObject _cashsho = GameObject.Find("Menu");
        if( _cashsho == null )
        {
            // A missing menu still blocks further presses for two seconds.
            category.m_fTouchElapsed = Time.time + 2.0f;
            return false;
        }

        CashShop script = _cashsho.GetComponent<CashShop>();
        // The shop opens only while its awm object is inactive; if it is already active, the press
        // falls through to the two-second cooldown below.
        if( script.awm.gameObject.active == false )
        {
            if (gameLink)
            {
                gameLink.active = true;
            }
		
            GameObject _itemBtn = GameObject.Find("itemBtn");
            if( _itemBtn ) category.BtnProcess(_itemBtn);

            GameObject _inventory = GameObject.Find("LobbyScripts");
            if( _inventory ) _inventory.GetComponent<Item>().InActive_Item_UI();
			
            GameObject _giftBox = GameObject.Find("GiftBox");
            if( _giftBox ) _giftBox.GetComponent<PresentBox>().ClosePresentBox();

            GameObject _newsManager = GameObject.Find("LayerDialog");
            if( _newsManager )
            {
                ShowNEWS _news = _newsManager.GetComponent<ShowNEWS>();
                _news.NEWS_Actived( false );
            }

            category.m_SoundMgr.Play("Lobby");
			
            // Data is processed with true before the per-button call, so every branch below starts
            // from this state.
            script.ProcessDatabase( true );
			
            // The pressed button's name picks the view: BackBtn shows the form, the event, hint
            // and item buttons process data again, CategoryPosition does that only when eventShop
            // is 1, and any other name toggles the dialog.
            switch (gameObject.name)
            {
                case "BackBtn": script.ShowForm(); break;
                case "EventBtn": script.ProcessDatabase(); break;
                case "GameHintBtn": script.ProcessDatabase(); break;
                case "ItemShopBtn": script.ProcessDatabase(); break;
                case "CategoryPosition": if (GlobalData.eventShop == 1) { script.ProcessDatabase(); } else { script.ToggleDialog(); } break;
                default: script.ToggleDialog(); break;
            }
			
            GlobalData.PHM.RequestInventory();

            ADBrix.Retention(ADBrix.EADBrixRetention.Buy_Item); // 아이템구매페이지 접속

            GameObject _diamond = GameObject.Find("DiamondBonusAnimation");
            if( _diamond ) _diamond.GetComponent<Animation>().Play();

            GameObject _diamondGlow = GameObject.Find("ShopAnimation02");
            if( _diamondGlow ) _diamondGlow.GetComponent<UISprite>().enabled = false;

            // A successful open uses a one-second cooldown, shorter than the two seconds used on
            // the failure paths.
            category.m_fTouchElapsed = Time.time + 1.0f;
            return true;
        }

        category.m_fTouchElapsed = Time.time + 2.0f;
        return false;
    }
}
