// The start: does what the Unity player does for the game and no more. It names the data folders, fills the
// engine stand-in's scene registry, loads the first scene and runs frames at a fixed step until the game quits
// or the frame count given on the command line is reached. It prints each scene that it loads.
using System;
using System.IO;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        string root = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "run");
        Application.dataPath = Path.Combine(root, "Data");
        Application.persistentDataPath = Path.Combine(root, "Persistent");
        Directory.CreateDirectory(Application.dataPath);
        Directory.CreateDirectory(Application.persistentDataPath);
        // A desktop player of a kind that the code's own desktop checks name (NetCostLogic, GlobalData, DownProgress).
        Application.platform = RuntimePlatform.OSXEditor;

        Scenes.Register();
        Engine.SceneLoaded += name => Console.WriteLine("scene loaded: " + name);
        Application.LoadLevel(Scenes.First);
        int frame = 0;
        while (frame < frames && !Engine.QuitRequested)
        {
            Engine.Frame();
            frame++;
        }
        Console.WriteLine("ran " + frame + " frames in scene " + Application.loadedLevelName + (Engine.QuitRequested ? " (quit)" : "") +
                          "; exceptions: " + Engine.Exceptions.Count);
        return Engine.Exceptions.Count == 0 ? 0 : 1;
    }
}
