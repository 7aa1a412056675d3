// Song select and ranking from my room against the game server's stand-in: the shipped song list loads with its names
// and levels, my records come from the world's songs, the room owner that the hand-over names (another member) goes on
// the wall and time ranking asks for that owner's replay; the ranking
// reply's groups come from the world (the ranking scene loaded as my room's GoToRank loads it; ranking.txt plays that
// from my room). Start stops early in both scenes on table values (SelectMusic.AlbumGrid.cs:480, RankBox.cs:1457), so the
// ranking request is sent as the next step of its Start would send it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SongSelectJobTests
{
    static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>From the start through the download and the password log-in into my room, as login.txt plays it.</summary>
    static void LogInToMyRoom()
    {
        EngineRun.ToLogInScene();
        EngineRun.Frames(200);
        var title = GameObject.Find("NetworkTitle");
        title.SendMessage("BtnProcess", new GameObject("Btn_PassLogin"));
        EngineRun.Frames(40);
        title.SendMessage("InputPassLogin", FileHashUtil.Md5Sum("dance123"));
        EngineRun.Frames(10);
        title.SendMessage("BtnProcess", new GameObject("Btn_ActiveDevice"));
        for (int i = 0; i < 300 && Application.loadedLevelName != "MyRoom"; i++) Engine.Frame();
        EngineRun.Frames(10);
    }

    [Fact]
    public void SongSelectAndRankingFromMyRoomShowTheSongListAndTheWorldsRecords()
    {
        TextLoad kept = GlobalData.ResultTextLoad;
        using (var server = GameServer.Server.Start(0))
        {
            var log = new StringWriter();
            server.Log = log;
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            try
            {
                LogInToMyRoom();
                GameObject.Find("appManager").SendMessage("RequestGameMoney");
                EngineRun.Frames(10);
                // another member's room: the room's profile button names its owner, as songselect.txt plays it
                GameObject.Find("ContainerBase").SendMessage("OpenProfileBox", "2001");
                EngineRun.Frames(20);
                GameObject.Find(j.PaneLoader.ShowForm(33735)).SendMessage("GoToSelectMusic");
                WaitFor("SelectMusic");
                EngineRun.Frames(20);
                var select = GameObject.Find("SelectMusic").GetComponent<SelectMusic>();
                var songs = (List<MusicLoadManager.MusicInfo>)Field(select, "musicList");
                Assert.Equal(new[] { "Song 901:1:1", "Song 902:2:2" }, songs.Select(s => s.themeName + ":" + s.levelNum + ":" + s.displayOrder).OrderBy(s => s, StringComparer.Ordinal));
                var records = ((List<SelectMusic.PlayScoreInfo>)Field(select, "scoreList")).Where(r => r.idPosition != null);
                Assert.Equal(new[] { "1:2", "2:1" }, records.Select(r => r.idPosition + ":" + r.nameEnabled).OrderBy(s => s, StringComparer.Ordinal));
                Assert.Equal("Tobi", GameObject.Find("GONAME_SEL_KABE_TEXT").GetComponent<UILabel>().text);
                // time ranking asks for the owner's replay, which the stand-in does not hold
                GameObject.Find("SelectMusic").SendMessage("ControlMenu", new GameObject("Button_TimeRanking"));
                EngineRun.Frames(10);
                Assert.Contains(log.ToString().Split('\n'), line => line.StartsWith("GET ") && line.Contains(j.PaneLoader.ShowForm(12774) + "2001") && line.Contains("404"));

                Application.LoadLevel("m04.RankScene");
                EngineRun.Frames(2);
                var rank = GameObject.Find("RankBox");
                rank.SendMessage("SendReqRankList");
                EngineRun.Frames(10);
                var box = rank.GetComponent<RankBox>();
                Assert.Equal(3, ((ICollection)Field(box, "normalRankList")).Count);
                Assert.Equal(2, ((ICollection)Field(box, "secondRankList")).Count);
                Assert.Single((ICollection)Field(box, "photoRankList"));
                Assert.Equal(2, ((ICollection)Field(box, "fourthRankList")).Count);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", null);
                GlobalData.ResultTextLoad = kept;
                GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = GlobalData.chatSvrURI = GlobalData.subChatSvrURI = null;
            }
        }
    }

    static void WaitFor(string scene)
    {
        for (int i = 0; i < 60 && Application.loadedLevelName != scene; i++) Engine.Frame();
        EngineRun.Frames(2);
    }
}
