// options (issue 39): my room's way into the option screen against the server's stand-in; a voice pack picked is the
// one GlobalMusicManager plays from; log out reaches the stand-in, makes the account a guest and ends at the title.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class OptionsJobTests
{
    static GameObject OptionScreen(PlayHeartManager.LOGIN_TYPE loginType)
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(1);
        GlobalData.sessionKey = "k";
        GlobalData.myAccountInfo.idPosition = "u1";
        GlobalData.PHM.loginType = loginType;
        Application.LoadLevel("MyRoom");
        EngineRun.Frames(2);
        GameObject.Find("ContainerBase").SendMessage("GotoOption");
        EngineRun.Frames(3);
        Assert.Equal("Option_page", Application.loadedLevelName);
        return GameObject.Find("Option");
    }

    [Fact]
    public void VoicePackPickedIsPlayedAndLogOutEndsAsGuestAtTheTitle()
    {
        using (var server = GameServer.Server.Start(0))
        {
            server.Log = null;
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            try
            {
                GameObject option = OptionScreen(PlayHeartManager.LOGIN_TYPE.FACEBOOK);

                string pack = Path.Combine(GlobalData.rootDataPath + "Assets/Sound/Voice/7", "PointAit00");
                Directory.CreateDirectory(pack);
                File.WriteAllBytes(Path.Combine(pack, "hello.ogg"), new byte[1]);
                option.SendMessage("BtnProc_SelectVoice", new GameObject("7"));
                GlobalMusicManager.InitVoice();
                Assert.EndsWith("7/PointAit00/hello.ogg", GlobalMusicManager.GetVoicePath("PointAit00"));

                option.SendMessage("BtnProcess", new GameObject(j.PaneLoader.ShowForm(112153)));
                EngineRun.Frames(30);
                Assert.Equal(PlayHeartManager.LOGIN_TYPE.GUEST, GlobalData.PHM.loginType);
                option.SendMessage("MoveSceneTitle");
                EngineRun.Frames(2);
                Assert.Equal(j.PaneLoader.ShowForm(16833), Application.loadedLevelName);
            }
            finally { Environment.SetEnvironmentVariable("GAME_SERVER", null); GlobalMusicManager.nextQuery = null; }
        }
    }

    [Fact]
    public void RefusedLogOutKeepsTheAccount()
    {
        GameObject option = OptionScreen(PlayHeartManager.LOGIN_TYPE.FACEBOOK);
        string reply = "<r><" + j.PaneLoader.ShowForm(9891) + ">0</" + j.PaneLoader.ShowForm(9891) + "><" +
                       j.PaneLoader.ShowForm(9931) + ">1</" + j.PaneLoader.ShowForm(9931) + "></r>";

        option.SendMessage("Recv_sendLogOutDevice", reply);

        Assert.Equal(PlayHeartManager.LOGIN_TYPE.FACEBOOK, GlobalData.PHM.loginType);
        Assert.Equal("Option_page", Application.loadedLevelName);
    }
}
