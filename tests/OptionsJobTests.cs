// options: my room's way into the option screen against the server's stand-in, where a voice pack picked
// is the one GlobalMusicManager plays from, and the log-out's request reaches the log-in server, whose success makes
// the account a guest before the title; a refused log-out keeps the account.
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
    public void VoicePackPickedIsPlayedAndLogOutThroughTheLogInServerEndsAtTheTitle()
    {
        var log = new StringWriter();
        using (var server = GameServer.Server.Start(0))
        {
            server.Log = log;
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            try
            {
                GameObject option = OptionScreen();
                GlobalData.loginSvrURI = server.Address + GameServer.Replies.Login.Folder;
                string pack = Path.Combine(GlobalData.rootDataPath + "Assets/Sound/Voice/7", "PointAit00");
                Directory.CreateDirectory(pack);
                File.WriteAllBytes(Path.Combine(pack, "hello.ogg"), new byte[1]);

                option.SendMessage("BtnProc_SelectVoice", new GameObject("7"));
                GlobalMusicManager.InitVoice();
                Assert.EndsWith("7/PointAit00/hello.ogg", GlobalMusicManager.GetVoicePath("PointAit00"));

                // the guest's save stops on the table's file mode (PlayHeartManager.cs:510), before the title
                option.SendMessage("BtnProcess", new GameObject(j.PaneLoader.ShowForm(112153)));
                EngineRun.Frames(10);
                Assert.Contains("POST /login/", log.ToString());
                Assert.Equal(PlayHeartManager.LOGIN_TYPE.GUEST, GlobalData.PHM.loginType);
                option.SendMessage("MoveSceneTitle");
                EngineRun.Frames(2);
                Assert.Equal(j.PaneLoader.ShowForm(16833), Application.loadedLevelName);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", null);
                GlobalMusicManager.voiceRootPath = null;
                GlobalData.loginSvrURI = GlobalData.sessionKey = null;
            }
        }
    }

    // The title's start renames the downloaded voice files (NetworkTitle.Start); at the next start they carry their names.
    [Fact]
    public void VoiceFilesRenamedAtTheFirstStartKeepTheirNamesAtTheNext()
    {
        EngineRun.Start();
        EngineRun.Global();
        string pack = GlobalData.rootDataPath + "Voice/Voice00";
        Directory.CreateDirectory(pack);
        File.WriteAllBytes(Path.Combine(pack, "hello.ogg"), new byte[1]);
        try
        {
            GlobalMusicManager.InitVoice();
            GlobalMusicManager.InitVoice();
            Assert.Equal(new[] { "Voice00_00.ogg" }, Array.ConvertAll(Directory.GetFiles(pack), Path.GetFileName));
        }
        finally { GlobalMusicManager.voiceRootPath = null; }
    }

    [Fact]
    public void RefusedLogOutKeepsTheAccount()
    {
        GameObject option = OptionScreen();
        string actions = j.PaneLoader.ShowForm(9891), flag = j.PaneLoader.ShowForm(9931);

        option.SendMessage("Recv_sendLogOutDevice", "<r><" + actions + ">0</" + actions + "><" + flag + ">1</" + flag + "></r>");

        Assert.Equal(PlayHeartManager.LOGIN_TYPE.FACEBOOK, GlobalData.PHM.loginType);
    }
}
