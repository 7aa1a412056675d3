// Stand-in for the game server's field keys: the client's default key and the keys that the stand-in hands out in
// log-in replies (the client keeps one in NetCommander.fullPath and encrypts every later field with it).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace GameServer
{
    public sealed class Keys
    {
        /// <summary>The client's default field key (DataProtocol.childLock, DataProtocol.cs:46).</summary>
        public static readonly string Default = j.PaneLoader.ShowForm(15673);
        /// <summary>The prefix that the client puts before an encrypted field name (DataProtocol.cs:211).</summary>
        public static readonly string Prefix = j.PaneLoader.ShowForm(12876);

        readonly List<string> handedOut = new List<string>();

        public string HandOut()
        {
            string key = "k" + Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant();
            lock (handedOut) handedOut.Add(key);
            return key;
        }

        /// <summary>The key that the encrypted fields were written with: the newest handed-out key first, then the
        /// default; a key fits where every name and value reads back through the client's cipher as whole UTF-8 text.
        /// Null where no field is encrypted or no key fits.</summary>
        internal string Find(List<KeyValuePair<string, string>> encrypted)
        {
            if (encrypted.Count == 0) return null;
            var candidates = new List<string>();
            lock (handedOut) for (int i = handedOut.Count - 1; i >= 0; i--) candidates.Add(handedOut[i]);
            candidates.Add(Default);
            foreach (string key in candidates)
            {
                if (encrypted.TrueForAll(f => Reads(f.Key.Substring(Prefix.Length), key) && Reads(f.Value, key))) return key;
            }
            return null;
        }

        static bool Reads(string cipher, string key)
        {
            try { return !CheckJsNoteType.DecryptString(cipher, key).Contains('\uFFFD'); }
            catch (CryptographicException) { return false; }
            catch (FormatException) { return false; }
        }
    }
}
