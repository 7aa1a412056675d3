// Stand-in for the game server's item shop replies (Item). The closet list (DataProtocol.CloseServer,
// DataProtocol.cs:1559 -> Item.Recv_sendReqInventory, Item.UnlockWindow.cs:17, and PlayHeartManager.Recv_sendReqInventory) sends
// the same fields as the event list, so Events.List carries its rows (Closet below): the world's items as "item" rows
// with their id in "code", and the balances. A buy (DataProtocol.AttachSolution, DataProtocol.cs:1607 ->
// Item.Recv_sendUseInventory2, Item.SubMenuTabs.cs:14, and CashShop.Recv_sendUseInventory, CashShop.cs:849) takes the price from
// the balance of its currency (1 stars, 2 rubies) and adds the item, or the hearts where it names a count; a price
// above that balance is refused. The buy goes to the log-in server (DataProtocol.cs:1622), where BuyOnLogIn hands it to
// the item-use answer (Gacha.UseItem). A pester (DataProtocol.FreeControl, DataProtocol.cs:1625, from Item.BtnProc_Pester,
// Item.UnlockWindow.cs:295 -> Item.Recv_sendPesterGift) goes to the log-in server too: it is kept in the world's "pesters" (the
// friend, the item) and its stars come off the balance; Status 0 answers it.
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class ItemShop
    {
        const int Stars = 1, Rubies = 2;

        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        public static readonly Reply BuyOnLogIn = new Reply(Login.Folder + F(15640),
            new[] { F(12879), F(8494), F(11085), F(14218), F(14433), F(14444), F(13557), F(13564) }, (r, w) => Gacha.UseItem.Answer(r, w));

        public static readonly Reply Pester = new Reply(Login.Folder + F(15640),
            new[] { F(12879), F(8494), F(11085), F(14218), F(14433), F(14444), F(14329), F(13557), F(13564) }, AnswerPester);

        static object AnswerPester(Request request, World world)
        {
            JsonObject money = world.Section("money");
            money["stars"] = (int)money["stars"] - int.Parse(request[F(14218)]);
            world.List("pesters").Add(new JsonObject { ["to"] = request[F(14444)], ["item"] = request[F(14329)] });
            // The profile's memo (ProfileBox.SendPresentMemo) sends the same field names: its handler reads Token too.
            return Reply.Xml(new XElement("Status", 0), new XElement("Token", 0));
        }

        /// <summary>The closet rows and the balances, as the closet list's handlers read them.</summary>
        public static object[] Closet(World world)
        {
            return world.List("items").Select(i => (object)new XElement("item", new XElement("code", i["id"].ToString()))).Concat(Money(world)).ToArray();
        }

        /// <summary>The balances under the names PlayHeartManager.ApplyMoneyNode reads.</summary>
        public static XElement[] Money(World world)
        {
            JsonObject money = world.Section("money");
            return new[] { Reply.Node(28278, (int)money["gold"]), Reply.Node(28295, (int)money["rubies"]), Reply.Node(28312, (int)money["hearts"]),
                           Reply.Node(52813, (int)money["stars"]) };
        }

        /// <summary>A buy: the gacha's item-use request is the same request, so Gacha.UseItem answers it through this.</summary>
        internal static object AnswerBuy(Request request, World world)
        {
            JsonObject money = world.Section("money");
            int.TryParse(request[F(11085)], out int currency);
            int.TryParse(request[F(14218)], out int price);
            string balance = currency == Stars ? "stars" : currency == Rubies ? "rubies" : null;
            if (balance != null && price > (int)money[balance])
                return Reply.Xml(Reply.Node(9891, 0), Reply.Node(9931, 0), Money(world));
            if (balance != null) money[balance] = (int)money[balance] - price;
            if (int.TryParse(request[F(14444)], out int hearts)) money["hearts"] = (int)money["hearts"] + hearts;
            else if (int.TryParse(request[F(14433)], out int id)) world.List("items").Add(new JsonObject { ["id"] = id, ["count"] = 1, ["worn"] = false });
            return Reply.Xml(Reply.Node(9891, 1), Reply.Node(9931, 1), Money(world));
        }
    }
}
