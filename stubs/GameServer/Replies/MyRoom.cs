// Stand-in for the game server's my-room replies, from the world's gifts, friends, messages, profiles and its "myRoom"
// section (recommended and favourite uids, today's couple with its portrait image, news rows, billboard messages):
// - the gift list (NetworkMyroom.RequestStar, NetworkMyroom.cs:378, sent by DataProtocol.cs:1393): the player's gifts as
//   the "item" rows that NetworkMyroom.Recv_sendReqPack (NetworkMyroom.ListReplies.cs:76) reads; each becomes an icon in the room;
// - the recommended users (NetworkMyroom.MatchUserRequestLast and TodayCPL.RecommandCPL send the same fields,
//   DataProtocol.FormatNode(string, int) and SplitMemory; their retries DataProtocol.FreeControl): one reply carries the
//   "npc" rows of NetworkMyroom.ParsingMatchUser and the couple's "UID" that TodayCPL.Recv_sendReqRecommended reads;
// - the favourites (DataProtocol.FormatNode(int), value 0; 1 and 2 are the interest lists, answered empty);
// - the news page (ShowNEWS.cs:1004, DataProtocol.FormatResource with event id 0): "news" rows;
// - the billboard (BilboardManager.cs:62, DataProtocol.UpdateDeployment): its messages under s14329;
// - joined into others' replies that share the request's field names: the friend list and message counts
//   (RequestFriendList, into Login.UserData and Ranking.List), the couple's record and portrait name (TodayCPL, into
//   Login.UserData and Login.Portrait, for a member asked).
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class MyRoom
    {
        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        public static readonly Reply GiftIcons = new Reply(F(15640), new[] { F(13725), F(9945), F(8489), F(2383) }, Gifts);
        public static readonly Reply Recommended = new Reply(F(15640), new[] { F(12879), F(8494), F(12886), F(8489) }, AnswerRecommended);
        public static readonly Reply RecommendedAgain = new Reply(F(15640), new[] { F(12879), F(8494), F(14186), F(8489) }, AnswerRecommended);
        public static readonly Reply Favorites = new Reply(F(15640), new[] { F(12879), F(8494), F(2383) }, AnswerFavorites);
        public static readonly Reply News = new Reply(F(15640),
            new[] { F(12879), F(8494), F(15147), F(15154), F(15161), F(15168), F(13557), F(13564), F(13619) }, AnswerNews);
        /// <summary>The couple's portrait file (TodayCPL.DownloadPortraitFromServer, DataProtocol.ToggleDialog(string, string)
        /// builds the path s14115 + file name).</summary>
        public static readonly Reply PortraitFile = new Reply(F(14115) + "*", null, AnswerPortraitFile);
        public static readonly Reply Billboard = new Reply(F(15640), new[] { F(12879), F(8494), F(14546), F(13557), F(13564) }, AnswerBillboard);

        static JsonObject Room(World world) { return world.Section("myRoom"); }

        static object Gifts(Request request, World world)
        {
            return Reply.Xml(world.List("gifts").Select(g => new XElement("item",
                new XElement("itemIndex", (int)g["id"]), new XElement("send_d", (int)g["from"]), new XElement("icon_no", 0),
                new XElement("icon_param", (int)g["count"]), new XElement("sPortrait", string.Empty), new XElement("childLock", 0))));
        }

        static XElement Ok() { return Reply.Xml(Reply.Node(9891, 1), Reply.Node(9931, 0)); }

        static XElement[] Users(World world, string list)
        {
            return Room(world)[list].AsArray().Select(uid => Profile.Member(world, uid.ToString())).Where(m => m != null).Select(m => new XElement("npc",
                new XElement("strCode", m["uid"].ToString()), new XElement("name", (string)m["nickname"]),
                new XElement("sex", m["gender"]?.ToString() ?? ""), new XElement("portrait", string.Empty))).ToArray();
        }

        static object AnswerRecommended(Request request, World world)
        {
            XElement reply = Ok();
            reply.Add(new XElement("UID", Room(world)["couple"]["uid"].ToString()), Users(world, "recommended"));
            return reply;
        }

        static object AnswerFavorites(Request request, World world)
        {
            return Reply.Xml(request[F(2383)] == "0" ? Users(world, "favorites") : new XElement[0]);
        }

        static object AnswerNews(Request request, World world)
        {
            if (request[F(15147)] != "0") return null;
            return Reply.Xml(Room(world)["news"].AsArray().Select(n => new XElement("news",
                n.AsObject().Select(field => new XElement(field.Key, field.Value.ToString())))));
        }

        static object AnswerPortraitFile(Request request, World world)
        {
            JsonObject couple = Room(world)["couple"].AsObject();
            return request.Path == F(14115) + couple["portrait"] ? System.Convert.FromBase64String(couple["image"].ToString()) : null;
        }

        static object AnswerBillboard(Request request, World world)
        {
            return Reply.Xml(Room(world)["billboard"].AsArray().Select(m => Reply.Node(14329, m.ToString())));
        }

        /// <summary>The unread messages and pending friend requests (RequestFriendList.Recv_sendReqMessageCount); the
        /// ranking list is the same request (Ranking.List).</summary>
        internal static object MessageCount(Request request, World world)
        {
            string me = world.Player["uid"].ToString();
            int unread = world.List("messages").Count(m => m["to"].ToString() == me && !(bool)m["read"]);
            return Reply.Xml(new XElement("NOREAD", unread), new XElement("PENDING", world.List("friendRequests").Count));
        }

        /// <summary>Today's couple's record as TodayCPL.Recv_sendReqMatchUserInfo reads it (every node required); nothing
        /// for other members, whose friend list the same request asks (Login.UserData).</summary>
        internal static object Member(Request request, World world)
        {
            JsonObject couple = Room(world)["couple"].AsObject();
            JsonObject member = Profile.Member(world, request[F(13725)]);
            if (member == null || couple["uid"].ToString() != request[F(13725)]) return Reply.Xml();
            XElement reply = Ok();
            reply.Add(new XElement("Dialog", (string)member["nickname"]), new XElement("age", couple["age"].ToString()),
                new XElement("child_filter", member["gender"].ToString()), new XElement("lieu_name_v", string.Empty),
                new[] { "save_boys", "save_girls", "query_before_lat", "query_before_lon", "instance", "grantee", "config", "reason_map",
                        "country", "pets", "query_before_node" }.Select(name => new XElement(name, 0)),
                new[] { "query_before_scene", "last_color", "last_window", "query_after" }.Select(name => new XElement(name, string.Empty)));
            return reply;
        }

        /// <summary>The name of a member's portrait file (TodayCPL.Recv_sendReqPortraitName); the log-in's portrait check
        /// sends the same fields with no member (Login.Portrait). Another member has none here: nothing is added, and the
        /// status is that of song select's records (SongSelect.Records), which ask with the same fields.</summary>
        internal static object PortraitName(Request request, World world)
        {
            JsonObject couple = Room(world)["couple"].AsObject();
            if (couple["uid"].ToString() != request[F(13725)]) return null;
            XElement reply = Ok();
            reply.Add(new XElement("Portrait", couple["portrait"].ToString()));
            return reply;
        }
    }
}
