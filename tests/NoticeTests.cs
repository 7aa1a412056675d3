// notices and events (issue 29): the notice list read from the world, then the notice leaves for my room (the table's
// "seen today" answer, Notice.cs:452); the event page's list from the world, an accepted event gone from the next
// list, and a second tap on the same event refused by the server with the code's EVENT_ERROR_UPDATE toast.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class NoticeTests
{
    static float[] Rows()
    {
        Transform root = GameObject.Find("temp_talk").transform;
        return Enumerable.Range(0, root.GetChildCount()).Select(root.GetChild).Where(r => r.gameObject.activeSelf)
                         .Select(r => r.localPosition.y).OrderByDescending(y => y).ToArray();
    }

    static void Accept() { GameObject.Find("EventBox").SendMessage("BtnProcess", GameObject.Find("temp_talk/0/ItemGrid")); }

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
        using (var server = GameServer.Server.Start(0))
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = server.Address;
            try
            {
                EngineRun.Start();
                SignUpTests.Texts();
                Application.LoadLevel(Scenes.First);
                EngineRun.Frames(3);
                Application.LoadLevel("EventPage");
                EngineRun.Frames(10);
                Assert.Equal(new[] { 0f, -115f }, Rows());

                Accept();
                Accept();
                EngineRun.Frames(10);

                Assert.Equal(new[] { "2" }, server.World.List("events").Select(e => e["idx"].ToString()));
                Assert.Equal(new[] { 0f }, Rows());
                Assert.Equal("text " + TextDescInfo.EVENT_ERROR_UPDATE, GameObject.Find("IlhCSA==").GetComponent<UILabel>().text);

                GameObject.Find("EventBox").SendMessage("BtnProcess", GameObject.Find("temp_back"));
                EngineRun.Frames(60);
                Assert.Contains("MyRoom", EngineRun.Loaded);
            }
            finally { Environment.SetEnvironmentVariable("GAME_SERVER", null); GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = null; }
        }
    }
}
