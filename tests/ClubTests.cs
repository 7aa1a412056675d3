// Club job: the club scene's controller (_ClubBase, ClubPlay) lays its side panels out from the screen's aspect ratio.
using UnityEngine;
using Xunit;

public class ClubTests
{
    // ScreenSet puts "Left" half the screen ratio to the left and "Right" the same distance to the right
    // (the mend: "Right" had been given the left panel's negative x).
    [Fact]
    public void ClubSceneSetsRightPanelMirrorOfLeft()
    {
        EngineRun.Start();
        EngineRun.Global();
        Application.LoadLevel("club");

        EngineRun.Frames(2);

        float left = GameObject.Find("Left").transform.localPosition.x;
        float right = GameObject.Find("Right").transform.localPosition.x;
        Assert.True(right > 0f, "Right panel x " + right);
        Assert.Equal(-left, right, 4);
    }
}
