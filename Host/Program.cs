// The start: does what the Unity player does for the game and no more. It names the data folders, fills the
// engine stand-in's scene registry, loads the first scene and runs frames at a fixed step until the game quits
// or the frame count given on the command line is reached, playing the player's actions from the actions file
// named after the count (Actions.cs). It prints each scene that it loads.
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
        var player = new Actions(frames, Console.Out);
        player.Run(args.Length > 1 ? File.ReadAllLines(args[1]) : new string[0]);
        Console.WriteLine("ran " + player.Frame + " frames in scene " + Application.loadedLevelName + (Engine.QuitRequested ? " (quit)" : "") +
                          "; exceptions: " + Engine.Exceptions.Count);
        return Engine.Exceptions.Count == 0 ? 0 : 1;
    }
}
