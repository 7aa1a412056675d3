// The scene registry: each scene name that the game loads, mapped to the controller objects (and their
// components) that the code shows the scene holds. Only controllers: every other object that they look up is
// made on demand by the engine stand-in. Names that are hidden table values are registered under the value
// that the table stand-in gives (j.PaneLoader: "s" + id).
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>The first scene: the logo, with the objects that Unity's first scene keeps for the whole run.</summary>
    public const string First = "LogoFade";

    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        Engine.RegisterScene(First, "appManager", typeof(GlobalData));
        Engine.RegisterScene(First, "GlobalMusicManager", typeof(AudioSource), typeof(audio_play), typeof(GlobalMusicManager));
        Engine.RegisterScene(First, "SOLMEVIAAndroidPluginManager", typeof(SOLMEVIAAndroidPluginManager));
        Engine.RegisterScene(First, "LogoFade", typeof(LogoFade));
        Engine.RegisterScene(NxLevelDefinition.SceneName_Title, "MainLogic", typeof(NetCostLogic));
        Engine.RegisterScene(j.PaneLoader.ShowForm(98924), j.PaneLoader.ShowForm(45872), typeof(DownProgress), typeof(ImageProcessor));
        Engine.RegisterScene("Main1", "NetworkTitle", typeof(NetworkTitle));
        Engine.RegisterScene("InputProfile", "InputProfile", typeof(InputProfile));
        Engine.RegisterScene("InputProfile", j.PaneLoader.ShowForm(13885), typeof(RegisterMember));
        Engine.RegisterScene("InputProfile", "NetTimeChecker", typeof(NetTimeChecker));
        Engine.RegisterScene("SelectMusic", "SelectMusic", typeof(SelectMusic));
        Engine.RegisterScene("m04.RankScene", "RankBox", typeof(RankBox));
    }
}
