// Stand-in for the game server's replies to playing a song: the play-item use that GamePlay.InsertPlaytem sends
// (DataProtocol.CheckWindow, DataProtocol.cs:1672; read by GamePlay.Recv_Playtem), the result
// (DataProtocol.ProcessDatabase, DataProtocol.cs:1899; read by GamePlay.Recv_sendLevelInfo, RECV001) and the replay
// upload (DataProtocol.cs:1358; read by ReplayManager.Recv_sendAddReplayData, error_code and new_instance).
// The play-item use and the result go to the log-in server (loginSvrURI), the replay to the main server.
// The world records each: a heart used, the result row (with the song's best score), the replay's size.
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class Play
    {
        static readonly string PlayPath = j.PaneLoader.ShowForm(15640);

        public static readonly Reply Playtem = new Reply(Login.Folder + PlayPath, Names(12879, 8494, 11085, 14218, 14433, 14444, 14464,
                                                                         14475, 14486, 14497, 13557, 13564), UsePlayItem);
        public static readonly Reply Result = new Reply(Login.Folder + PlayPath, Names(8494, 12879, 13186, 14203, 14665, 14676, 14689,
                                                                        14702, 14713, 14724, 14737, 14750, 14763, 13811, 14772,
                                                                        14781, 14788, 14218, 12886, 14795, 14810, 14464, 14475,
                                                                        14486, 14825), SaveResult);
        public static readonly Reply Replay = new Reply(PlayPath, Names(12879, 8494, 14203, 14218), SaveReplay);

        static string[] Names(params int[] ids) { return ids.Select(j.PaneLoader.ShowForm).ToArray(); }

        static object UsePlayItem(Request request, World world)
        {
            JsonObject money = world.Section("money");
            int hearts = (int)money["hearts"];
            if (hearts > 0) money["hearts"] = hearts - 1;
            return Reply.Xml(new XElement("error_code", 0), new XElement("failure_code", 0));
        }

        static object SaveResult(Request request, World world)
        {
            string song = request[j.PaneLoader.ShowForm(13186)];
            int score = int.Parse(request[j.PaneLoader.ShowForm(14665)]);
            world.List("plays").Add(new JsonObject { ["song"] = song, ["score"] = score });
            JsonObject row = world.List("songs").Select(s => s.AsObject()).FirstOrDefault(s => s["id"].ToString() == song);
            if (row != null && (int)row["bestScore"] < score) row["bestScore"] = score;
            return Reply.Xml(new XElement("RECV001", 0));
        }

        static object SaveReplay(Request request, World world)
        {
            request.Files.TryGetValue(j.PaneLoader.ShowForm(13914), out byte[] record);
            world.List("replays").Add(new JsonObject { ["song"] = request[j.PaneLoader.ShowForm(14203)], ["bytes"] = record == null ? 0 : record.Length });
            return Reply.Xml(new XElement("error_code", 0), new XElement("new_instance", 1));
        }
    }
}
