// Stand-in for the game server's my-room replies. The gift list (NetworkMyroom.RequestStar, NetworkMyroom.cs:378,
// sent by DataProtocol.cs:1393) is answered with the player's gifts as the "item" rows that
// NetworkMyroom.Recv_sendReqPack (NetworkMyroom.2.cs:76) reads; each becomes an icon in the room.
using System.Linq;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class MyRoom
    {
        public static readonly Reply GiftIcons = new Reply(j.PaneLoader.ShowForm(15640),
            new[] { j.PaneLoader.ShowForm(13725), j.PaneLoader.ShowForm(9945), j.PaneLoader.ShowForm(8489), j.PaneLoader.ShowForm(2383) }, Gifts);

        static object Gifts(Request request, World world)
        {
            return Reply.Xml(world.List("gifts").Select(g => new XElement("item",
                new XElement("itemIndex", (int)g["id"]), new XElement("send_d", (int)g["from"]), new XElement("icon_no", 0),
                new XElement("icon_param", (int)g["count"]), new XElement("sPortrait", string.Empty), new XElement("childLock", 0))));
        }
    }
}
