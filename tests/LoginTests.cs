using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The log-in at the title ("Main1", NetworkTitle) against the game server's stand-in, from the start: the password
// log-in into my room, a wrong password, an account without a profile and a sign-in service.
public class LoginTests
{
    static void Send(string method, object arg) { GameObject.Find("NetworkTitle").SendMessage(method, arg); }

    static void Tap(string button) { Send("BtnProcess", new GameObject(button)); }

    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

    /// <summary>From the logo through the download to the log-in scene and its buttons.</summary>
    static void ToLogInButtons(GameServer.Server server)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
        EngineRun.ToLogInScene();
        GlobalData.ResultTextLoad.dicLabelInfo[TextDescInfo.MSG_GateWaitShow] = "welcome " + j.PaneLoader.ShowForm(23145);
        EngineRun.Frames(200);
    }

    /// <summary>The log-in buttons, then the password log-in: the first request goes without a password, and the reply
    /// asks for one.</summary>
    static void ToPasswordLogin(GameServer.Server server)
    {
        ToLogInButtons(server);
        Tap("Btn_PassLogin");
        EngineRun.Frames(40);
    }

    static void WithServer(Action<GameServer.Server, StringWriter> run)
    {
        TextLoad kept = GlobalData.ResultTextLoad;
        try { EngineRun.WithServer(run); }
        finally { GlobalData.ResultTextLoad = kept; }
    }

    [Fact]
    public void PasswordLogInAfterAWrongOneActivatesThisDeviceAndEntersMyRoomWithTheAccountsData()
    {
        WithServer((server, log) =>
        {
            ToPasswordLogin(server);
            Assert.Contains("-> 200 Login.LogIn", log.ToString());

            Send("InputPassLogin", FileHashUtil.Md5Sum("wrong"));
            EngineRun.Frames(10);
            Assert.Equal("The password does not match an account.", Label("IlhDBQ=="));

            Send("InputPassLogin", FileHashUtil.Md5Sum("dance123"));
            EngineRun.Frames(10);
            Tap("Btn_ActiveDevice");
            EngineRun.Frames(10);
            Assert.Equal("welcome Mira", Label("ctrolLogin_Dynamic_01_Text"));
            EngineRun.Frames(120);

            Assert.Equal("MyRoom", EngineRun.Loaded.SkipWhile(s => s != "Main1").Skip(1).First());
            Assert.Equal("Mira", GlobalData.myAccountInfo.nameEnabled);
            Assert.Equal("1001", GlobalData.myAccountInfo.idPosition);
            Assert.Equal(12, GlobalData.myAccountInfo.level);
            Assert.Equal(3400, GlobalData.myAccountInfo.exp);
        });
    }

    [Fact]
    public void AccountWithoutAProfileGoesToInputProfile()
    {
        WithServer((server, log) =>
        {
            ToPasswordLogin(server);
            Send("InputPassLogin", FileHashUtil.Md5Sum("start123"));
            EngineRun.Frames(10);
            Tap("Btn_ActiveDevice");
            EngineRun.Frames(30);

            Assert.Equal("InputProfile", EngineRun.Loaded.SkipWhile(s => s != "Main1").Skip(1).First());
            Assert.DoesNotContain("Login.UserData", log.ToString());
        });
    }

    // The NEXON log-in off Android gives the log-in choices back, and the password log-in tapped next is sent.
    [Fact]
    public void NexonLogInOffAndroidLeavesThePasswordLogInWorking()
    {
        WithServer((server, log) =>
        {
            ToLogInButtons(server);
            Tap("Btn_NexonLogin");
            EngineRun.Frames(60);
            Tap("Btn_PassLogin");
            EngineRun.Frames(40);

            Assert.Contains("-> 200 Login.LogIn", log.ToString());
        });
    }

    // The guest's account data for a device that no account holds: the server's "null" id leaves the player without
    // an account, so the profile input follows.
    [Fact]
    public void GuestWhoseDeviceHoldsNoAccountGoesToInputProfile()
    {
        WithServer((server, log) =>
        {
            ToLogInButtons(server);
            GlobalData.myAccountInfo.idPosition = GlobalData.myAccountInfo.nameEnabled = string.Empty;
            Send("GuestLogin", null);
            EngineRun.Frames(30);

            Assert.Contains("Login.AccountData", log.ToString());
            Assert.Equal("InputProfile", EngineRun.Loaded.SkipWhile(s => s != "Main1").Skip(1).First());
        });
    }

    [Fact]
    public void SignInServiceThatSignsNobodyInLeavesTheLogInButtonsAndSendsNothing()
    {
        WithServer((server, log) =>
        {
            ToPasswordLogin(server);
            int requests = log.ToString().Split('\n').Length;
            Tap("Btn_FacebookLogin");
            EngineRun.Frames(30);

            Assert.False(SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.IsLogin());
            Assert.True(GameObject.Find("RegSend").activeSelf);
            Assert.Equal(requests, log.ToString().Split('\n').Length);
            Assert.Equal("Main1", Application.loadedLevelName);
        });
    }
}
