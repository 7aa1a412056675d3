// Trial play without an account: the title's trial button, its popup and the fade lead to song select in guest mode;
// a pick past the trial limit is refused there. The loading overlay's fade callback is what starts the trial.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TrialTests
{
    /// <summary>
    /// Field reads an instance field by name, public or not, from the object's runtime type. For an
    /// unknown name, GetField returns null and GetValue throws.
    /// </summary>
    static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    [Fact]
    public void TrialButtonOpensGuestSongSelectAndRefusesAPickPastTheLimit()
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(2);
        Application.LoadLevel("Main1");
        EngineRun.Frames(2);
        var title = GameObject.Find("NetworkTitle");
        // The handlers get a fresh GameObject named like the button, so they react to the name
        // alone.
        title.SendMessage("BtnProcess", new GameObject("Btn_TrialLogin"));
        Assert.True(((GameObject)Field(title.GetComponent<NetworkTitle>(), "m_TrialPopup")).activeSelf);

        // Btn_right closes the popup without leaving: 200 frames later the scene is still Main1.
        title.SendMessage("BtnProc_TrialPopup", new GameObject("Btn_right"));
        EngineRun.Frames(200);
        Assert.Equal("Main1", Application.loadedLevelName);

        title.SendMessage("BtnProc_TrialPopup", new GameObject("Btn_left"));
        // Btn_left starts the trial through the fade. The loop waits up to 300 frames for
        // SelectMusic and stops as soon as it loads.
        for (int i = 0; i < 300 && Application.loadedLevelName != "SelectMusic"; i++) EngineRun.Frames(1);
        Assert.Equal("SelectMusic", Application.loadedLevelName);
        var select = GameObject.Find("SelectMusic").GetComponent<SelectMusic>();
        Assert.True((bool)Field(select, "isGuestMode"));

        // Exceptions are cleared first, so the check sees only what the start button raises. The
        // refusal shows as an exception from OpenTrialCompletePopup.
        Engine.Exceptions.Clear();
        select.gameObject.SendMessage("ControlMenu", new GameObject("Button_Start"));
        Assert.Contains(Engine.Exceptions, e => e.StackTrace.Contains("SelectMusic.OpenTrialCompletePopup"));
    }

    [Fact]
    public void FadeCallbackRunsOnceWhenTheFadeEndsThoughItsDeadlineIsShorter()
    {
        EngineRun.Start();
        var loading = new GameObject("LoadingUI").AddComponent<LoadingUI>();
        EngineRun.Frames(1);
        int calls = 0;
        // With 0.5 and 1.0, there is no call after 54 frames and exactly one by frame 66. There
        // are still no more after 60 further frames, and the overlay ends hidden.
        loading.ActiveLoadingFunc(0.5f, 1.0f, () => calls++);
        EngineRun.Frames(54);
        Assert.Equal(0, calls);
        EngineRun.Frames(12);
        Assert.Equal(1, calls);
        EngineRun.Frames(60);
        Assert.Equal(1, calls);
        Assert.False(loading.mLoadingGo.activeSelf);
    }

    [Fact]
    public void FadeCallbackAskedDuringTheEntryFadeOutStillRunsAndAShownOverlayStays()
    {
        EngineRun.Start();
        var loading = new GameObject("LoadingUI").AddComponent<LoadingUI>();
        EngineRun.Frames(1);
        loading.ActiveLoading(false);
        int calls = 0;
        // This callback is asked while the hide fade-out started above is still running. It still
        // runs once within 180 frames.
        loading.ActiveLoadingFunc(0.5f, 0.5f, () => calls++);
        EngineRun.Frames(180);
        Assert.Equal(1, calls);

        loading.ActiveLoading(true);
        EngineRun.Frames(60);
        Assert.True(loading.mLoadingGo.activeSelf);
    }
}
