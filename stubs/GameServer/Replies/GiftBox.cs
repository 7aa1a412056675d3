// Stand-in for the game server's gift box: the list (PresentBox.Update → DataProtocol.JoinDomain(string, int, int,
// int, int, string, int); read by PresentBox.Recv_sendReqPack: one list node a tab, in the order gifts, lotto, notes,
// each row an s8489 node) and the accept (PresentBox.AcceptItem → DataProtocol.RegisterDialog(string) /
// BatchBuildBitmap; read by PresentBox.Recv_sendAcceptItem). The world's "gifts" hold all three kinds ("kind" gift,
// lotto or memo); an accepted one leaves them and its item goes into the player's items.
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class GiftBox
    {
        public static readonly Reply List = new Reply(j.PaneLoader.ShowForm(15640),
            new[] { j.PaneLoader.ShowForm(13725), j.PaneLoader.ShowForm(9945), j.PaneLoader.ShowForm(8489), j.PaneLoader.ShowForm(14280),
                    j.PaneLoader.ShowForm(14287), j.PaneLoader.ShowForm(2383) }, AnswerList);

        public static readonly Reply Accept = new Reply(j.PaneLoader.ShowForm(15640), new[] { j.PaneLoader.ShowForm(12879), j.PaneLoader.ShowForm(8494), j.PaneLoader.ShowForm(9945) }, AnswerAccept);

        static object AnswerList(Request request, World world)
        {
            return Reply.Xml(new[] { "gift", "lotto", "memo" }.Select(kind => new XElement(kind,
                world.List("gifts").Where(g => ((string)g["kind"] ?? "gift") == kind).Select(Row))));
        }

        static XElement Row(JsonNode g)
        {
            return Reply.Node(8489, Reply.Node(9945, (int)g["id"]), Reply.Node(14336, (int)g["from"]), Reply.Node(13065, (string)g["nickname"]),
                              Reply.Node(11085, (int)g["item"]), Reply.Node(14218, (int)g["count"]), Reply.Node(14656, (string)g["sent"]),
                              g["message"] == null ? null : Reply.Node(14329, (string)g["message"]));
        }

        static object AnswerAccept(Request request, World world)
        {
            JsonArray gifts = world.List("gifts");
            JsonNode gift = gifts.FirstOrDefault(g => g["id"].ToString() == request[j.PaneLoader.ShowForm(9945)]);
            if (gift == null) return Reply.Xml(Reply.Node(9891, 0), Reply.Node(9931, 0));
            gifts.Remove(gift);
            world.List("items").Add(new JsonObject { ["id"] = (int)gift["item"], ["count"] = (int)gift["count"], ["worn"] = false });
            return Reply.Xml(Reply.Node(9891, 1), Reply.Node(9931, 1), Reply.Node(11085, (int)gift["item"]), Reply.Node(14218, (int)gift["count"]),
                             Reply.Node(52813, (int)world.Section("money")["stars"]));
        }
    }
}
