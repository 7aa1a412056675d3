// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient (which honours http_proxy) and file:// reads.
// An address that is not absolute (the code builds them from hidden tables) is resolved against the setting
// GAME_SERVER where it is set. The simulated clock waits for requests in flight (Engine.Frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, fieldName + ".dat", "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { files.Add(Tuple.Create(fieldName, contents, fileName, mimeType)); }

        internal HttpContent ToContent()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            var multi = new MultipartFormDataContent();
            foreach (var f in fields) multi.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                var part = new ByteArrayContent(f.Item2);
                part.Headers.TryAddWithoutValidation("Content-Type", f.Item4);
                multi.Add(part, f.Item1, f.Item3);
            }
            return multi;
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<Task> inFlight = new List<Task>();
        readonly Task<byte[]> task;
        readonly int frameMade = Time.frameCount;
        string failure;
        public string url { get; private set; }

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(Resolve(url), form == null ? null : form.ToContent());
            lock (inFlight) inFlight.Add(task);
        }

        static string Resolve(string address)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server) || address == null || Uri.IsWellFormedUriString(address, UriKind.Absolute)) return address;
            return new Uri(new Uri(server), address).ToString();
        }

        /// <summary>The frame waits for the answers of requests in flight (up to the client's timeout), so that game time
        /// does not run on while the network answers and a run repeats exactly.</summary>
        internal static void AwaitInFlight()
        {
            Task[] pending;
            lock (inFlight) { pending = inFlight.ToArray(); inFlight.Clear(); }
            Task.WaitAll(pending, client.Timeout + TimeSpan.FromSeconds(1));
        }

        async Task<byte[]> Fetch(string address, HttpContent content)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = address.Substring("file://".Length);
                    return await Task.Run(() => File.ReadAllBytes(path));
                }
                HttpResponseMessage response = content == null ? await client.GetAsync(address) : await client.PostAsync(address, content);
                byte[] body = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return body;
            }
            catch (Exception e)
            {
                failure = e.InnerException?.Message ?? e.Message;
                return new byte[0];
            }
        }

        /// <summary>Blocks the caller until the transfer ends (a coroutine yields on isDone instead).</summary>
        byte[] Result { get { return task.GetAwaiter().GetResult(); } }
        /// <summary>Done from the frame after it was made, when the frame has waited for it: a run repeats exactly.</summary>
        public bool isDone { get { return Time.frameCount > frameMade && task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return Result; } }
        public string text { get { return Encoding.UTF8.GetString(Result); } }
        public Texture2D texture
        {
            get { var t = new Texture2D(2, 2); t.LoadImage(Result); return t; }
        }
        AssetBundle bundle;
        public AssetBundle assetBundle { get { return Result != null && failure == null ? bundle ?? (bundle = new AssetBundle { name = url }) : null; } }
        public AudioClip audioClip { get { return GetAudioClip(false); } }
        public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = url }; }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD); }
        public void Dispose() { }
    }
}
