// Stand-in for the game server's gacha: the draw list (GotchaBox.Start → DataProtocol.RegisterDialog(int), field
// s15477 = 409; read by GotchaBox.Recv_sendReqGotcha) and the item-use request that a draw and the costume buy send
// (DataProtocol.AttachSolution(int, int, string, string); read by GotchaBox.Recv_sendUseInventory and
// Recv_sendUseInventory_Cookie). The shops' buys send the same request (ItemShop.cs), so this one reply answers
// them all: a type of 1002 is the gacha's, the others are the shops' buys.
// The world's "gacha" section holds the prices (stars, and rubies, which the client keeps as its cash), the three lists (dragon, costume, toy) and the items the next draws give.
// Replies with few fields also name the session key and command that every request carries (s12879, s8494), so that they outrank a reply naming only those two.
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class Gacha
    {
        const string DrawToken = "50003753";

        public static readonly Reply List = new Reply(j.PaneLoader.ShowForm(15640), new[] { j.PaneLoader.ShowForm(12879), j.PaneLoader.ShowForm(8494), j.PaneLoader.ShowForm(15477), j.PaneLoader.ShowForm(13557), j.PaneLoader.ShowForm(13564), j.PaneLoader.ShowForm(13619) }, AnswerList);

        public static readonly Reply UseItem = new Reply(j.PaneLoader.ShowForm(15640),
            new[] { j.PaneLoader.ShowForm(11085), j.PaneLoader.ShowForm(14218), j.PaneLoader.ShowForm(14433), j.PaneLoader.ShowForm(14444) },
            AnswerUseItem);

        static object AnswerList(Request request, World world)
        {
            JsonObject gacha = world.Section("gacha");
            return Reply.Xml(
                new XElement("dragon", Rows(gacha["dragon"])),
                new XElement("costume", Rows(gacha["costume"])),
                new XElement("toy", Rows(gacha["toy"])),
                Reply.Node(2372, (int)gacha["starPrice"]));
        }

        static object[] Rows(JsonNode list)
        {
            return list.AsArray().Select(i => (object)new XElement("item",
                Reply.Node(11085, (int)i["id"]), Reply.Node(15405, (string)i["name"]), Reply.Node(51459, (int)i["period"]),
                i["price"] == null ? null : Reply.Node(51543, (int)i["price"]))).ToArray();
        }

        static object AnswerUseItem(Request request, World world)
        {
            if (request[j.PaneLoader.ShowForm(11085)] != "1002") return ItemShop.AnswerBuy(request, world);
            JsonObject gacha = world.Section("gacha"), money = world.Section("money");
            int price = int.Parse(request[j.PaneLoader.ShowForm(14218)]);
            string token = request[j.PaneLoader.ShowForm(14433)];
            JsonObject item;
            if (token == DrawToken)
            {
                JsonArray draws = gacha["draws"].AsArray();
                int next = (int)gacha["next"];
                gacha["next"] = next + 1;
                int id = (int)draws[next % draws.Count];
                item = new[] { "dragon", "costume", "toy" }.SelectMany(l => gacha[l].AsArray()).First(i => (int)i["id"] == id).AsObject();
                string currency = price == (int)gacha["rubyPrice"] ? "rubies" : "stars";
                money[currency] = (int)money[currency] - price;
            }
            else
            {
                item = gacha["costume"].AsArray().First(i => i["id"].ToString() == token).AsObject();
                money["cookies"] = (int)money["cookies"] - price;
            }
            world.List("items").Add(new JsonObject { ["id"] = (int)item["id"], ["count"] = 1, ["worn"] = false });
            return Reply.Xml(Reply.Node(9891, 1002), Reply.Node(9931, 0), Reply.Node(11085, (int)item["id"]),
                             Reply.Node(14329, (string)item["name"]), Reply.Node(51459, (int)item["period"]),
                             Reply.Node(52813, (int)money["stars"]), Reply.Node(28295, (int)money["rubies"]));
        }
    }
}
