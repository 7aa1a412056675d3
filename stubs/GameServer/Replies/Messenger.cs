// Stand-in for the game server's messenger and friend replies. Every reply carries the result pair that
// NetworkAlertManager.CheckResponse reads (s9891 the success value, s9931 a number).
//   - the friend list (DataProtocol.cs:602, RequestFriendList and MessageNetworkManager.GetFriendListFromServer, both
//     read by RequestFriendList.Recv_ReqFriendList, RequestFriendList.FriendReplies.cs:13): the world's friends, then its requests
//     (a Request element), as the rows that RequestFriendList.FriendList_XmlParsing reads; my room and the messenger
//     read the same rows;
//   - a friend state change (DataProtocol.cs:1169, MessageNetworkManager.FriendManager and AddFriend.CallAddFriend):
//     a request to one who asked is an accept (the user moves from the requests to the friends), to anyone else a
//     request sent (kept in sentRequests); a cancel drops a request or a friend. AddFriend reads member_id and score;
//   - the nickname search (DataProtocol.cs:1504): the players of that nickname, as nick_id rows;
//   - the message list (DataProtocol.cs:1409): the messages to the player, as nick_id rows (userkey the sender);
//   - the delete of read messages (DataProtocol.cs:1464): the sender's messages to the player up to the id leave;
//   - a sent message (DataProtocol.cs:1446): kept in the world's messages.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class Messenger
    {
        static string F(int id) { return j.PaneLoader.ShowForm(id); }
        // The message list names its path: the gift list's reply (MyRoom.GiftIcons) names the same path and four of its fields.
        static readonly string Path = F(15640);

        public static readonly Reply FriendState = new Reply(null, new[] { F(12879), F(8494), F(13725), F(2383), F(14151) }, AnswerFriendState);
        public static readonly Reply Search = new Reply(null, new[] { F(12879), F(8494), F(13065) }, AnswerSearch);
        public static readonly Reply Messages = new Reply(Path, new[] { F(12879), F(8494), F(13725), F(9945), F(8489), F(2383), F(14271) }, AnswerMessages);
        public static readonly Reply DeleteRead = new Reply(null, new[] { F(12879), F(8494), F(14336), F(2383), F(8489), F(13557), F(13564) }, AnswerDeleteRead);
        public static readonly Reply Send = new Reply(null, new[] { F(12879), F(8494), F(14309), F(2383), F(14329), F(13557), F(13564) }, AnswerSend);

        /// <summary>A reply document with the success result first.</summary>
        static XElement Ok(params object[] content) { return Reply.Xml(Reply.Node(9891, 1), Reply.Node(9931, 0), content); }

        static string Uid(JsonNode user) { return user["uid"].ToString(); }

        /// <summary>The player's friend list: it sends the log-in's user-data field names, so Login.UserData carries it.</summary>
        internal static object FriendListAnswer(Request request, World world)
        {
            return Ok(world.List("friends").Select(f => new XElement("friend",
                          new XElement("UID", Uid(f)), new XElement("Name", f["nickname"].ToString()), new XElement("Level", (int)f["level"]))),
                      world.List("friendRequests").Select(f => new XElement("friend",
                          new XElement("UID", Uid(f)), new XElement("Name", f["nickname"].ToString()), new XElement("Level", (int)f["level"]),
                          new XElement("Request", 1))));
        }

        static JsonNode Take(JsonArray list, string uid)
        {
            JsonNode user = list.FirstOrDefault(u => Uid(u) == uid);
            if (user != null) list.Remove(user);
            return user;
        }

        static object AnswerFriendState(Request request, World world)
        {
            string uid = request[F(13725)];
            string action = request[F(14151)];
            if (action.StartsWith("friend_request", StringComparison.Ordinal))
            {
                JsonNode asked = Take(world.List("friendRequests"), uid);
                if (asked != null) world.List("friends").Add(new JsonObject { ["uid"] = asked["uid"].DeepClone(), ["nickname"] = asked["nickname"].DeepClone(), ["level"] = asked["level"].DeepClone(), ["online"] = false });
                else if (!world.List("sentRequests").Any(u => Uid(u) == uid)) world.List("sentRequests").Add(new JsonObject { ["uid"] = uid });
            }
            else if (action.StartsWith("friend_cancel", StringComparison.Ordinal))
            {
                if (Take(world.List("friendRequests"), uid) == null) Take(world.List("friends"), uid);
            }
            return Ok(new XElement("member_id", 1), new XElement("score", 0));
        }

        static object AnswerSearch(Request request, World world)
        {
            string nickname = request[F(13065)];
            return Ok(world.List("players").Where(p => string.Equals(p["nickname"].ToString(), nickname, StringComparison.OrdinalIgnoreCase))
                          .Select(p => new XElement("user", new XElement("nick_id", p["nickname"].ToString()), new XElement("userkey", Uid(p)))));
        }

        static string Nickname(World world, string uid)
        {
            JsonNode user = world.List("friends").Concat(world.List("friendRequests")).Concat(world.List("players")).FirstOrDefault(u => Uid(u) == uid);
            return user == null ? uid : user["nickname"].ToString();
        }

        static object AnswerMessages(Request request, World world)
        {
            string me = Uid(world.Player);
            return Ok(world.List("messages").Where(m => m["to"].ToString() == me).Select(m => new XElement("message",
                new XElement("nick_id", Nickname(world, m["from"].ToString())), new XElement("userkey", m["from"].ToString()),
                new XElement("infotext", m["text"].ToString()), new XElement("lines", m["sent"].ToString()), new XElement("m_id", (int)m["id"]))));
        }

        static object AnswerDeleteRead(Request request, World world)
        {
            string me = Uid(world.Player);
            string from = request[F(14336)];
            ulong upTo = request[F(9945)] == null ? ulong.MaxValue : ulong.Parse(request[F(9945)]);
            JsonArray messages = world.List("messages");
            foreach (JsonNode m in messages.Where(m => m["to"].ToString() == me && m["from"].ToString() == from && (ulong)(int)m["id"] <= upTo).ToList())
                messages.Remove(m);
            return Ok();
        }

        static object AnswerSend(Request request, World world)
        {
            JsonArray messages = world.List("messages");
            int id = messages.Count == 0 ? 1 : messages.Max(m => (int)m["id"]) + 1;
            messages.Add(new JsonObject
            {
                ["id"] = id, ["from"] = (int)world.Player["uid"], ["to"] = request[F(14309)], ["text"] = request[F(14329)],
                ["sent"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), ["read"] = false
            });
            return Ok();
        }
    }
}
