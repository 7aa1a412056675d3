// Stand-in for the game server's cash shop replies (CashShop). Hearts and licences are bought through the
// item shop's buy reply (ItemShop.Buy). The cookie transfer (DataProtocol.AllocateTreeNode, DataProtocol.cs:2022 ->
// CashShop.recv_PurchaseResultSuccessForCookie, CashShop.cs:457) moves the world's cookies into rubies and answers
// with the amount moved in "cash"; with no cookies left it answers the code's shortage error (201).
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class CashShop
    {
        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        public static readonly Reply CookieTransfer = new Reply(null, new[] { F(12879), F(8494), F(14876) }, AnswerCookies);

        static object AnswerCookies(Request request, World world)
        {
            JsonObject money = world.Section("money");
            int cookies = money["cookies"] == null ? 0 : (int)money["cookies"];
            if (cookies <= 0) return Reply.Xml(new XElement("Status", 0), new XElement("ErrorCode", 201));
            money["cookies"] = 0;
            money["rubies"] = (int)money["rubies"] + cookies;
            return Reply.Xml(new XElement("Status", 0), new XElement("ErrorCode", 0), new XElement("cash", cookies));
        }
    }
}
