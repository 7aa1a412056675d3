// club job: from my room into the club against the game server's stand-in, played with the host's actions
// through ClubPlay's own handlers.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ClubJobTests
{
    /// <summary>Logs in as the world's player, passes my room and loads the club. The chat server is the stand-in, as the
    /// version check's reply names it; GlobalData.lineSet is what my room's Start gives it (CategoryLogic.cs:501, which my
    /// room does not reach under the table stand-in).</summary>
    static void EnterClub(GameServer.Server server)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(2);
        GlobalData.sessionKey = "k";
        GlobalData.myAccountInfo.idPosition = "1001";
        GlobalData.chatSvrURI = server.Address;
        Application.LoadLevel("MyRoom");
        EngineRun.Frames(60);
        GlobalData.lineSet = j.SelectionStream.ShowForm(54700);
        Application.LoadLevel("club");
    }

    static void Leave()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        GlobalData.sessionKey = null;
        GlobalData.myAccountInfo.idPosition = null;
        GlobalData.lineSet = 0;
        GlobalData.chatSvrURI = null;
    }

    static string Run(params string[] actions)
    {
        var output = new StringWriter();
        new Actions(actions.Where(a => a.StartsWith("wait ")).Sum(a => int.Parse(a.Substring(5))) + 1, output).Run(actions);
        return output.ToString();
    }

    static ClubPlay Club { get { return GameObject.Find("_ClubBase").GetComponent<ClubPlay>(); } }

    static string[] Tiles()
    {
        return Club.clubList.GetComponentsInChildren<ClubRoom>().Where(r => r.idPosition != null).Select(r => r.roomText + ":" + r.entryNum).ToArray();
    }

    static GameServer.Server Start()
    {
        var server = GameServer.Server.Start(0);
        server.Log = new StringWriter();
        return server;
    }

    [Fact]
    public void LobbyJoinReadyChatCreateModifyAndStartGoThroughTheWorld()
    {
        using (var server = Start())
        {
            try
            {
                EnterClub(server);
                Run("wait 100");
                Assert.Equal(new[] { "Mira's warm-up:2", "Morning beats:2", "Slow steps:1" }, Tiles());

                // The quick join sits the player in the first open room that another hosts; ready, then a chat line.
                Run("send _ClubBase BtnProcess Btn_QuickJoin", "wait 60", "send _ClubBase BtnProcess Btn_Start", "wait 60",
                    "type ChatInput Hello all", "send _ClubBase BtnProcess Btn_SendChat", "wait 60");
                var info = Club.clubList.SvClubRoomInfo;
                Assert.Equal(new[] { "2002", "2001", "1001" }, info.PlayerNM.Take(3));
                Assert.Equal(new[] { false, true, true }, info.PlayerReady.Take(3));
                Assert.Contains("Mira: Hello all", GameObject.Find("DebugLabel").GetComponent<UILabel>().text);
                Assert.Equal("Hello all", server.World.List("clubRooms")[1]["chat"].AsArray().Last()["text"].ToString());

                // A created room is the player's, and in the next list.
                Run("send _ClubBase BtnProcess QuestionButton", "wait 60", "send _ClubBase BtnProcess Btn_CreateRoom",
                    "type CreateRoomPanel/ClubCreate/TitleInput Night owls", "send CreateRoomPanel/ClubCreate BtnProcess FXComputeBtn", "wait 60",
                    "send _ClubBase BtnProcess QuestionButton", "wait 60");
                Assert.Equal("Tiny IslandNight owls:1", Tiles().Last());

                // The player's own room: a change of its title, then the start, which fetches the song's sound file and loads club play.
                Run("send _ClubBase BtnProcess ClubRoom", "wait 60", "send _ClubBase BtnProcess Btn_ModifyRoom",
                    "type ModifyRoomPanel/ClubModifyRoom/TitleInput Mira's club", "send ModifyRoomPanel/ClubModifyRoom BtnProcess Btn_UpdateRoomInfo", "wait 60");
                Assert.Equal("Mira's club", GameObject.Find("ClubTitleLabel").GetComponent<UILabel>().text);
                var members = Club.clubList.AccountBook;
                Run("send _ClubBase BtnProcess Btn_Start", "wait 400");
                Assert.Equal(1, (int)server.World.List("clubRooms")[0]["start"]);
                Assert.Equal("1", GlobalData.myTransferData);
                Assert.Same(members["2003"], GlobalData.listAccountInfo);
                Assert.Contains("-> 200 Sounds.SoundFile", server.Log.ToString());
                Assert.Contains("GamePlay", EngineRun.Loaded);
            }
            finally { Leave(); }
        }
    }

    // Back from a game in a room: the round is reported once, on the return, and the room's chat is polled; a later join
    // asks for the room's info.
    [Fact]
    public void ReturnFromAGameReportsTheRoundOnceAndPollsTheChat()
    {
        using (var server = Start())
        {
            try
            {
                EnterClub(server);
                GlobalData.messageMap = "GamePlayScene";
                GlobalData.myTransferData = "1";
                Run("wait 100");
                Func<string, int> sent = field => server.Log.ToString().Split('\n').Count(l => l.Contains(field));
                Assert.Equal(1, sent(j.PaneLoader.ShowForm(15594)));
                Assert.True(sent(j.PaneLoader.ShowForm(14546)) > 0);

                Run("send _ClubBase BtnProcess QuestionButton", "wait 60", "send _ClubBase BtnProcess ClubRoom", "wait 60");
                Assert.Equal(1, sent(j.PaneLoader.ShowForm(15594)));
            }
            finally { Leave(); GlobalData.myTransferData = null; }
        }
    }

    // ClubPlay.SendInputChat: an empty line sends nothing, and a line holding "/b" clears the input without sending.
    [Fact]
    public void EmptyChatIsIgnoredAndSlashBClearsTheInput()
    {
        using (var server = Start())
        {
            try
            {
                EnterClub(server);
                Run("wait 100", "send _ClubBase BtnProcess ClubRoom", "wait 60", "send _ClubBase BtnProcess Btn_SendChat", "wait 10",
                    "type ChatInput go/back", "send _ClubBase BtnProcess Btn_SendChat", "wait 10");
                Assert.DoesNotContain("Club.SendChat", server.Log.ToString());
                Assert.Equal("", GameObject.Find("ChatInput").GetComponent<UIInput>().text);
                Assert.Empty(server.World.List("clubRooms")[0]["chat"].AsArray());
            }
            finally { Leave(); }
        }
    }
}
