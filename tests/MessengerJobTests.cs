// messenger job: from my room (whose friend list reply the messenger reads) into the messenger against the
// game server's stand-in, played with the host's actions.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MessengerJobTests
{
    /// <summary>
    /// Passes a null setup, which the `setup?.Invoke()` in the other overload then skips.
    /// </summary>
    static string Play(GameServer.Server server, params string[] actions) { return Play(server, null, actions); }

    /// <summary>The setup runs in the messenger before the actions (what an earlier reply would have set).</summary>
    static string Play(GameServer.Server server, Action setup, params string[] actions)
    {
        // Set before EngineRun.Start so the run's requests reach this server; the finally block
        // clears it again so the next test does not inherit it.
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(2);
        // Saved because the test overwrites both with "k" and "1001"; the finally block restores
        // them even if an action throws.
        string session = GlobalData.sessionKey, uid = GlobalData.myAccountInfo.idPosition;
        GlobalData.sessionKey = "k";
        GlobalData.myAccountInfo.idPosition = "1001";
        var output = new StringWriter();
        try
        {
            // My room runs for 60 frames before the messenger scene replaces it.
            Application.LoadLevel("MyRoom");
            EngineRun.Frames(60);
            Application.LoadLevel("m03.MessengerScene");
            // Runs after the messenger scene is loaded and before the first action's frame.
            setup?.Invoke();
            // The first Actions argument is the sum of every "wait N" plus one. For example, "wait
            // 100", "wait 40" and "wait 40" give 181. A wait whose count is not a number makes
            // int.Parse throw here.
            new Actions(actions.Where(a => a.StartsWith("wait ")).Sum(a => int.Parse(a.Substring(5))) + 1, output).Run(actions);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
            GlobalData.sessionKey = session;
            GlobalData.myAccountInfo.idPosition = uid;
        }
        return output.ToString();
    }

    /// <summary>
    /// Looks the object up again on every access, so it reads whichever messenger the last Play
    /// left in the scene.
    /// </summary>
    static Messenger Messenger { get { return GameObject.Find(global::Messenger.Name).GetComponent<Messenger>(); } }

    [Fact]
    public void FriendsRequestsRefusalMessagesAndSearchGoThroughTheWorld()
    {
        using (var server = GameServer.Server.Start(0))
        {
            // The MID tab shows friends and the BOT tab shows requests. The script kicks request
            // row 1, messages friend row 0, and searches for "zed".
            string shown = Play(server, "wait 100", "send s75012 ControlMenu spr_MID_CHECK", "wait 40", "show FriendListGrid", "send s75012 ControlMenu spr_BOT_CHECK", "wait 40", "show FriendListGrid",
                "send FriendListGrid/1 OnItemButton KickButton_UI", "wait 60", "show FriendListGrid",
                "send s75012 ControlMenu spr_MID_CHECK", "wait 40", "send FriendListGrid/0 OnItemButton MessageButton_UI",
                "send s75012 OnApplicationFocus", "wait 20", "type LABEL_SEARCH See you at eight", "send s75012 ControlMenu BTN_SEND", "wait 20",
                "send s75012 ControlMenu spr_sendbtn", "wait 40", "type ADD_FRIND_TEXT zed", "send s75012 SearchFriend", "wait 20", "show FriendListGrid");

            // Keeps only the indented row lines that "show" writes, trimmed, in output order.
            string[] rows = shown.Split('\n').Where(l => l.StartsWith("  FriendListGrid/")).Select(l => l.Trim()).ToArray();
            // In order, the friends tab gives Tobi and Rena, and the requests tab gives Kai and
            // Luz. After the kick on row 1, only Kai is left. The search shows Zed.
            Assert.Equal(new[] { "FriendListGrid/0  label \"Tobi\"", "FriendListGrid/1  label \"Rena\"", "FriendListGrid/0  label \"Kai\"", "FriendListGrid/1  label \"Luz\"",
                                 "FriendListGrid/0  label \"Kai\"", "FriendListGrid/0  label \"Zed\"" }, rows);
            // Keyed by friend row 0's uid, 2001. The buffer holds the earlier message, then the
            // one typed and sent here.
            Assert.Equal(new[] { "One more round tonight?", "See you at eight" }, Messenger.messagePacks["2001"].buffer.Take(2).Select(m => m.nameEnabled));
            var messages = server.World.List("messages").Select(m => m["to"] + ":" + m["text"]).ToArray();
            // The sent text reaches the world addressed to 2001, after the message the world
            // already held for 2002.
            Assert.Equal(new[] { "2002:Nice score on the new song!", "2001:See you at eight" }, messages);
            // Luz, the refused request, is gone from the world.
            Assert.Equal(new[] { "Kai" }, server.World.List("friendRequests").Select(f => f["nickname"].ToString()));
        }
    }

    [Fact]
    public void AcceptingARequestNeedsAHeart()
    {
        using (var server = GameServer.Server.Start(0))
        {
            var log = new StringWriter();
            server.Log = log;
            // Opens the requests tab, taps row 0's cancel button, then confirms with BTN_OK.
            string[] accept = { "wait 100", "send s75012 ControlMenu spr_BOT_CHECK", "wait 40", "send FriendListGrid/0 OnItemButton CancelButton_UI", "send s75012 BtnProc_AddFriend BTN_OK", "wait 40" };
            Play(server, accept);
            // With no hearts set, the accept sends no friend-state request.
            Assert.DoesNotContain("Messenger.FriendState", log.ToString());

            // The hearts as the money reply gives them (PlayHeartManager.ApplyMoneyNode).
            string shown = Play(server, () => GlobalData.PHM.baseHeart = 5, accept.Concat(new[] { "send s75012 ControlMenu spr_MID_CHECK", "wait 40", "show FriendListGrid" }).ToArray());
            // Kai now shows as the third friend row, after Tobi and Rena.
            Assert.Contains("FriendListGrid/2  label \"Kai\"", shown);
            Assert.Equal(new[] { "Luz" }, server.World.List("friendRequests").Select(f => f["nickname"].ToString()));
        }
    }

    [Fact]
    public void BlankOrForbiddenMessageSendsNothing()
    {
        using (var server = GameServer.Server.Start(0))
        {
            var log = new StringWriter();
            server.Log = log;
            // The setup adds "darn" to the forbidden words. The first message is only spaces, and
            // the second one contains "darn".
            string shown = Play(server, () => GlobalData.prohibitionWords.Add("darn"), "wait 100", "send s75012 ControlMenu spr_MID_CHECK", "wait 40", "send FriendListGrid/0 OnItemButton MessageButton_UI",
                             "type LABEL_SEARCH  ", "send s75012 ControlMenu BTN_SEND", "wait 20", "show", "type LABEL_SEARCH you darn cheat", "send s75012 ControlMenu BTN_SEND", "wait 5", "show");
            // parts[0] is the output up to the forbidden message's echo, and parts[1] is the
            // output after it.
            string[] parts = shown.Split("] type LABEL_SEARCH you darn cheat");
            // The blank message raises no ShortSpace label, but the forbidden one does.
            Assert.DoesNotContain("label \"ShortSpace\"", parts[0]);
            Assert.Contains("label \"ShortSpace\"", parts[1]);
            Assert.DoesNotContain("Messenger.Send", log.ToString());
            // Neither attempt adds to the world's messages.
            Assert.Equal(2, server.World.List("messages").Count);
        }
    }

    [Fact]
    public void AddFriendAfterPlayReachesTheWorld()
    {
        using (var server = GameServer.Server.Start(0))
        {
            // Same start as Play, without my room or the messenger. MenuControlText carries the
            // uid to request.
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            EngineRun.Start();
            Application.LoadLevel(Scenes.First);
            EngineRun.Frames(2);
            string session = GlobalData.sessionKey;
            GlobalData.sessionKey = "k";
            GlobalData.myAccountInfo.MenuControlText = "2005";
            try
            {
                AddFriend add = new GameObject("AddFriend").AddComponent<AddFriend>();
                // One frame lets the new component's Start run before the call.
                EngineRun.Frames(1);
                add.CallAddFriend();
                EngineRun.Frames(10);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", null);
                GlobalData.sessionKey = session;
            }
            // The reply adds 2005 to the account's MenuCategory, and the world records exactly
            // that one sent request.
            Assert.Contains("2005", GlobalData.myAccountInfo.MenuCategory);
            Assert.Equal(new[] { "2005" }, server.World.List("sentRequests").Select(u => u["uid"].ToString()));
        }
    }
}
