// notices and events: the notice list read from the world, then the notice leaves for my room (the table's
// "seen today" answer, Notice.cs:452); the event page's list from the world, an accepted event gone from the next
// list, and a second tap on the same event refused by the server with the code's EVENT_ERROR_UPDATE toast.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NoticeTests
{
    /// <summary>The events the page holds (its list is private: the rows that would show it stay unbound, see below).</summary>
    static string[] Talks(EventBox box)
    {
        var list = (System.Collections.IList)typeof(EventBox).GetField("eventList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        return list.Cast<object>().Select(e => (string)e.GetType().GetField("talkText").GetValue(e)).ToArray();
    }

    /// <summary>An accept as the row's ItemGrid sends it (EventBox.cs:222): the one-row pool with the list camera at its
    /// start binds no row (EventBox.cs:512), so the tap's request is sent with the page's own reply handlers.</summary>
    static void Accept(EventBox box, int idx)
    {
        GlobalData.dataProtocol.DeleteActivator(idx,
            (NetCommander.RecvFuncXML)Delegate.CreateDelegate(typeof(NetCommander.RecvFuncXML), box, "Recv_sendUpdateEvent"),
            (NetCommander.ErrorFunc)Delegate.CreateDelegate(typeof(NetCommander.ErrorFunc), box, "Error_sendUpdateEvent"));
    }

    [Fact]
    public void NoticeReadsTheWorldsNoticesAndLeavesForMyRoom()
    {
        using (var server = GameServer.Server.Start(0))
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = server.Address;
            try
            {
                EngineRun.Start();
                Application.LoadLevel(Scenes.First);
                EngineRun.Frames(3);
                Notice notice = new GameObject(j.PaneLoader.ShowForm(120531), typeof(Notice)).GetComponent<Notice>();
                EngineRun.Frames(5);

                Assert.Equal(new[] { "notice/notice1.png", "notice/notice2.png" }, notice.images);
                Assert.Contains(j.PaneLoader.ShowForm(41152), EngineRun.Loaded);
            }
            finally { Environment.SetEnvironmentVariable("GAME_SERVER", null); GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = null; }
        }
    }

    [Fact]
    public void EventPageListsTheWorldsEventsAndAnAcceptedOneLeavesTheList()
    {
        EngineRun.WithServer((server, log) =>
        {
            GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = server.Address;
            EngineRun.Start();
            Application.LoadLevel(Scenes.First);
            EngineRun.Frames(3);
            Application.LoadLevel("EventPage");
            EngineRun.Frames(10);
            EventBox box = GameObject.Find("EventBox").GetComponent<EventBox>();
            Assert.Equal(new[] { "Sent you a gift.", "Beat your score." }, Talks(box));

            Accept(box, 1);
            EngineRun.Frames(10);
            Assert.Equal(new[] { "2" }, server.World.List("events").Select(e => e["idx"].ToString()));
            Assert.Equal(new[] { "Beat your score." }, Talks(box));

            Accept(box, 1);
            EngineRun.Frames(10);
            Assert.Equal(nameof(TextDescInfo.EVENT_ERROR_UPDATE), GameObject.Find("IlhCSA==").GetComponent<UILabel>().text);

            box.SendMessage("BtnProcess", GameObject.Find("temp_back"));
            EngineRun.Frames(60);
            Assert.Contains("MyRoom", EngineRun.Loaded);
        });
    }
}
