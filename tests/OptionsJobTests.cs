// options (issue 39): my room's way into the option screen against the server's stand-in, where a voice pack picked
// is the one GlobalMusicManager plays from; the log-out reply's success makes the account a guest and leads to the
// title, its refusal keeps the account.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class OptionsJobTests
{
    static GameObject OptionScreen()
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(1);
        GlobalData.sessionKey = "k";
        GlobalData.myAccountInfo.idPosition = "u1";
        GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.FACEBOOK;
        Application.LoadLevel("MyRoom");
        EngineRun.Frames(2);
        GameObject.Find("ContainerBase").SendMessage("GotoOption");
        EngineRun.Frames(3);
        Assert.Equal("Option_page", Application.loadedLevelName);
        return GameObject.Find("Option");
    }

    [Fact]
    public void VoicePackPickedOnTheOptionScreenIsTheOnePlayed()
    {
        using (var server = GameServer.Server.Start(0))
        {
            server.Log = null;
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            try
            {
                GameObject option = OptionScreen();
                string pack = Path.Combine(GlobalData.rootDataPath + "Assets/Sound/Voice/7", "PointAit00");
                Directory.CreateDirectory(pack);
                File.WriteAllBytes(Path.Combine(pack, "hello.ogg"), new byte[1]);

                option.SendMessage("BtnProc_SelectVoice", new GameObject("7"));
                GlobalMusicManager.InitVoice();

                Assert.EndsWith("7/PointAit00/hello.ogg", GlobalMusicManager.GetVoicePath("PointAit00"));
            }
            finally { Environment.SetEnvironmentVariable("GAME_SERVER", null); GlobalMusicManager.nextQuery = null; }
        }
    }

    static string LogOutReply(int actions)
    {
        return "<r><" + j.PaneLoader.ShowForm(9891) + ">" + actions + "</" + j.PaneLoader.ShowForm(9891) + "><" +
               j.PaneLoader.ShowForm(9931) + ">1</" + j.PaneLoader.ShowForm(9931) + "></r>";
    }

    [Fact]
    public void LogOutReplyMakesAGuestAtTheTitleOrKeepsTheAccount()
    {
        GameObject option = OptionScreen();

        option.SendMessage("Recv_sendLogOutDevice", LogOutReply(0));
        Assert.Equal(PlayHeartManager.LOGIN_TYPE.FACEBOOK, GlobalData.PHM.loginType);

        option.SendMessage("Recv_sendLogOutDevice", LogOutReply(1));
        Assert.Equal(PlayHeartManager.LOGIN_TYPE.GUEST, GlobalData.PHM.loginType);
        option.SendMessage("MoveSceneTitle");
        EngineRun.Frames(2);
        Assert.Equal(j.PaneLoader.ShowForm(16833), Application.loadedLevelName);
    }
}
