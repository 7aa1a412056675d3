// Stand-in for the game server's event replies (EventBox): the event list (DataProtocol.JoinDevice,
// DataProtocol.cs:2319 -> EventBox.Recv_sendReqEventList) and accepting one (DataProtocol.DeleteActivator,
// DataProtocol.cs:2335 -> EventBox.Recv_sendUpdateEvent). The list is the world's "events"; an accepted event leaves
// it. An event that the world no longer holds is refused (R 0). The closet list sends the same fields: ItemShop.Closet.
using System.Linq;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class Events
    {
        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        public static readonly Reply List = new Reply(F(15640), new[] { F(12879), F(8494), F(13557), F(13564), F(13619) }, AnswerList);
        public static readonly Reply Accept = new Reply(F(15640), new[] { F(12879), F(8494), F(9945), F(13557), F(13564), F(13619) }, AnswerAccept);

        static object AnswerList(Request request, World world)
        {
            return Reply.Xml(world.List("events").Select(e => new XElement("event",
                new[] { "idx", "uid", "nick", "talk", "alert", "item", "link", "action" }
                    .Where(name => e[name] != null && e[name].ToString() != "" && e[name].ToString() != "0")
                    .Select(name => new XElement(name, e[name].ToString())))), ItemShop.Closet(world));
        }

        static object AnswerAccept(Request request, World world)
        {
            var events = world.List("events");
            var accepted = events.FirstOrDefault(e => e["idx"].ToString() == request[F(9945)]);
            if (accepted == null) return Reply.Xml(new XElement("R", 0));
            events.Remove(accepted);
            return Reply.Xml(new XElement("R", 1), new XElement("url", accepted["link"]?.ToString() ?? ""));
        }
    }
}
