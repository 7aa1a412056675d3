// Stand-in for the game server's club replies: the chat server's room list, rooms, members and chat, from
// the world's "clubRooms" (each room: id, name, host, song, max, locked, password, mode, start, players {uid, ready}
// with the host first, chat {id, from, text}). The club's requests go to the chat server (the stand-in's root).
//   - the room list (ClubList.UpdateList: DataProtocol.DeleteActivator / AttachSolution; its polling through
//     DataProtocol.FreeControl, by page or by the shown room ids): read by ClubList.Recv_sendReqRoomList (ClubList.RoomReplies.cs)
//     as RESULT, TOTAL and a ROOM {ROOMCODE, TITLE, PASSWORD, MODE, PLAYER} a room, the host's PLAYER marked ";M";
//   - a created room (ClubCreate.CreateRoom -> DataProtocol.DeletePath): the player hosts it; ClubCreate reads Result
//     (0 is success), State and EntryCode;
//   - a join (ClubPlay.JoinGameRoom -> DataProtocol.CopyConfig/UpdateOutline; the quick join DataProtocol.ProcessDialog
//     takes the first open room that another hosts): a room's password must match; the player sits down not ready (11); ClubPlay.Recv_sendJoinGameRoom reads the string table's result (1), reason and room;
//   - the room info (ClubList.UpdateRoomInfo -> DataProtocol.QuoteFunction): RESULT, TITLE, ROOMCODE, MODE, SONG,
//     PASSWORD, a PLAYER "uid;ready;gender" a member and START; the room's leave (DataProtocol.QuoteActivity) sends
//     the same fields as its first request and gets this answer too, so the world keeps the member;
//   - the chat (ClubPlay.SendInputChat -> DataProtocol.RebuildTreeNode, polled by DataProtocol.NavigateNode with the
//     last line's id): a line is kept in the room's chat; the poll gives the lines after that id, "nickname: text";
//   - ready (DataProtocol.ViewStub: 12 ready, 11 not), start (DataProtocol.RebuildTreeNode with song and stage: the
//     room's start count goes up, which the next room info reports) and a change of the room (ClubModifyRoom ->
//     DataProtocol.ExtractAssistant: title, mode, song, password; ClubModifyRoom reads flag 1 and implements);
//   - a member's user data (ClubList.SetClubPerson -> DataProtocol.ShowForm(uid, "CLUBLIST", ...)): from the world's
//     "profiles", as ClubList.Recv_sendReqUserData reads it.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class Club
    {
        const string Chat = "";
        const int NotReady = 11;

        static string F(int id) { return j.PaneLoader.ShowForm(id); }
        static string[] Head(params int[] ids) { return new[] { F(12879), F(8494), F(15501) }.Concat(ids.Select(F)).ToArray(); }

        public static readonly Reply List = new Reply(Chat, Head(15601, 8489, 15612), AnswerList);
        public static readonly Reply ListPoll = new Reply(Chat, Head(15612), AnswerList);
        public static readonly Reply ListRefresh = new Reply(Chat, Head(15612, 15601, 8489, 15508), AnswerList);
        public static readonly Reply Create = new Reply(Chat, Head(2361, 2383, 15524, 12886, 15533), AnswerCreate);
        public static readonly Reply Join = new Reply(Chat, Head(15508, 15570, 15524, 12886), AnswerJoin);
        public static readonly Reply JoinLocked = new Reply(Chat, Head(15508, 15533, 15570, 15524, 12886), AnswerJoin);
        public static readonly Reply QuickJoin = new Reply(Chat, Head(15570, 15524, 12886), AnswerJoin);
        public static readonly Reply Ready = new Reply(Chat, Head(15508, 15570), AnswerReady);
        public static readonly Reply RoomInfo = new Reply(Chat, Head(15508), Reply.Join(AnswerRoomInfo, (r, w) => Result(1)));
        public static readonly Reply RoomInfoAgain = new Reply(Chat, Head(15508, 15517), AnswerRoomInfo);
        public static readonly Reply SendChat = new Reply(Chat, Head(12886, 14329, 13065, 15508), AnswerSendChat);
        public static readonly Reply ChatPoll = new Reply(Chat, Head(14546), AnswerChatPoll);
        public static readonly Reply RoomChatPoll = new Reply(Chat, Head(14546, 15508), AnswerChatPoll);
        public static readonly Reply Start = new Reply(Chat, Head(15508, 15541, 15550), AnswerStart);
        public static readonly Reply Modify = new Reply(Chat, Head(15508, 2361, 15533, 15541, 15550), AnswerModify);
        public static readonly Reply ModifyMode = new Reply(Chat, Head(15508, 2361, 2383, 15533, 15541, 15550), AnswerModify);
        public static readonly Reply MemberData = new Reply(F(15640), new[] { F(8494), F(12879), F(13725), F(13557), F(13734) }, AnswerMemberData);

        static JsonArray Rooms(World world) { return world.List("clubRooms"); }

        static JsonObject Room(World world, string id)
        {
            return Rooms(world).Select(r => r.AsObject()).FirstOrDefault(r => r["id"].ToString() == id);
        }

        static JsonArray Players(JsonObject room) { return room["players"].AsArray(); }

        static string Nickname(World world, string uid)
        {
            JsonObject member = Profile.Member(world, uid);
            return member == null ? uid : member["nickname"].ToString();
        }

        /// <summary>The string table's result and reason elements, as ClubPlay's handlers read them.</summary>
        static XElement Result(int result, params object[] content)
        {
            return Reply.Xml(new XElement(TwoDefaultString.data[72], result), new XElement(TwoDefaultString.data[3], 0), content);
        }

        static object AnswerList(Request request, World world)
        {
            var rooms = Rooms(world).Select(r => r.AsObject()).ToList();
            string shown = request[F(15508)];
            int start = int.TryParse(request[F(15601)], out int s) ? s : 0, count = int.TryParse(request[F(8489)], out int c) ? c : 6;
            var page = shown != null ? rooms.Where(r => shown.Split(';').Contains(r["id"].ToString())) : rooms.Skip(start).Take(count);
            return Reply.Xml(new XElement("RESULT", 1), new XElement("TOTAL", rooms.Count), page.Select(r => new XElement("ROOM",
                new XElement("ROOMCODE", r["id"].ToString()), new XElement("TITLE", r["name"].ToString()),
                new XElement("PASSWORD", r["password"].ToString()), new XElement("MODE", (int)r["mode"]),
                Players(r).Select((p, i) => new XElement("PLAYER", p["uid"] + (i == 0 ? ";M" : ""))))));
        }

        static object AnswerCreate(Request request, World world)
        {
            JsonArray rooms = Rooms(world);
            int id = rooms.Count == 0 ? 1 : rooms.Max(r => (int)r["id"]) + 1;
            string password = request[F(15533)] ?? "";
            rooms.Add(new JsonObject
            {
                ["id"] = id, ["name"] = request[F(2361)], ["host"] = int.Parse(request[F(15524)]), ["song"] = 0, ["max"] = 6,
                ["locked"] = password != "", ["password"] = password, ["mode"] = int.Parse(request[F(2383)]), ["start"] = 0,
                ["players"] = new JsonArray(new JsonObject { ["uid"] = int.Parse(request[F(15524)]), ["ready"] = NotReady }), ["chat"] = new JsonArray()
            });
            return Reply.Xml(new XElement("Result", 0), new XElement("State", 0), new XElement("EntryCode", id));
        }

        static object AnswerJoin(Request request, World world)
        {
            string me = request[F(15501)];
            JsonObject room = request[F(15508)] != null ? Room(world, request[F(15508)])
                : Rooms(world).Select(r => r.AsObject()).FirstOrDefault(r => r["password"].ToString() == "" && Players(r)[0]["uid"].ToString() != me && Players(r).Count < (int)r["max"]);
            if (room == null) return Result(0);
            if (room["password"].ToString() != "" && request[F(15533)] != room["password"].ToString()) return Result(0);
            if (!Players(room).Any(p => p["uid"].ToString() == me))
            {
                if (Players(room).Count >= (int)room["max"]) return Result(0);
                Players(room).Add(new JsonObject { ["uid"] = int.Parse(me), ["ready"] = NotReady });
            }
            return Result(1, new XElement(TwoDefaultString.data[55], room["id"].ToString()));
        }

        static object AnswerRoomInfo(Request request, World world)
        {
            JsonObject room = Room(world, request[F(15508)]);
            if (room == null) return Reply.Xml(new XElement("RESULT", 0));
            return Reply.Xml(new XElement("RESULT", 1), new XElement("TITLE", room["name"].ToString()), new XElement("ROOMCODE", room["id"].ToString()),
                new XElement("MODE", (int)room["mode"]), new XElement("SONG", (int)room["song"] == 0 ? "" : room["song"].ToString()),
                new XElement("PASSWORD", room["password"].ToString()),
                Players(room).Select(p => new XElement("PLAYER", p["uid"] + ";" + p["ready"] + ";" + Gender(world, p["uid"].ToString()))),
                new XElement("START", (int)room["start"]));
        }

        static string Gender(World world, string uid)
        {
            JsonObject member = Profile.Member(world, uid);
            return member != null && member["gender"] != null && (int)member["gender"] == 1 ? "M" : "F";
        }

        static object AnswerSendChat(Request request, World world)
        {
            JsonObject room = Room(world, request[F(15508)]);
            if (room == null) return Result(0);
            JsonArray chat = room["chat"].AsArray();
            int id = chat.Count == 0 ? 1 : chat.Max(l => (int)l["id"]) + 1;
            chat.Add(new JsonObject { ["id"] = id, ["from"] = int.Parse(request[F(15501)]), ["text"] = request[F(14329)] });
            return Result(1);
        }

        static object AnswerChatPoll(Request request, World world)
        {
            JsonObject room = Room(world, request[F(15508)] ?? "");
            if (room == null) return Result(1);
            var chat = room["chat"].AsArray();
            int after = int.TryParse(request[F(14546)], out int a) ? a : 0;
            var lines = chat.Where(l => (int)l["id"] > after).ToList();
            return Result(1, new XElement(TwoDefaultString.data[77], chat.Count == 0 ? 0 : chat.Max(l => (int)l["id"])),
                lines.Select(l => new XElement(TwoDefaultString.data[6], Nickname(world, l["from"].ToString()) + ": " + l["text"])));
        }

        static object AnswerReady(Request request, World world)
        {
            JsonObject room = Room(world, request[F(15508)]);
            JsonNode me = room == null ? null : Players(room).FirstOrDefault(p => p["uid"].ToString() == request[F(15501)]);
            if (me == null) return Result(0);
            me["ready"] = int.Parse(request[F(15570)]);
            return Result(1);
        }

        static object AnswerStart(Request request, World world)
        {
            JsonObject room = Room(world, request[F(15508)]);
            if (room == null || Players(room)[0]["uid"].ToString() != request[F(15501)]) return Result(0);
            room["start"] = (int)room["start"] + 1;
            if (int.TryParse(request[F(15541)], out int song)) room["song"] = song;
            return Result(1);
        }

        static object AnswerModify(Request request, World world)
        {
            JsonObject room = Room(world, request[F(15508)]);
            if (room == null || Players(room)[0]["uid"].ToString() != request[F(15501)]) return Reply.Xml(new XElement("flag", 0), new XElement("implements", 0));
            if (request[F(2361)] != null) room["name"] = request[F(2361)];
            if (request[F(2383)] != null) room["mode"] = int.Parse(request[F(2383)]);
            if (request[F(15533)] != null) { room["password"] = request[F(15533)]; room["locked"] = request[F(15533)] != ""; }
            if (int.TryParse(request[F(15541)], out int song)) room["song"] = song;
            return Reply.Xml(new XElement("flag", 1), new XElement("implements", 0));
        }

        static object AnswerMemberData(Request request, World world)
        {
            string uid = request[F(13725)];
            JsonObject m = Profile.Member(world, uid);
            if (m == null) return Reply.Xml(new XElement("RESULT", 0), new XElement("ERROR_TYPE", 1));
            return Reply.Xml(new XElement("RESULT", 1), new XElement("ERROR_TYPE", 0), new XElement("PUUID", uid), new XElement("NAME", m["nickname"].ToString()),
                new XElement("GENDER", m["gender"] == null ? 0 : (int)m["gender"]), new XElement("EXP", m["exp"] == null ? 0 : (int)m["exp"]),
                new XElement("LV", m["level"] == null ? 0 : (int)m["level"]));
        }
    }
}
