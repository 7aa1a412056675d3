// Stand-in for the game server's ranking list (DataProtocol.ProcessDatabase(recv, error), DataProtocol.cs:1865): the
// command and the session key only. RankBox.Recv_sendReqRankList (RankBox.cs:432) reads the result and error code,
// the player's rank text per tab (s140493 + tab) and four groups of entries (s9938, s140508, s140515, s140522),
// each entry's values in plain child elements (RankBox.RankParseNode). My room's message counts are the same request (MyRoom.cs). The groups come from the world's ranking
// (the first group) and rankingGroups (the others); the player's rank is the player's row in each group.
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class Ranking
    {
        static readonly int[] Groups = { 9938, 140508, 140522, 140515 };
        static readonly string[] GroupNames = { null, "friends", "photo", "weekly" };

        public static readonly Reply List = new Reply(j.PaneLoader.ShowForm(15640),
            new[] { j.PaneLoader.ShowForm(8494), j.PaneLoader.ShowForm(12879) }, Reply.Join(Answer, MyRoom.MessageCount));

        static object Answer(Request request, World world)
        {
            var reply = Reply.Xml(Reply.Node(9891, 1), Reply.Node(9931, 0));
            string me = world.Player["uid"].ToString();
            for (int tab = 0; tab < Groups.Length; tab++)
            {
                JsonArray rows = GroupNames[tab] == null ? world.List("ranking") : world.Section("rankingGroups")[GroupNames[tab]].AsArray();
                var mine = rows.Select(r => r.AsObject()).FirstOrDefault(r => r["uid"].ToString() == me);
                reply.Add(new XElement(j.PaneLoader.ShowForm(140493) + tab, mine == null ? "" : mine["rank"].ToString()));
                reply.Add(Reply.Node(Groups[tab], rows.Select(r => Entry(r.AsObject()))));
            }
            return reply;
        }

        static XElement Entry(JsonObject row)
        {
            return new XElement("entry", new XElement("uid", row["uid"].ToString()), new XElement("nick", row["nickname"].ToString()),
                new XElement("level", row["level"].ToString()), new XElement("score", row["score"].ToString()));
        }
    }
}
