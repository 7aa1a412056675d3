// Stand-in for the game server's replies to song select (SelectMusic): the records of a member (DataProtocol.AttachSolution,
// DataProtocol.cs:1956; read by SelectMusic.Recv_sendReqScore / Recv_sendReqMyScore and ParsingPlayScore), the member's
// replay list (DataProtocol.EnableWindow(string, int, ...), DataProtocol.cs:1332; read by Recv_sendReqReplayData), the
// room owner's data (DataProtocol.ProcessDatabase(string, ...), DataProtocol.cs:719; read by
// SelectMusicNetworkManager.Recv_sendReqMatchUserInfo) and the week's top scores of a song (DataProtocol.DisableStub /
// JoinDevice, DataProtocol.cs:2434/2448; read by Recv_sendReqTopScore). Each passes NetworkAlertManager.CheckResponse
// (s9891, s9931). The records request sends the portrait check's field names and the room owner request the user
// data's: Login.cs joins these answers into its replies. The player's records are the world's "songs".
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    public static class SongSelect
    {
        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        public static readonly Reply Replays = new Reply(F(15640), new[] { F(12879), F(8494), F(13725), F(14203) }, AnswerReplays);
        public static readonly Reply TopScores = new Reply(F(15640), new[] { F(12879), F(8494), F(14203) }, AnswerTopScores);

        static XElement Checked(params object[] content)
        {
            return Reply.Xml(Reply.Node(9891, 1), Reply.Node(9931, 0), content);
        }

        /// <summary>The member's records, one a song played: song id, member, stars (the song's level) and best score. No
        /// member (my own room asks with none) is the session's account.</summary>
        public static object Records(Request request, World world)
        {
            string uid = request[F(13725)];
            JsonObject account = string.IsNullOrEmpty(uid) ? world.Account("device", request[F(12879)]) : world.Account("uid", uid);
            var songs = account == world.Player ? world.List("songs").Select(s => s.AsObject()).Where(s => (int)s["bestScore"] > 0) : Enumerable.Empty<JsonObject>();
            return Checked(songs.Select(s => new XElement("record", new XElement("mid", s["id"].ToString()), new XElement("uid", account["uid"].ToString()),
                new XElement("lastscore", s["level"].ToString()), new XElement("cc", s["bestScore"].ToString()))));
        }

        /// <summary>The room owner's data: the member's nickname from the world, the rest empty. No member (my own room asks
        /// with none) is the session's account; an account without a profile has no data.</summary>
        public static object RoomOwner(Request request, World world)
        {
            string uid = request[F(13725)];
            JsonObject m = string.IsNullOrEmpty(uid) ? world.Account("device", request[F(12879)])
                : uid == world.Player["uid"].ToString() ? world.Player : Profile.Member(world, uid);
            if (m == null || (m.ContainsKey("profile") && m["profile"] == null)) return Reply.Xml();
            string[] numbers = { "save_boys", "save_girls", "query_before_lat", "query_before_lon", "age", "instance", "grantee", "config",
                                 "reason_map", "country", "pets", "query_before_node" };
            string[] texts = { "child_filter", "query_before_scene", "last_color", "last_window", "query_after", "lieu_name_v" };
            return Checked(new XElement("Dialog", (string)m["nickname"]), numbers.Select(n => new XElement(n, 0)), texts.Select(n => new XElement(n, "")));
        }

        static object AnswerReplays(Request request, World world)
        {
            return Checked();
        }

        /// <summary>The week's top scores of the song: the world's first ranking group's rows.</summary>
        static object AnswerTopScores(Request request, World world)
        {
            return Checked(world.List("ranking").Select(r => new XElement("ranker", new XElement("uid", r["uid"].ToString()),
                new XElement("name", r["nickname"].ToString()), new XElement("code", request[F(14203)]), new XElement("score", r["score"].ToString()))));
        }
    }
}
