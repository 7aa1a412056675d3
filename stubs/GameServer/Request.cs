// Stand-in for the game server's request reading: what the client sent (path, form fields, file parts), with the
// field names and values read back through the client's own cipher (CheckJsNoteType) and key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace GameServer
{
    public sealed class Request
    {
        /// <summary>GET or POST.</summary>
        public string Method { get; }
        /// <summary>The path as the client built it, without the leading '/' and without the query.</summary>
        public string Path { get; }
        /// <summary>The stand-in's own address as the client reached it (from the request), ending in '/'.</summary>
        public string ServerAddress { get; }
        /// <summary>Form and query fields under their plain names, with plain values (the first of a repeated name).</summary>
        public IReadOnlyDictionary<string, string> Fields { get; }
        /// <summary>File parts of a multipart form, by field name.</summary>
        public IReadOnlyDictionary<string, byte[]> Files { get; }
        /// <summary>The key that the fields were encrypted with; null where they came as plain text.</summary>
        public string Key { get; }

        readonly Server server;

        Request(Server server, string method, string path, string address, Dictionary<string, string> fields,
                Dictionary<string, byte[]> files, string key)
        {
            this.server = server;
            Method = method;
            Path = path;
            ServerAddress = address;
            Fields = fields;
            Files = files;
            Key = key;
        }

        /// <summary>The plain value of a field, or null where the request has no such field.</summary>
        public string this[string name] { get { return Fields.TryGetValue(name, out string v) ? v : null; } }

        /// <summary>Makes a new field key (for a log-in reply to give the client): the client's later requests are
        /// encrypted with it, and the stand-in reads them with it.</summary>
        public string HandOutKey() { return server.Keys.HandOut(); }

        internal static Request Read(Server server, HttpListenerRequest http)
        {
            var raw = new List<KeyValuePair<string, string>>();
            var files = new Dictionary<string, byte[]>();
            if (http.Url.Query.Length > 1) ReadUrlEncoded(http.Url.Query.Substring(1), raw);
            if (http.HasEntityBody)
            {
                byte[] body;
                using (var buffer = new MemoryStream()) { http.InputStream.CopyTo(buffer); body = buffer.ToArray(); }
                string type = http.ContentType ?? "";
                if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase)) ReadMultipart(body, Boundary(type), raw, files);
                else ReadUrlEncoded(Encoding.UTF8.GetString(body), raw);
            }
            string key = server.Keys.Find(raw.Where(f => f.Key.StartsWith(Keys.Prefix, StringComparison.Ordinal)).ToList());
            var fields = new Dictionary<string, string>();
            foreach (var f in raw)
            {
                string name = f.Key, value = f.Value;
                if (key != null && name.StartsWith(Keys.Prefix, StringComparison.Ordinal))
                {
                    name = CheckJsNoteType.DecryptString(name.Substring(Keys.Prefix.Length), key);
                    value = CheckJsNoteType.DecryptString(value, key);
                }
                if (!fields.ContainsKey(name)) fields[name] = value;
            }
            string address = http.Url.Scheme + "://" + http.Url.Authority + "/";
            return new Request(server, http.HttpMethod, Uri.UnescapeDataString(http.Url.AbsolutePath.TrimStart('/')), address,
                               fields, files, key);
        }

        static void ReadUrlEncoded(string text, List<KeyValuePair<string, string>> into)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                into.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(name), WebUtility.UrlDecode(value)));
            }
        }

        static string Boundary(string contentType)
        {
            foreach (string part in contentType.Split(';'))
            {
                string p = part.Trim();
                if (p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase)) return p.Substring("boundary=".Length).Trim('"');
            }
            throw new InvalidDataException("multipart form without a boundary");
        }

        /// <summary>Splits a multipart body at its boundary lines; a part with a file name is a file, any other a field.</summary>
        static void ReadMultipart(byte[] body, string boundary, List<KeyValuePair<string, string>> fields, Dictionary<string, byte[]> files)
        {
            byte[] marker = Encoding.ASCII.GetBytes("--" + boundary);
            int at = IndexOf(body, marker, 0);
            while (at >= 0)
            {
                int start = at + marker.Length;
                if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-') break;
                start += 2;
                int next = IndexOf(body, marker, start);
                if (next < 0) break;
                int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                string headers = Encoding.UTF8.GetString(body, start, headerEnd - start);
                int contentStart = headerEnd + 4, contentEnd = next - 2;
                byte[] content = new byte[Math.Max(0, contentEnd - contentStart)];
                Array.Copy(body, contentStart, content, 0, content.Length);
                string name = HeaderParameter(headers, "name"), fileName = HeaderParameter(headers, "filename");
                if (name != null)
                {
                    if (fileName != null) files[name] = content;
                    else fields.Add(new KeyValuePair<string, string>(name, Encoding.UTF8.GetString(content)));
                }
                at = next;
            }
        }

        static string HeaderParameter(string headers, string parameter)
        {
            foreach (string line in headers.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                if (!line.StartsWith("Content-Disposition", StringComparison.OrdinalIgnoreCase)) continue;
                foreach (string part in line.Split(';'))
                {
                    string p = part.Trim();
                    if (p.StartsWith(parameter + "=", StringComparison.OrdinalIgnoreCase)) return p.Substring(parameter.Length + 1).Trim('"');
                }
            }
            return null;
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int k = 0;
                while (k < pattern.Length && data[i + k] == pattern[k]) k++;
                if (k == pattern.Length) return i;
            }
            return -1;
        }
    }
}
