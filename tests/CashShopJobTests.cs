// cash shop: the heart list that my room's cash button opens; a heart dearer than the rubies sends
// nothing, one that they cover is bought from the world's rubies; the cookie transfer adds what the server moved; a
// ruby purchase off Android asks no store.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CashShopJobTests
{
    /// <summary>
    /// Reads the rubies as the label shows them, so tests compare strings such as "6", not the
    /// world's numbers.
    /// </summary>
    static string Rubies() { return GameObject.Find(j.PaneLoader.ShowForm(86306)).GetComponent<UILabel>().text; }

    /// <summary>
    /// The label must be active and its text must match exactly. MyRoom fills every text id as
    /// "text &lt;id&gt;", so tests can look for those strings.
    /// </summary>
    internal static bool Shown(string text)
    {
        return UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.gameObject.activeInHierarchy && l.text == text);
    }

    /// <summary>
    /// The world callback runs before the log is muted and before GAME_SERVER points at this
    /// server, so a test can seed the world first. WWW resolves relative addresses against
    /// GAME_SERVER. The server addresses, session key and idPosition are set only after the first
    /// scene has run one frame. MyRoom then runs for 60 frames.
    /// </summary>
    internal static GameServer.Server MyRoom(Action<GameServer.World> world = null)
    {
        var server = GameServer.Server.Start(0);
        world?.Invoke(server.World);
        server.Log = System.IO.TextWriter.Null;
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
        EngineRun.Start();
        GlobalData.ResultTextLoad = new TextLoad { dicLabelInfo = new System.Collections.Generic.Dictionary<TextDescInfo, string>() };
        foreach (TextDescInfo id in Enum.GetValues(typeof(TextDescInfo))) GlobalData.ResultTextLoad.dicLabelInfo[id] = "text " + id;
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(1);
        GlobalData.mainSvrURI = GlobalData.loginSvrURI = server.Address;
        GlobalData.sessionKey = "k";
        GlobalData.myAccountInfo.idPosition = "1001";
        Application.LoadLevel("MyRoom");
        EngineRun.Frames(60);
        return server;
    }

    /// <summary>
    /// Undoes each global that MyRoom set. With GAME_SERVER cleared, WWW leaves relative addresses
    /// as they are, so later runs do not reach the disposed server.
    /// </summary>
    internal static void Close(GameServer.Server server)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        GlobalData.mainSvrURI = GlobalData.loginSvrURI = null;
        GlobalData.sessionKey = null;
        GlobalData.myAccountInfo.idPosition = null;
        GlobalData.ResultTextLoad = null;
        server.Dispose();
    }

    [Fact]
    public void HeartListBuysHeartsWithTheRubiesThatCoverThem()
    {
        var server = MyRoom();
        try
        {
            GameObject shop = GameObject.Find("Menu");
            // OpenCashShop (BackBtn) stops while the room's failed requests hold their error popup: the heart list it opens.
            shop.GetComponent<CashShop>().ShowForm();
            GlobalData.PHM.RequestInventory();
            EngineRun.Frames(30);
            Transform grid = GameObject.Find("NewShopGrid").transform;
            // The first row costs 34, against the world's 40 rubies that queryInstance reports.
            Assert.Equal("1 / 34", grid.GetChild(0).GetComponentInChildren<UILabel>().text);
            Assert.Equal(40, GlobalData.PHM.queryInstance);

            // The second row costs more than the 40 rubies, so the server's rubies stay at 40.
            shop.SendMessage("BtnProc_ShopItem", grid.GetChild(1).gameObject);
            EngineRun.Frames(30);
            Assert.Equal(40, (int)server.World.Section("money")["rubies"]);

            shop.SendMessage("BtnProc_ShopItem", grid.GetChild(0).gameObject);
            Assert.Equal("34", GameObject.Find("UnlockBox").GetComponent<UnlockWndScript>().m_nxLabel_RubyCost_Flush.text);
            shop.SendMessage("ProcessMenuItem");
            EngineRun.Frames(30);
            // Buying the first row traced in numbers: 40 rubies - 34 cost = 6 left on the server,
            // which Rubies() then shows as "6".
            Assert.Equal(6, (int)server.World.Section("money")["rubies"]);
            Assert.Equal(6, (int)server.World.Section("money")["hearts"]);
            Assert.Equal("6", Rubies());
            Assert.True(Shown("text TEXT_LOVEROOM_TITLE_011"));
        }
        finally { Close(server); }
    }

    [Fact]
    public void CookieTransferAddsTheMovedCookiesOnceThenShowsTheShortage()
    {
        var server = MyRoom();
        try
        {
            GameObject shop = GameObject.Find("Menu");
            GlobalData.PHM.RequestInventory();
            EngineRun.Frames(30);
            shop.SendMessage("ControlMenu", new GameObject("sideBtnCS"));
            Assert.True(Shown("text TEXT_COOKIE_TRANS_TITLE"));

            shop.SendMessage("Btn_CookieTransOK", new GameObject("Yes"));
            EngineRun.Frames(30);
            // The first transfer raises the shown rubies from 40 to 90, adding the 50 the server
            // moved.
            Assert.Equal("90", Rubies());
            Assert.True(Shown("text TEXT_EVENT_CLEAR_PURCHASE_MSG2"));

            // A second transfer must add nothing: the rubies stay at 90 and the shortage message
            // shows instead.
            shop.SendMessage("Btn_CookieTransOK", new GameObject("Yes"));
            EngineRun.Frames(30);
            Assert.Equal("90", Rubies());
            Assert.True(Shown("쿠키 부족 메세지란다 얘들아~~"));
        }
        finally { Close(server); }
    }

    [Fact]
    public void RubyPurchaseOffAndroidAsksNoStoreAndChangesNothing()
    {
        var server = MyRoom();
        var log = new System.IO.StringWriter();
        bool asked = false;
        Action<string> onStore = m => asked = true;
        // The same handler listens to both events, so a store answer of either kind sets asked.
        SOLMEVIAAndroidPluginManager.billingPurchageAPI2SuccessEvent += onStore;
        SOLMEVIAAndroidPluginManager.billingPurchageAPI2FailEvent += onStore;
        try
        {
            CashShop shop = GameObject.Find("Menu").GetComponent<CashShop>();
            GlobalData.PHM.RequestInventory();
            EngineRun.Frames(30);
            // The log is swapped in only after the inventory request, so it records only requests
            // made from here on. The empty log at the end shows that the popup sent nothing.
            server.Log = log;
            // a ruby row's count popup: the stand-in's prefab has no "IconLock" child (CashShop.cs:1039)
            Assert.ThrowsAny<Exception>(() => shop.ShowForm(0, new GameObject("row").AddComponent<UISprite>(), 10f));
            // The popup text is already shown when ShowForm throws, as this assert relies on.
            Assert.True(Shown("text TEXT_BUY_GOODS_DESC"));
            shop.SendMessage("BtnProc_BillingPopup", new GameObject("Yes"));
            EngineRun.Frames(30);
            // The stub's Application.platform is LinuxPlayer, so the billing popup must not reach
            // the store, and neither event fires.
            Assert.False(asked);
            Assert.Equal("", log.ToString());
            Assert.Equal("40", Rubies());
        }
        finally
        {
            // The events are static and outlive the test, so the handlers are removed even when an
            // assert fails.
            SOLMEVIAAndroidPluginManager.billingPurchageAPI2SuccessEvent -= onStore;
            SOLMEVIAAndroidPluginManager.billingPurchageAPI2FailEvent -= onStore;
            Close(server);
        }
    }
}
