// Stand-in for the game server's sign-up replies (RegisterMember): the nickname request
// (DataProtocol.ToggleDialog, DataProtocol.cs:316 -> RegisterMember.Recv_sendUpdateAccountData), the user data
// (the fifteen-string DataProtocol.ShowForm, DataProtocol.cs:228 -> Recv_sendUpdateUserData) and the photo step
// (DataProtocol.FormatNode(string), DataProtocol.cs:874 -> Recv_sendRemovePortrait). The account that signs up is the
// world's first account without a profile. The first two go to the log-in server (its folder, Login.Folder), the
// photo step to the main server. A nickname that another account holds gets the code's taken-name result.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer.Replies
{
    static class SignUp
    {
        const int AccountUpdate = 1, UserUpdate = 2, ResultSuccess = 0, ResultNicknameTaken = 2;

        static string F(int id) { return j.PaneLoader.ShowForm(id); }

        public static readonly Reply Nickname = new Reply(Login.Folder + F(15640), new[] { F(8494), F(12879), F(13065), F(13078), F(13095) }, AnswerNickname);
        public static readonly Reply UserData = new Reply(Login.Folder + F(15640), new[] { F(8494), F(12879), F(12886), F(12893), F(12900), F(12911), F(12920),
            F(12929), F(12942), F(12953), F(12962), F(12969), F(12980), F(12997), F(13008), F(13017), F(13026) }, AnswerUserData);
        public static readonly Reply Photos = new Reply(F(15640), new[] { F(8494), F(12879), F(13836) }, AnswerPhotos);

        static JsonObject NewAccount(World world)
        {
            return world.List("accounts").Select(a => a.AsObject()).FirstOrDefault(a => a["profile"] == null);
        }

        static object Result(int command, int result, params object[] more)
        {
            return Reply.Xml(new System.Xml.Linq.XElement(kNET_KEY.CMD, command), new System.Xml.Linq.XElement(kNET_KEY.RESULT_CODE, result), more);
        }

        static object AnswerNickname(Request request, World world)
        {
            string nickname = request[F(13065)];
            JsonObject account = NewAccount(world);
            JsonObject holder = world.Account("nickname", nickname);
            if (account == null || (holder != null && holder != account)) return Result(0, ResultNicknameTaken);
            account["nickname"] = nickname;
            return Result(AccountUpdate, ResultSuccess, new System.Xml.Linq.XElement(kNET_KEY.UID, account["uid"].ToString()));
        }

        static object AnswerUserData(Request request, World world)
        {
            JsonObject account = NewAccount(world);
            if (account == null) return Result(0, ResultSuccess);
            account["profile"] = new JsonObject
            {
                ["gender"] = request[F(12886)], ["age"] = request[F(12893)], ["birthday"] = request[F(12900)], ["region"] = request[F(12920)],
                ["message"] = request[F(12911)], ["level"] = 1, ["exp"] = 0,
            };
            return Result(UserUpdate, ResultSuccess, new System.Xml.Linq.XElement(kNET_KEY.UID, account["uid"].ToString()),
                          Reply.Node(9891, 1), Reply.Node(12886, request[F(12886)]), Reply.Node(13008, "default"));
        }

        static object AnswerPhotos(Request request, World world)
        {
            return Result(0, ResultSuccess);
        }
    }
}
