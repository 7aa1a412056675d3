// Stand-in for the resource server of the start-up download (DownProgress, FileDownLoader): GETs under the resource
// address that the version check named, plus "assetbundle/" (GlobalData.CreateUrl, DownProgress.cs:83). It serves the
// world's resources section: the version file (FileDownLoader.ReadSvVerInfo), the hash table "bundle/hash_<platform>.xml"
// (FileHashUtil.LoadHashTable reads each element's "name" attribute and its text) and each listed file under "bundle/".
// A file's hash is its "hash" where the world gives one, else the SHA-1 of its data in the text form that the client
// computes (FileHashUtil.ComputeHash); a file without data is listed but not served.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace GameServer.Replies
{
    static class Download
    {
        public static readonly Reply ResourceVersion = new Reply("assetbundle/version_*", null, AnswerVersion);
        public static readonly Reply HashTable = new Reply("assetbundle/bundle/hash_*", null, AnswerHashTable);
        public static readonly Reply ResourceFile = new Reply("assetbundle/bundle/*", null, AnswerFile);

        static JsonObject Resources(World world) { return world.Section("resources"); }

        static object AnswerVersion(Request request, World world)
        {
            return Resources(world)["version"].ToString();
        }

        static object AnswerHashTable(Request request, World world)
        {
            return Reply.Xml(Resources(world)["files"].AsArray().Select(f => new XElement("file",
                new XAttribute("name", f["name"].ToString()), f["hash"] != null ? f["hash"].ToString() : Hash(Data(f)))));
        }

        static object AnswerFile(Request request, World world)
        {
            string name = request.Path.Substring("assetbundle/bundle/".Length);
            JsonNode file = Resources(world)["files"].AsArray().FirstOrDefault(f => f["name"].ToString() == name);
            return file == null || file["data"] == null ? null : Data(file);
        }

        static byte[] Data(JsonNode file)
        {
            return Encoding.UTF8.GetBytes(file["data"].ToString());
        }

        static string Hash(byte[] data)
        {
            return BitConverter.ToString(SHA1.HashData(data)).Replace(j.PaneLoader.ShowForm(16156), string.Empty);
        }
    }
}
