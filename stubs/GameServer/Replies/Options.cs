// Stand-in for the game server's option-screen replies:
// a coupon (DataProtocol.NavigateNode, DataProtocol.cs:2371 -> Option.Recv_sendReqEventPartner, Option.cs:1242):
//   the world's "coupons" hold the codes; a known unused code is marked used (actions 1), an unknown or used one is
//   refused (actions 0). The message that the popup shows is the world's.
// the log-out (DataProtocol.ToggleDialog(recv, error), DataProtocol.cs:365 -> Option.Recv_sendLogOutDevice, Option.cs:1092):
//   actions and flag 1; it sends the log-in's account-data field names to the log-in server, so Login.AccountData
//   carries it. Its values are the account data's too (a table command and the session key), so the reply cannot
//   tell a log-out from a log-in and leaves the world as it is.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer.Replies
{
    static class Options
    {
        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        public static readonly Reply Coupon = new Reply(F(15640), new[] { F(12879), F(8494), F(15372), F(14218), F(13557), F(13564), F(13619) }, AnswerCoupon);

        internal static object LogOut(Request request, World world)
        {
            return Reply.Xml(Reply.Node(9891, 1), Reply.Node(9931, 1));
        }

        static object AnswerCoupon(Request request, World world)
        {
            JsonObject coupons = world.Section("coupons");
            JsonObject coupon = coupons["codes"].AsArray().Select(c => c.AsObject())
                .FirstOrDefault(c => string.Equals(c["code"].ToString(), request[F(14218)], System.StringComparison.OrdinalIgnoreCase));
            if (coupon == null) return Reply.Xml(Reply.Node(9891, 0), Reply.Node(9931, 1), Reply.Node(14329, coupons["unknown"].ToString()));
            if ((bool)coupon["used"]) return Reply.Xml(Reply.Node(9891, 0), Reply.Node(9931, 1), Reply.Node(14329, coupons["used"].ToString()));
            coupon["used"] = true;
            return Reply.Xml(Reply.Node(9891, 1), Reply.Node(9931, 1), Reply.Node(14329, coupon["message"].ToString()));
        }
    }
}
