// Stand-in for the game server's database: the player's world, one JSON file (world.json beside this file) read at
// start and kept in memory for the run. Replies read it and change it; nothing is written back to the file.
// Its sections, under plain names: accounts (the first is the player), money, items, songs, friends, friendRequests,
// gifts, messages, ranking, clubRooms, notices, events. The sections other than accounts are the player's.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed class World
    {
        /// <summary>The whole world as JSON nodes: change them in place and later replies read the change.</summary>
        public JsonObject Data { get; }

        World(JsonObject data) { Data = data; }

        /// <summary>The data file that ships with the stand-in (copied beside its program).</summary>
        public static string DefaultPath { get { return Path.Combine(AppContext.BaseDirectory, "world.json"); } }

        public static World Load(string path)
        {
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            return new World(JsonNode.Parse(File.ReadAllText(path), null, options).AsObject());
        }

        /// <summary>A section that is a list (items, songs, friends ...).</summary>
        public JsonArray List(string section) { return Data[section].AsArray(); }

        /// <summary>A section that is one object (money).</summary>
        public JsonObject Section(string section) { return Data[section].AsObject(); }

        /// <summary>The player's account: the first of the accounts.</summary>
        public JsonObject Player { get { return List("accounts")[0].AsObject(); } }

        /// <summary>The first account whose field has this value (compared as text), or null.</summary>
        public JsonObject Account(string field, string value)
        {
            return List("accounts").Select(a => a.AsObject()).FirstOrDefault(a => a[field] != null && a[field].ToString() == value);
        }
    }
}
