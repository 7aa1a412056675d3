// Stand-in for the game server's clothing gift: the profile owner's inventory (PresentClothBox.RequestFndInven →
// DataProtocol.DeleteActivator(string); read by PresentClothBox.Recv_sendReqInventory) and the gift itself
// (PresentClothBox.SendPresent → DataProtocol.ShowForm(int, int, string, string, string, bool, string); read by
// PresentClothBox.Recv_sendUseInventory). The gift goes into the world's "sentGifts" and its price comes off the stars.
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class ClothGift
    {
        public static readonly Reply Inventory = new Reply(j.PaneLoader.ShowForm(15640),
            new[] { j.PaneLoader.ShowForm(12879), j.PaneLoader.ShowForm(8494), j.PaneLoader.ShowForm(13725), j.PaneLoader.ShowForm(13619) }, AnswerInventory);

        public static readonly Reply Gift = new Reply(j.PaneLoader.ShowForm(15640),
            new[] { j.PaneLoader.ShowForm(11085), j.PaneLoader.ShowForm(14218), j.PaneLoader.ShowForm(14433), j.PaneLoader.ShowForm(14444),
                    j.PaneLoader.ShowForm(14329) }, Send);

        static object AnswerInventory(Request request, World world)
        {
            string uid = request[j.PaneLoader.ShowForm(13725)];
            return Reply.Xml(world.List("friendItems").Where(i => i["uid"].ToString() == uid)
                .Select(i => new XElement("item", Reply.Node(11085, (int)i["id"]), Reply.Node(66770, (string)i["expires"]))));
        }

        internal static object Send(Request request, World world)
        {
            JsonObject money = world.Section("money");
            money["stars"] = (int)money["stars"] - int.Parse(request[j.PaneLoader.ShowForm(14218)]);
            world.List("sentGifts").Add(new JsonObject
            {
                ["to"] = request[j.PaneLoader.ShowForm(14444)], ["item"] = int.Parse(request[j.PaneLoader.ShowForm(14433)]),
                ["message"] = request[j.PaneLoader.ShowForm(14329)] ?? ""
            });
            return Reply.Xml(Reply.Node(9891, 1), Reply.Node(9931, 0));
        }
    }
}
