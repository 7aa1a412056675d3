// Stand-in for the game server's profile replies. A member's profile (the user data request,
// DataProtocol.ShowForm(string, int, string, string, ...), DataProtocol.cs:687) is answered with the elements that
// ProfileBox.Recv_sendReqUserData (ProfileBox.ReplyAndButtons.cs:12) reads, from the member's entry in the world's "profiles"
// (the player's from its account). A friend request (GlobalData.RequestNotice -> DataProtocol.ToggleDialog,
// DataProtocol.cs:1200) is kept in the member's "friendRequests" and answered with what
// ProfileBox.Recv_sendUpFriendState (ProfileBox.FriendAndHearts.cs:241) takes for success; a uid that no member has gets the
// server's text (CHAR_INFORM), which the handler shows as its message.
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class Profile
    {
        const int Success = 100, FriendRequested = 51;

        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        public static readonly Reply UserData = new Reply(F(15640), new[] { F(8494), F(12879), F(13725), F(13752), F(13766), F(12886), F(13557) }, AnswerUserData);
        public static readonly Reply FriendRequest = new Reply(null, new[] { F(8494), F(12879), F(13725), F(2383), F(14151), F(14168) }, AnswerFriendRequest);

        /// <summary>The member of this uid: its "profiles" entry, or the player's account with its profile.</summary>
        internal static JsonObject Member(World world, string uid)
        {
            JsonObject member = world.List("profiles").Select(p => p.AsObject()).FirstOrDefault(p => p["uid"].ToString() == uid);
            if (member != null || uid != world.Player["uid"].ToString()) return member;
            JsonObject profile = world.Player["profile"]?.AsObject();
            return new JsonObject
            {
                ["uid"] = world.Player["uid"].DeepClone(), ["nickname"] = world.Player["nickname"].DeepClone(),
                ["level"] = profile?["level"]?.DeepClone(), ["exp"] = profile?["exp"]?.DeepClone(),
                ["gender"] = profile?["gender"]?.DeepClone(), ["message"] = profile?["message"]?.DeepClone(),
            };
        }

        static object AnswerUserData(Request request, World world)
        {
            JsonObject m = Member(world, request[F(13725)]);
            if (m == null) return Reply.Xml(new XElement("Result", 0), new XElement("REQ", 0));
            return Reply.Xml(new XElement("Result", Success), new XElement("REQ", 0), new XElement("UID", m["uid"].ToString()),
                new XElement("ReleaseMQItemsTitle", (string)m["nickname"]), new XElement("UserImg", m["gender"]?.ToString() ?? ""),
                new XElement("UserTarget", (string)m["message"] ?? ""), new XElement("UserType", m["level"]?.ToString() ?? "1"),
                new XElement("AccountRank", m["exp"]?.ToString() ?? "0"),
                new[] { "BackgroundComment", "RandomMQ", "AccountIcon", "Accountproperty", "FemalePrimium_DC", "ClanDailyRatio_DC", "LVMaxPrimium_DC" }
                    .Select(n => new XElement(n, 0)));
        }

        static object AnswerFriendRequest(Request request, World world)
        {
            JsonObject m = Member(world, request[F(13725)]);
            if (m == null) return Reply.Xml(new XElement("COMMAND", 0), new XElement("RETURN", 1), new XElement("CHAR_INFORM", "No member has this number."));
            if (!(m["friendRequests"] is JsonArray requests)) m["friendRequests"] = requests = new JsonArray();
            requests.Add(world.Player["uid"].DeepClone());
            return Reply.Xml(new XElement("COMMAND", FriendRequested), new XElement("RETURN", 0));
        }
    }
}
