// profile job: a member's profile opened from my room, and friend surfing from it, against the server's
// stand-in. The profile's Awake and Start stop on table values (ProfileBox.Lifecycle.cs:62, :319), so its buttons act on what
// they leave; the member's friend list comes from the world; a member with none gets the code's empty-list text.
using System;
using UnityEngine;
using Xunit;

public class ProfileJobTests
{
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

    // The profile hands its member to the Surfing scene through myAccountInfo (ProfileBox.SurfingZzakMode) and loads it
    // additively; the player is signed in as the log-in leaves it.
    static void Surf(string uid, string nickname)
    {
        using (var server = GameServer.Server.Start(0))
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            try
            {
                EngineRun.Start();
                GlobalData.ResultTextLoad = new TextLoad { dicLabelInfo = new System.Collections.Generic.Dictionary<TextDescInfo, string>() };
                foreach (TextDescInfo id in Enum.GetValues(typeof(TextDescInfo))) GlobalData.ResultTextLoad.dicLabelInfo[id] = "text " + id;
                Application.LoadLevel(Scenes.First);
                EngineRun.Frames(3);
                GlobalData.sessionKey = "k";
                GlobalData.myAccountInfo.idPosition = "1001";
                GlobalData.myAccountInfo.targetUid = uid;
                GlobalData.myAccountInfo.rootHandler = nickname;
                Application.LoadLevelAdditive("Surfing");
                EngineRun.Frames(30);
            }
            finally { Environment.SetEnvironmentVariable("GAME_SERVER", null); }
        }
    }

    [Fact]
    public void SurfingAMembersFriendsFromTheirProfileListsTheWorldsFriends()
    {
        Surf("2001", "Tobi");

        Assert.Equal("Tobi" + "text " + TextDescInfo.FRIENDBOX_POST_SURFLIST, Label("label_UserID"));
        Assert.Equal("", Label("My_Portrait_label"));
    }

    [Fact]
    public void AMemberWithoutFriendsGetsTheEmptyListText()
    {
        Surf("2999", "Nobody");

        Assert.Equal("text " + TextDescInfo.FRIENDBOX_EMPTY, Label("My_Portrait_label"));
    }

    // The friend request button and the memo's OK with no text, sent to the profile as its buttons do: the request
    // reaches the world's profiles (Profile.FriendRequest), the memo stops at the code's warning before any request.
    [Fact]
    public void AProfilesFriendRequestReachesTheWorldAndAnEmptyMemoGetsTheWarning()
    {
        var log = new System.IO.StringWriter();
        using (var server = GameServer.Server.Start(0))
        {
            server.Log = log;
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            try
            {
                EngineRun.Start();
                Application.LoadLevel(Scenes.First);
                EngineRun.Frames(3);
                GlobalData.sessionKey = "k";
                Application.LoadLevelAdditive(j.PaneLoader.ShowForm(40672));
                EngineRun.Frames(2);
                GameObject box = GameObject.Find(j.PaneLoader.ShowForm(40672));

                box.SendMessage("BtnProc_AddFriend", new GameObject("친구"));
                EngineRun.Frames(30);
                box.SendMessage("SendPresentMemo", "");
                EngineRun.Frames(2);
            }
            finally { Environment.SetEnvironmentVariable("GAME_SERVER", null); }
        }

        Assert.Contains("-> 200 Profile.FriendRequest", log.ToString());
        Assert.Equal(TextDescInfo.MESSAGE_UNLEGAL_1.ToString(), Label("Popup_Mask/Popup_Info/Popup_Info_Text"));
    }
}
