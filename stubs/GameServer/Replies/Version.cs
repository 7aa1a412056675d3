// Stand-in for the game server's version check (NetCostLogic.GetServerInfo, NetCostLogic.cs:262 and its retry :287):
// a GET whose path ends in the store's name. NetCostLogic.RecvServerInfo saves the reply as the settings file and
// loads the download scene where it names the main and resource servers; GlobalData.LoadBeginInfo (GlobalData.cs:1154)
// reads the server addresses from that file. Every address is the stand-in's own, so later requests reach it too; the
// log-in server's is its folder Login.Folder, since requests to it send the same field names as some to the main server.
// The reply leaves out the store link, update and version nodes, whose presence opens the update popups.
namespace GameServer.Replies
{
    static class Version
    {
        public static readonly Reply ServerInfo = new Reply(Path(126259), null, Answer);
        public static readonly Reply ServerInfoRetry = new Reply(Path(126287), null, Answer);

        static string Path(int number)
        {
            return j.PaneLoader.ShowForm(184718) + j.SelectionStream.ShowForm(number) + j.PaneLoader.ShowForm(184850) + "*";
        }

        static object Answer(Request request, World world)
        {
            string self = request.ServerAddress;
            return Reply.Xml(Reply.Node(18670, self), Reply.Node(18679, self + Login.Folder), Reply.Node(15739, self), Reply.Node(18688, self),
                             Reply.Node(18697, self));
        }
    }
}
