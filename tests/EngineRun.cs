using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game on the engine stand-in the way the host does: its scenes, its data folder, a desktop player.</summary>
static class EngineRun
{
    public static readonly List<string> Loaded = new List<string>();

    static EngineRun()
    {
        Scenes.Register();
        Engine.SceneLoaded += Loaded.Add;
    }

    /// <summary>A fresh player with the shipped data folder (run/ at the repository root, its files and Resources) and no objects.</summary>
    public static void Start()
    {
        Engine.Reset();
        GlobalData.ResultTextLoad = null;
        Loaded.Clear();
        string dir = Path.GetDirectoryName(TestsFolder());
        string run = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(run);
        foreach (string f in Directory.GetFiles(Path.Combine(dir, "run"))) File.Copy(f, Path.Combine(run, Path.GetFileName(f)));
        Directory.CreateDirectory(Path.Combine(run, "Resources"));
        foreach (string f in Directory.GetFiles(Path.Combine(dir, "run", "Resources"))) File.Copy(f, Path.Combine(run, "Resources", Path.GetFileName(f)));
        Application.dataPath = Path.Combine(run, "Data");
        Application.persistentDataPath = Path.Combine(run, "Persistent");
        Directory.CreateDirectory(Application.dataPath);
        Directory.CreateDirectory(Application.persistentDataPath);
        Application.platform = RuntimePlatform.OSXEditor;
    }

    static string TestsFolder([CallerFilePath] string file = "") { return Path.GetDirectoryName(file); }

    /// <summary>The game's global object, as the first scene holds it.</summary>
    public static void Global()
    {
        new GameObject("appManager", typeof(GlobalData));
    }

    /// <summary>The game server's stand-in on a free port with GAME_SERVER pointing at it and its log kept; afterwards the
    /// setting and the server addresses that the client read are cleared.</summary>
    public static void WithServer(Action<GameServer.Server, StringWriter> run)
    {
        var log = new StringWriter();
        using (var server = GameServer.Server.Start(0))
        {
            server.Log = log;
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            try { run(server, log); }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", null);
                GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = GlobalData.chatSvrURI = GlobalData.subChatSvrURI = null;
            }
        }
    }

    /// <summary>A fresh start from the logo through the download (its storage question answered as the player would) to
    /// the log-in scene.</summary>
    public static void ToLogInScene()
    {
        Start();
        Application.LoadLevel(Scenes.First);
        for (int i = 0; i < 300 && Application.loadedLevelName != "Main1"; i++)
        {
            Engine.Frame();
            DownProgress download = UnityEngine.Object.FindObjectsOfType<DownProgress>().FirstOrDefault();
            if (download != null && download.phase == DownProgress.SCENE_PHASE.CheckExtMemory)
                download.gameObject.SendMessage("BtnProc_CheckExtMemory", new GameObject("dialog_ok"));
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }
}
