// Stand-in for the log-in server of the title (NetworkTitle): the log-in (DataProtocol.ProcessDatabase(int, string),
// DataProtocol.cs:382, with the client tail of :497; also the sign-in services' log-ins), the account data and the
// device activation (DataProtocol.FormatNode :513 and ShowForm(recv, err) :341 send the same fields, so one reply
// carries what RecvReqAccountData and RecvActiveDevice read), the user data (ProcessDatabase(string) :602, read by
// Recv_sendReqUserData and DataProtocol.ShowForm(string) :739) and the portrait check (CheckWindow :1018).
// The account is found by the MD5 of its password (the password popup sends FileHashUtil.Md5Sum of the typed text) and
// is then tied to the session key that the request carries (the device): its later requests are that account's.
// Log-in answers: no password -> 6 (asks for it); no account with that password -> the server's text; an account
// used on another device -> 0/1 (the player activates this one); an account used here already -> 2 (account data).
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    public static class Login
    {
        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        static readonly string Command = F(8494), Session = F(12879), Password = F(13217), User = F(13725), Version = F(13557);

        public static readonly Reply LogIn = new Reply(null, new[] { Command, Session, Version, F(13564), F(13581), F(13598), F(13619), F(13632) }, AnswerLogIn);
        /// <summary>The log-in server's folder under the stand-in's address (named in the version check's reply).</summary>
        public const string Folder = "login/";

        /// <summary>The log-out (Options.cs) sends the same field names to the log-in server: one reply carries what both
        /// handlers read. The ranking list sends them to the main server (Ranking.cs).</summary>
        public static readonly Reply AccountData = new Reply(Folder + F(15640), new[] { Command, Session }, Reply.Join(AnswerAccountData, Options.LogOut));
        /// <summary>The friend lists (Messenger.cs, Surfing.cs), today's couple's record (MyRoom.cs) and song select's room
        /// owner (SongSelect.cs) send the same field names: asked for the player (no member, or the player's uid), one reply
        /// carries the user data, the player's friends and requests and the room owner; asked for another member, that
        /// member's friends, the couple's record and the room owner.</summary>
        public static readonly Reply UserData = new Reply(null, new[] { Command, Session, User, Version },
            (request, world) => (string.IsNullOrEmpty(request[User]) || request[User] == world.Player["uid"].ToString()
                ? Reply.Join(AnswerUserData, Messenger.FriendListAnswer, SongSelect.RoomOwner)
                : Reply.Join(Surfing.Friends, MyRoom.Member, SongSelect.RoomOwner))(request, world));
        /// <summary>Today's couple's portrait name (MyRoom.cs, for a member) and song select's records (SongSelect.cs) are
        /// asked with the same fields.</summary>
        public static readonly Reply Portrait = new Reply(null, new[] { Command, Session, User },
            (request, world) => Reply.Join(string.IsNullOrEmpty(request[User]) ? AnswerPortrait : MyRoom.PortraitName, SongSelect.Records)(request, world));

        static object Result(int major, int minor, params object[] content)
        {
            return Reply.Xml(new XElement("result", major), new XElement("result_minor", minor), content);
        }

        static object AnswerLogIn(Request request, World world)
        {
            string password = request[Password];
            if (string.IsNullOrEmpty(password)) return Result(0, 6);
            JsonObject account = world.List("accounts").Select(a => a.AsObject())
                .FirstOrDefault(a => FileHashUtil.Md5Sum(a["password"].ToString()) == password);
            if (account == null)
                return Result(0, 3, new XElement("result_text", "The password does not match an account."));
            string device = request[Session];
            bool here = account["device"] != null && account["device"].ToString() == device;
            foreach (JsonNode other in world.List("accounts")) if (other["device"] != null && other["device"].ToString() == device) other.AsObject().Remove("device");
            account["device"] = device;
            return here ? Result(0, 2, new XElement("nx_id", request.HandOutKey())) : Result(0, 1);
        }

        static object AnswerAccountData(Request request, World world)
        {
            JsonObject account = world.Account("device", request[Session]);
            if (account == null) return Result(0, 0, new XElement("ns", "null"));
            return Result(1, 1, new XElement("ns", account["uid"].ToString()),
                          new XElement("ui", account["nickname"].ToString()), new XElement("si", account["login"].ToString()));
        }

        static object AnswerUserData(Request request, World world)
        {
            JsonObject account = world.Account("device", request[Session]);
            JsonNode profile = account == null ? null : account["profile"];
            if (profile == null) return Result(0, 0);
            return Result(1, 0, Reply.Node(9891, 1), Reply.Node(12886, profile["gender"].ToString()), Reply.Node(13008, "default"),
                          Reply.Node(13811, profile["exp"].ToString()), Reply.Node(13818, profile["level"].ToString()));
        }

        static object AnswerPortrait(Request request, World world)
        {
            return Result(0, 0);
        }
    }
}
