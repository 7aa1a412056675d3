// Stand-in for the game server's request routing: which reply answers which request.
//
// How to add replies (one file per job in Replies/, no shared file is edited):
//   - In Replies/<Job>.cs write a static class with one public static readonly field of type Reply per request:
//         public static readonly Reply Login = new Reply(j.PaneLoader.ShowForm(15640),
//             new[] { j.PaneLoader.ShowForm(8494), j.PaneLoader.ShowForm(13217) }, AnswerLogin);
//     The dispatcher finds every such field in this assembly by reflection when the server starts.
//   - path: the request's path as the client builds it (no leading '/'); a path that ends in '*' matches every path
//     that starts with what stands before the '*'; null matches any path.
//   - fields: the plain field names (before the client's encryption) that the request carries; it may carry more.
//     Write every name as the client's code asks for it (j.PaneLoader.ShowForm(id), or the plain name it uses).
//   - answer(request, world): request.Fields holds the plain names and values; world is the player's world (World.cs),
//     to read and to change. It returns the body: an XElement (sent without an XML declaration, since the handlers
//     take the document's first child as the root; Reply.Xml makes one, Reply.Node names an element by
//     its table id), a string, or a byte[]; null answers 404. A log-in reply that gives the client a field key takes it
//     from request.HandOutKey(): the client's later fields are encrypted with it and read back with it (Keys.cs).
//   - The most specific reply answers: the one that names every field the request sends, then the one that names more fields, then an exact path before a '*' path before any
//     path, then the longer path. Two replies that match a request equally well are an error (HTTP 500, logged),
//     and two with the same path and field names are refused at start: where two requests send the same field
//     names, one reply carries what each of their handlers reads: the same field names on the same path (a null
//     path is every path) are refused at start too; declare one Reply whose answer is Reply.Join(answerA, answerB).
//   - A request that no reply matches gets 404 and a log line with its path and plain field names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace GameServer
{
    public sealed class Reply
    {
        public string Path { get; }
        public IReadOnlyList<string> Fields { get; }
        public Func<Request, World, object> Answer { get; }
        /// <summary>The declaring class and field, for the log.</summary>
        public string Name { get; internal set; }

        public Reply(string path, string[] fields, Func<Request, World, object> answer)
        {
            Path = path;
            Fields = fields ?? new string[0];
            Answer = answer;
        }

        /// <summary>A reply document: a root element holding the given elements. The handlers never read the root's
        /// name, only its children.</summary>
        public static XElement Xml(params object[] content) { return new XElement("reply", content); }

        /// <summary>An element named as the client's code looks it up under a table id (j.PaneLoader.ShowForm(id)).</summary>
        public static XElement Node(int id, params object[] content) { return new XElement(j.PaneLoader.ShowForm(id), content); }

        /// <summary>One answer that carries what the handlers of several requests read, for requests that send the same
        /// field names: the elements of each answer in turn under one root.</summary>
        public static Func<Request, World, object> Join(params Func<Request, World, object>[] answers)
        {
            return (request, world) => Xml(answers.Select(a => a(request, world)).OfType<XElement>().SelectMany(x => x.Elements()).ToArray());
        }

        internal bool Meets(Reply other) { return Path == null || other.Path == null || Path == other.Path; }

        internal bool Matches(Request request)
        {
            if (Path != null && (Path.EndsWith("*") ? !request.Path.StartsWith(Path.TrimEnd('*'), StringComparison.Ordinal) : request.Path != Path)) return false;
            return Fields.All(request.Fields.ContainsKey);
        }

        /// <summary>How specific the reply is: field count, then path kind, then path length.</summary>
        internal (int, int, int) Rank
        {
            get { return (Fields.Count, Path == null ? 0 : Path.EndsWith("*") ? 1 : 2, Path == null ? 0 : Path.Length); }
        }

        internal string Pattern { get { return (Path ?? "*any*") + " [" + string.Join(", ", Fields.OrderBy(f => f, StringComparer.Ordinal)) + "]"; } }
    }

    public sealed class Dispatcher
    {
        readonly List<Reply> replies = new List<Reply>();

        public Dispatcher() : this(typeof(Dispatcher).Assembly) { }

        public Dispatcher(Assembly assembly)
        {
            var seen = new Dictionary<string, Reply>();
            foreach (Type type in assembly.GetTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(Reply) || !(field.GetValue(null) is Reply reply)) continue;
                    reply.Name = type.Name + "." + field.Name;
                    if (seen.TryGetValue(reply.Pattern, out Reply other) && other.Answer.Method == reply.Answer.Method) continue;
                    // The same field names on the same path (a null path is every path) are one request to the server.
                    other = replies.FirstOrDefault(r => r.Fields.OrderBy(f => f, StringComparer.Ordinal).SequenceEqual(reply.Fields.OrderBy(f => f, StringComparer.Ordinal), StringComparer.Ordinal) && r.Meets(reply));
                    if (other != null)
                        throw new InvalidOperationException("two replies for one request: " + other.Name + " and " + reply.Name +
                                                            " (" + reply.Pattern + "); write one reply that carries both (Reply.Join)");
                    seen[reply.Pattern] = reply;
                    replies.Add(reply);
                }
            }
        }

        public IReadOnlyList<Reply> Replies { get { return replies; } }

        /// <summary>The reply that answers the request, or null where none matches. Throws where two match equally well.</summary>
        public Reply Find(Request request)
        {
            var matching = replies.Where(r => r.Matches(request)).OrderByDescending(r => r.Fields.Count == request.Fields.Count).ThenByDescending(r => r.Rank).ToList();
            if (matching.Count == 0) return null;
            if (matching.Count > 1 && matching[0].Rank.Equals(matching[1].Rank) && matching[0].Fields.Count != request.Fields.Count)
                throw new InvalidOperationException("replies " + matching[0].Name + " and " + matching[1].Name + " match the request equally well");
            return matching[0];
        }
    }
}
