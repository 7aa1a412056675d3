using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The host plays the player: the shipped example goes from the logo to the title's network-error popup, shows it,
// taps its button and a path where nothing stands, and sends the title popup's button to the code's handler.
public class HostActionsTests
{
    [Fact]
    public void ExampleShowsTheTitlePopupTapsItAndGoesOnToTheDownloadScene()
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        var output = new StringWriter();

        new Actions(1000, output).Run(File.ReadAllLines(Example()));

        string[] lines = output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        Assert.Contains(lines, l => l.StartsWith("  IlhDBA==  label "));
        Assert.Contains(lines, l => l.StartsWith("  IlhDBQ==  label "));
        Assert.Contains("click: nothing at IlhDAA== takes a tap", lines);
        Assert.Contains("click: no active object at IlhCTA==/btn_missing", lines);
        Assert.Equal(new[] { Scenes.First, NxLevelDefinition.SceneName_Title, j.PaneLoader.ShowForm(98924) }, EngineRun.Loaded.ToArray());
        Assert.Empty(Engine.Exceptions);
    }

    static string Example([CallerFilePath] string file = "")
    {
        return Path.Combine(Path.GetDirectoryName(file), "..", "Host", "actions", "title-popup.txt");
    }
}
