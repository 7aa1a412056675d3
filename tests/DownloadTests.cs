using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The start-up download against the game server's stand-in: from the logo through the version check and the
// download scene (DownProgress) to the log-in scene "Main1".
public class DownloadTests
{
    static readonly string DownloadScene = j.PaneLoader.ShowForm(98924);

    /// <summary>Runs the start until the download scene asks about storage, answers it as its OK button would, then
    /// runs the given frames; gives the texts that the percent label showed on the way.</summary>
    static System.Collections.Generic.List<string> Start(int frames)
    {
        Application.LoadLevel(Scenes.First);
        // Waits at most 300 frames for the download scene, so a start that never reaches it falls
        // through instead of hanging.
        for (int i = 0; i < 300 && Application.loadedLevelName != DownloadScene; i++) Engine.Frame();
        DownProgress download = UnityEngine.Object.FindObjectsOfType<DownProgress>().FirstOrDefault();
        // Two more frames run before the phase is checked, and the OK is sent only if the scene
        // then sits at CheckExtMemory.
        EngineRun.Frames(2);
        if (download != null && download.phase == DownProgress.SCENE_PHASE.CheckExtMemory)
            download.gameObject.SendMessage("BtnProc_CheckExtMemory", new GameObject("dialog_ok"));
        var percents = new System.Collections.Generic.List<string>();
        for (int i = 0; i < frames; i++)
        {
            // The percent label is read only while the download scene is loaded, once before each
            // frame, so the list stops growing once Main1 takes over.
            if (Application.loadedLevelName == DownloadScene)
                percents.Add(GameObject.Find(j.PaneLoader.ShowForm(45897)).GetComponent<UILabel>().text);
            Engine.Frame();
        }
        return percents;
    }

    static void WithServer(Action<GameServer.Server, StringWriter> run)
    {
        EngineRun.WithServer((server, log) => { EngineRun.Start(); run(server, log); });
    }

    static string Bundles { get { return Application.dataPath + "/AssetBundles/"; } }

    static int Requests(StringWriter log, string file)
    {
        // The trailing space makes the name match exact, so a file whose name merely begins with
        // the given one is not counted.
        return log.ToString().Split('\n').Count(l => l.StartsWith("GET /assetbundle/bundle/" + file + " "));
    }

    [Fact]
    public void FreshStartDownloadsTheListedFilesAndLoadsMain1ThenASecondStartGoesStraightThere()
    {
        WithServer((server, log) =>
        {
            var percents = Start(120);

            Assert.Equal(new[] { Scenes.First, NxLevelDefinition.SceneName_Title, DownloadScene, "Main1" }, EngineRun.Loaded.ToArray());
            foreach (JsonNode file in server.World.Section("resources")["files"].AsArray())
            {
                string local = Bundles + file["name"];
                Assert.Equal(file["data"].ToString(), File.ReadAllText(local));
                Assert.Equal(FileHashUtil.fileHashTable[file["name"].ToString()], FileHashUtil.ComputeSHA1Hash(local));
            }
            Assert.Equal(new[] { "0", "50", "101", "100" }.Select(p => p + j.PaneLoader.ShowForm(4127)), percents.Distinct());

            // Engine.Reset and a cleared scene list, but no EngineRun.Start, so the data folder
            // and the bundles written by the first run stay for the second.
            Engine.Reset();
            EngineRun.Loaded.Clear();
            Application.LoadLevel(Scenes.First);
            EngineRun.Frames(200);

            Assert.Equal(new[] { Scenes.First, NxLevelDefinition.SceneName_Title, DownloadScene, "Main1" }, EngineRun.Loaded.ToArray());
            // The log spans both runs, so one request for stage_lobby and one hash table request
            // mean the second start fetched neither.
            Assert.Equal(1, Requests(log, "stage_lobby.unity3d"));
            Assert.Single(log.ToString().Split('\n'), l => l.Contains("Download.HashTable"));
        });
    }

    [Fact]
    public void FileThatDoesNotMatchItsHashIsFetchedAgainUntilItDoes()
    {
        WithServer((server, log) =>
        {
            JsonNode file = server.World.Section("resources")["files"][0];
            string good = file["data"].ToString();
            // The server's hash is the SHA1 of the good data in BitConverter's dashed hex while
            // the damaged text is served, so every fetch fails the check until the data is put
            // back.
            file["hash"] = BitConverter.ToString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(good)));
            file["data"] = "damaged in transfer";

            Start(30);
            Assert.True(Requests(log, file["name"].ToString()) >= 2);
            Assert.Equal(DownloadScene, Application.loadedLevelName);

            file["data"] = good;
            EngineRun.Frames(60);
            Assert.Equal("Main1", Application.loadedLevelName);
            Assert.Equal(good, File.ReadAllText(Bundles + file["name"]));
        });
    }

    [Fact]
    public void FileTheServerCannotGiveOpensTheNetworkErrorAndStaysInTheDownload()
    {
        WithServer((server, log) =>
        {
            // An entry with only a name and a hash of 00, which the server cannot serve.
            server.World.Section("resources")["files"].AsArray().Add(new JsonObject { ["name"] = "lost.unity3d", ["hash"] = "00" });

            Start(60);

            Assert.Equal(DownloadScene, Application.loadedLevelName);
            Assert.Equal(nameof(TextDescInfo.s_msg_E000021), GameObject.Find("IlhDBQ==").GetComponent<UILabel>().text);
            Assert.Equal(nameof(TextDescInfo.s_button_Exit), GameObject.Find("IlhDBA==").GetComponent<UILabel>().text);
            Assert.False(File.Exists(Bundles + "lost.unity3d"));
        });
    }
}
