// sign-up: a new account's profile entered on the profile scene (RegisterMember) against the server's
// stand-in: a taken nickname, then a free one that reaches my room, and its next log-in goes to my room; a picked
// birth date; the nickname and gender checks.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SignUpTests
{
    /// <summary>
    /// Name of the object that takes every button message the tests send, read once from ShowForm.
    /// </summary>
    static readonly string Member = j.PaneLoader.ShowForm(13885);

    /// <summary>
    /// Maps every TextDescInfo id to "text " plus its name, so a label's expected text follows from
    /// the id alone.
    /// </summary>
    internal static void Texts()
    {
        GlobalData.ResultTextLoad = new TextLoad { dicLabelInfo = new System.Collections.Generic.Dictionary<TextDescInfo, string>() };
        foreach (TextDescInfo id in Enum.GetValues(typeof(TextDescInfo))) GlobalData.ResultTextLoad.dicLabelInfo[id] = "text " + id;
    }

    /// <summary>
    /// Sends the method to the Member object with the named scene object as argument, as a button
    /// press passes itself; without a name the argument is null.
    /// </summary>
    static void Send(string method, string arg = null)
    {
        GameObject.Find(Member).SendMessage(method, arg == null ? null : GameObject.Find(arg));
    }

    /// <summary>Types into the scene's nickname field (the registry's input, whose label is confirm_Text).</summary>
    static void Type(string nickname) { GameObject.Find("confirm_input").GetComponents<UIInput>().Single().text = nickname; }

    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

    /// <summary>
    /// The text table is filled before the first scene loads, so the profile scene's labels read
    /// it; three frames after each load let the scenes start.
    /// </summary>
    static void InputProfile()
    {
        EngineRun.Start();
        Texts();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(3);
        Application.LoadLevel("InputProfile");
        EngineRun.Frames(3);
    }

    /// <summary>From the logo to the title again and the password log-in there (its popup sends the password's MD5).</summary>
    static void LogIn(string password)
    {
        EngineRun.ToLogInScene();
        EngineRun.Frames(200);
        GameObject title = GameObject.Find("NetworkTitle");
        title.SendMessage("BtnProcess", new GameObject("Btn_PassLogin"));
        EngineRun.Frames(40);
        title.SendMessage("InputPassLogin", FileHashUtil.Md5Sum(password));
        EngineRun.Frames(10);
        title.SendMessage("BtnProcess", new GameObject("Btn_ActiveDevice"));
        EngineRun.Frames(150);
    }

    [Fact]
    public void NewAccountTakesAFreeNicknameAfterATakenOneReachesMyRoomAndLogsInThereNext()
    {
        using (var server = GameServer.Server.Start(0))
        {
            // The server's address goes into GAME_SERVER and the three URIs before any scene
            // loads, so the scenes' requests reach it.
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            GlobalData.mainSvrURI = GlobalData.resourceSvrURI = server.Address;
            GlobalData.loginSvrURI = server.Address + GameServer.Replies.Login.Folder;
            try
            {
                InputProfile();
                Type("Mira");
                Send("SelectGender", "gender_Boy");
                Send("RegionBtnProc", "regionSelect_Region3");
                Send("BasicInfoFinish");
                Send("FinishBtnProc");
                EngineRun.Frames(4);
                // The first nickname is already held by an account in the world, so the
                // registration is refused, LockID is shown and the overlap text appears.
                Assert.True(GameObject.Find("LockID").activeSelf);
                Assert.Equal("text " + TextDescInfo.ELanguageTable_INDEX_WRONG_NICKNAME_OVERLAP, Label("ReInput_text"));

                Type("Nova");
                Send("BasicInfoFinish");
                Send("FinishBtnProc");
                // The second nickname is free; the frames cover the registration reply and the
                // load of MyRoom.
                EngineRun.Frames(120);

                Assert.Contains("MyRoom", EngineRun.Loaded);
                // Only exceptions raised inside RegisterMember fail the test; others from the
                // scenes are let through.
                Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("RegisterMember"));
                var account = server.World.List("accounts").Select(a => a.AsObject()).Single(a => (string)a["nickname"] == "Nova");
                // gender_Boy is stored as "Male" and the third region button as "2".
                Assert.Equal("Male", (string)account["profile"]["gender"]);
                Assert.Equal("2", (string)account["profile"]["region"]);
                Assert.Equal("Nova", GlobalData._localPlayerData._nickName);

                LogIn("start123");
                // Loaded is not cleared, so the check takes the first scene after the first
                // "Main1", which must be MyRoom for the stored account's log-in.
                Assert.Equal("MyRoom", EngineRun.Loaded.SkipWhile(s => s != "Main1").Skip(1).First());
                Assert.Equal("Nova", GlobalData.myAccountInfo.nameEnabled);
            }
            finally { Environment.SetEnvironmentVariable("GAME_SERVER", null); GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = null; }
        }
    }

    [Fact]
    public void PickedBirthDateShowsAsAgeAndSignAndGoesIntoTheUserDataRequest()
    {
        using (var server = GameServer.Server.Start(0))
        {
            GlobalData.mainSvrURI = GlobalData.resourceSvrURI = server.Address;
            GlobalData.loginSvrURI = server.Address + GameServer.Replies.Login.Folder;
            try
            {
                InputProfile();
                // The years text becomes "age " plus a table value and ", ", so the birthday
                // label's expected text can be built from the age and the sign's text.
                GlobalData.ResultTextLoad.dicLabelInfo[TextDescInfo.ELanguageTable_INDEX_REGISTER_YEARS] = "age " + j.PaneLoader.ShowForm(23145) + ", ";
                GameObject picker = GameObject.Find("BirthDate");
                picker.GetComponent<BirthDate>(); // the picker prefab carries its script, started before any button
                EngineRun.Frames(1);
                Send("BirthBtn");
                EngineRun.Frames(5);
                // Each picker column's position is this value less 200 per entry and 100 more;
                // with a 1920 by 1080 screen it is 1920 × 800 / 1080, about 1422.2.
                float rest = Math.Max(Screen.width, Screen.height) * 800f / Math.Min(Screen.width, Screen.height);
                // The year column counts from 1869, so 1995 is entry 126, at rest − 25200 − 100.
                GameObject.Find("birthCenter/birthYear").transform.localPosition = new Vector3(0, rest - (1995 - 1869) * 200 - 100, 0);
                GameObject.Find("birthCenter/birthMonth").transform.localPosition = new Vector3(0, rest - 7 * 200 - 100, 0);
                GameObject.Find("birthCenter/birthDay").transform.localPosition = new Vector3(0, rest - 25 * 200 - 100, 0);
                EngineRun.Frames(2);
                picker.SendMessage("BirthBtnOK");

                // The age is the server year less 1995, followed by the sign's text for the picked
                // date.
                Assert.Equal("age " + (GlobalData.GetServerTime().Year - 1995) + ", text " + TextDescInfo.ELanguageTable_INDEX_DRAGON, Label("birthday_text"));
                Type("Nova");
                Send("SelectGender", "gender_Boy");
                Send("BasicInfoFinish");
                Send("FinishBtnProc");
                EngineRun.Frames(60);
                var account = server.World.List("accounts").Select(a => a.AsObject()).Single(a => (string)a["nickname"] == "Nova");
                // The request carries the picked date as year-month-day with a two-digit month.
                Assert.Equal("1995-07-15", (string)account["profile"]["birthday"]);
            }
            finally { GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = null; }
        }
    }

    /// <summary>
    /// A one-letter nickname with a gender gets the short-nickname warning and the field is
    /// emptied; a valid nickname without a gender gets the gender warning and keeps the name.
    /// </summary>
    [Theory]
    [InlineData("M", true, TextDescInfo.ELanguageTable_INDEX_NICKNAME_SMALL, "")]
    [InlineData("Nova", false, TextDescInfo.ELanguageTable_INDEX_CHOOSE_GENDER, "Nova")]
    public void FinishShowsTheCodesWarningForAShortNicknameOrNoGender(string nickname, bool gender, TextDescInfo warning, string left)
    {
        InputProfile();
        Type(nickname);
        if (gender) Send("SelectGender", "gender_Boy");
        Send("BasicInfoFinish");

        Assert.Equal("text " + warning, Label("Window/AlertWnd_text"));
        Assert.Equal(left, Label("confirm_Text"));
        Assert.Equal(left, GameObject.Find("confirm_input").GetComponent<UIInput>().text);
        // Neither warning path raises an exception.
        Assert.Empty(Engine.Exceptions);
    }
}
