// myroom job: after the log-in, my room's parts ask the server stand-in for their lists and show the world's
// news, billboard, gift icons, friends and their counts, today's couple and, once the money is asked, the rubies;
// the friend list reply sorts friend requests apart and skips nameless rows; a money reply fills stars and rubies, and
// the money request brings the world's hearts and rubies; the board's first page is asked for in the first minute,
// gifts arriving one by one each keep a slot, and news items follow one another after the panel closes.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MyRoomJobTests
{
    static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    [Fact]
    public void MyRoomShowsTheWorldsNewsFriendsGiftsCoupleAndRubies()
    {
        using (var server = GameServer.Server.Start(0))
        {
            server.Log = new System.IO.StringWriter();
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            string[] addresses = { GlobalData.mainSvrURI, GlobalData.loginSvrURI, GlobalData.resourceSvrURI };
            try
            {
                EngineRun.Start();
                Application.LoadLevel(Scenes.First);
                EngineRun.Frames(1);
                // the log-in's state: server addresses, the session tied to the world's player, the player's uid
                GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = server.Address;
                GlobalData.sessionKey = "k";
                server.World.Player["device"] = "k";
                GlobalData.myAccountInfo.idPosition = "1001";
                Application.LoadLevel("MyRoom");
                EngineRun.Frames(700);

                Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace != null && e.StackTrace.Contains("AvataControl"));
                Assert.Equal("Rena cleared a new song.", Label("_NewsMessage"));
                Assert.Contains(Label("MsgBoardWindowLabel"), server.World.Section("myRoom")["billboard"].AsArray().Select(m => m.ToString()));
                Assert.Equal(new[] { "Tobi", "Rena" }, GlobalData.friendListData.Where(f => f.name != null).Select(f => f.name));
                Assert.Equal(new[] { "Kai", "Luz" }, GlobalData.consentList.Select(f => f.name));
                Assert.Equal((1, 2), (RequestFriendList.dataCount, RequestFriendList.childLock));
                Assert.True(GameObject.Find("05.TopLevel(UI_Root)").active);
                Assert.Equal(("1", true, true), (Label("05.TopLevel(UI_Root)/04.txt_txt_newFriend"),
                    GameObject.Find("05.TopLevel(UI_Root)/07.Bg_LetterNew").GetComponent<UISprite>().enabled, GameObject.Find("05.TopLevel(UI_Root)/08.Bg_FriendNew").GetComponent<UISprite>().enabled));
                Assert.Equal(4, GameObject.Find("_RootPresentObj").transform.GetComponentsInChildren<Transform>(true).Count(t => t.parent != null && t.parent.parent != null && t.parent.parent.name == "_RootPresentObj"));
                Assert.Equal(("Kai", "19\uc138"), (Label("Label"), Label("ageLabel")));
                Assert.Contains("GET /" + j.PaneLoader.ShowForm(14115) + "2003.png -> 200", server.Log.ToString());

                GlobalData.PHM.RequestInventory();
                EngineRun.Frames(5);
                Assert.Equal("40", Label(j.PaneLoader.ShowForm(86306)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", null);
                (GlobalData.mainSvrURI, GlobalData.loginSvrURI, GlobalData.resourceSvrURI) = (addresses[0], addresses[1], addresses[2]);
            }
        }
    }

    // The board's first page opened within the game's first minute is asked for, as its cache slot holds no page yet.
    [Fact]
    public void BoardsFirstPageIsAskedForInTheFirstMinute()
    {
        var server = CashShopJobTests.MyRoom();
        var log = new System.IO.StringWriter();
        server.Log = log;
        try
        {
            Assert.True(Time.time < 60f);
            GameObject.Find(j.PaneLoader.ShowForm(33735)).GetComponent<NetworkMyroom>().MatchPlayBoarderRequest(0);
            EngineRun.Frames(5);

            Assert.Contains("[s12879, s8494, s9945, s8489, s13725, s15232, s2383]", log.ToString());
        }
        finally { CashShopJobTests.Close(server); }
    }

    // Gifts arriving one by one into an empty room: the first takes a random slot, the later ones free slots, so none
    // is written over another.
    [Fact]
    public void GiftsArrivingOneByOneEachKeepASlot()
    {
        EngineRun.Start();
        EngineRun.Global();
        NetworkMyroom room = new GameObject("room").AddComponent<NetworkMyroom>();
        UnityEngine.Random.seed = 3;
        for (int i = 0; i < 12; i++) room.m_PresentIcon_Add("u" + i, i, 1, 0, null, 0);

        Assert.Equal(12, room.GetPresentIconCount());
    }

    [Fact]
    public void FriendListReplyPutsRequestsApartAndSkipsNamelessRows()
    {
        EngineRun.Start();
        EngineRun.Global();
        RequestFriendList list = new GameObject("NetworkAlertManager", typeof(NetworkAlertManager), typeof(RequestFriendList)).GetComponent<RequestFriendList>();
        EngineRun.Frames(1);
        string ok = "<" + j.PaneLoader.ShowForm(9891) + ">1</" + j.PaneLoader.ShowForm(9891) + "><" + j.PaneLoader.ShowForm(9931) + ">0</" + j.PaneLoader.ShowForm(9931) + ">";

        Assert.True(list.Recv_ReqFriendList("<r>" + ok + "<f><UID>1</UID><Name>Tobi</Name></f><f><UID>2</UID><Name></Name></f><f><UID>3</UID><Name>Kai</Name><Request>1</Request></f></r>"));

        Assert.Equal(new[] { "Tobi" }, GlobalData.friendListData.Where(f => f.uid != null).Select(f => f.name));
        Assert.Equal(new[] { "Kai" }, GlobalData.consentList.Select(f => f.name));
    }

    [Fact]
    public void MoneyReplyFillsStarsAndRubies()
    {
        EngineRun.Start();
        EngineRun.Global();
        PlayHeartManager phm = GlobalData.PHM;
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml("<r><" + j.PaneLoader.ShowForm(52813) + ">12</" + j.PaneLoader.ShowForm(52813) + "><" + j.PaneLoader.ShowForm(28295) + ">40</" + j.PaneLoader.ShowForm(28295) + "></r>");

        phm.ApplyMoneyNode(doc.FirstChild);

        Assert.Equal(12, phm.lastWindow);
        Assert.Equal(40, phm.queryInstance);
        phm.queryInstance -= 5;
        Assert.Equal(35, phm.cashCount);
    }

    [Fact]
    public void MoneyRequestBringsTheWorldsHeartsAndRubies()
    {
        var server = CashShopJobTests.MyRoom();
        try
        {
            GlobalData.PHM.RequestGameMoney();
            EngineRun.Frames(5);
            var money = server.World.Section("money");
            Assert.Equal(((int)money["hearts"], (int)money["rubies"]), (GlobalData.PHM.baseHeart, GlobalData.PHM.cashCount));
        }
        finally { CashShopJobTests.Close(server); }
    }

    // Two news items: the first stays up until its panel closes at 6 seconds, and the second comes after that.
    [Fact]
    public void NewsItemsFollowOneAnotherAfterThePanelCloses()
    {
        var server = CashShopJobTests.MyRoom(world =>
        {
            var news = world.Section("myRoom")["news"].AsArray();
            var second = news[0].DeepClone().AsObject();
            second["id"] = 2;
            second["message"] = "Tobi joined a club.";
            news.Add(second);
        });
        try
        {
            for (int i = 0; i < 1200 && Label("_NewsMessage") is null or ""; i++) EngineRun.Frames(1);

            EngineRun.Frames(240);
            Assert.Equal("Rena cleared a new song.", Label("_NewsMessage"));
            EngineRun.Frames(360);
            Assert.Equal("Tobi joined a club.", Label("_NewsMessage"));
        }
        finally { CashShopJobTests.Close(server); }
    }
}
