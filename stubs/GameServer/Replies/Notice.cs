// Stand-in for the game server's notice replies (Notice): the notice list (DataProtocol.ProcessMenuItem(int),
// DataProtocol.cs:1488 -> Notice.Recv_sendReqNotice) and each notice's image, fetched from the resource server
// (DataProtocol.ProcessDatabase(string, ...), DataProtocol.cs:1062 -> Notice.recvImageFile). The list is the world's
// "notices"; an image is a small PNG, one size per notice, so the shown image tells which notice it is. The title's
// own notice request (NetworkTitle.CallNotice) sends the same fields: its result nodes ride along.
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace GameServer.Replies
{
    static class Notice
    {
        const string Folder = "notice/";

        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        public static readonly Reply List = new Reply(F(15640), new[] { F(12879), F(8494), F(14353), F(13557), F(13564), F(13619) }, AnswerList);
        public static readonly Reply Image = new Reply(Folder + "*", null, AnswerImage);

        static object AnswerList(Request request, World world)
        {
            return Reply.Xml(new XElement("result", 1), new XElement("result_minor", 0),
                world.List("notices").Select(n => new XElement("notice", new XElement("image", Folder + n["image"]), new XElement("url", n["url"]?.ToString() ?? ""))));
        }

        static object AnswerImage(Request request, World world)
        {
            string file = request.Path.Substring(Folder.Length);
            var notices = world.List("notices").ToList();
            int index = notices.FindIndex(n => n["image"]?.ToString() == file);
            if (index < 0) return null;
            var texture = new Texture2D(16 * (index + 1), 8);
            return texture.EncodeToPNG();
        }
    }
}
