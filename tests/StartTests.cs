using System.Linq;
using UnityEngine;
using Xunit;

// The program starts from its first scene: the logo fades in, the title scene's controller starts and, with no
// server to answer its version check, takes its own network-error path and waits for the player.
public class StartTests
{
    [Fact]
    public void FirstSceneLeadsToTheTitleControllerWithoutAnException()
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);

        EngineRun.Frames(900);

        Assert.Equal(new[] { Scenes.First, NxLevelDefinition.SceneName_Title }, EngineRun.Loaded.ToArray());
        Assert.Single(Object.FindObjectsOfType<NetCostLogic>());
        Assert.NotNull(GlobalData.myAccountInfo);
        Assert.Empty(Engine.Exceptions);
    }
}
