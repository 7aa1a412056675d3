// tutorials: option's tutorial button asks Tutorial.Init for the room's first tutorial; its pages come from a
// bundle whose address is a table token (LoadAssetBundleData.cs:14), so none shows; while a tutorial shows
// (eom false, as Init leaves it with pages), leaving option is refused.
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static GameObject Option()
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(1);
        GlobalData.sessionKey = "k";
        GlobalData.myAccountInfo.idPosition = "u1";
        Application.LoadLevel("MyRoom");
        EngineRun.Frames(2);
        GameObject.Find("ContainerBase").SendMessage("GotoOption");
        EngineRun.Frames(3);
        return GameObject.Find("Option");
    }

    [Fact]
    public void OptionsTutorialShowsNoPagesAndLeavingWhileOneShowsIsRefused()
    {
        GameObject option = Option();
        option.SendMessage("BtnProcess", new GameObject(j.PaneLoader.ShowForm(112733)));
        Tutorial tutorial = GameObject.Find(j.PaneLoader.ShowForm(18493)).GetComponent<Tutorial>();
        Assert.True(tutorial.eom);

        // As Init leaves it when pages show: leaving is refused before the tutorial is released (which ends it).
        tutorial.eom = false;
        option.SendMessage("BtnProcess", new GameObject(j.PaneLoader.ShowForm(63028)));
        EngineRun.Frames(10);

        Assert.False(tutorial.eom);
        Assert.Equal("Option_page", Application.loadedLevelName);
    }
}
