// Stand-in for the game server's friend list of a member (DataProtocol.ProcessDatabase(string, ...), DataProtocol.cs:602),
// as friend surfing asks it (SurfingBox.SetProfileMaster, SurfingBox.cs:282): one element a friend with the names that
// SurfingBox.Recv_sendReqFriend (SurfingBox.FriendLists.cs:9) and SurfingList_XmlParsing read. The player's friends are the world's
// "friends"; another member's are the uids listed in its "profiles" entry. My room's friend list (RequestFriendList)
// sends the same fields.
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class Surfing
    {
        static string F(int id) { return j.PaneLoader.ShowForm(id); }


        /// <summary>The request sends the same field names as the log-in's user data: Login.UserData carries both.</summary>
        internal static object Friends(Request request, World world)
        {
            string uid = request[F(13725)];
            JsonObject player = world.Player;
            JsonObject[] friends = uid == player["uid"].ToString()
                ? world.List("friends").Select(f => Profile.Member(world, f["uid"].ToString()) ?? f.AsObject()).ToArray()
                : (Profile.Member(world, uid)?["friends"]?.AsArray() ?? new JsonArray()).Select(f => Profile.Member(world, f.ToString())).Where(m => m != null).ToArray();
            return Reply.Xml(friends.Select(f => new XElement("friend",
                new XElement(GlobalData.surfingElement_XmlParsing_UID, f["uid"].ToString()),
                new XElement(GlobalData.surfingElement_XmlParsing_NickName, (string)f["nickname"]),
                new XElement(GlobalData.surfingElement_XmlParsing_Level, f["level"]?.ToString() ?? "1"),
                new XElement(GlobalData.surfingElement_XmlParsing_Sex, f["gender"]?.ToString() ?? ""))));
        }
    }
}
