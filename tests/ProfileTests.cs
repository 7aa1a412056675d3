// Profile job: the birthday picker (BirthDate) gives the sign that the profile edit stores with the birthday; a board
// entry's text reaches its label when links are off.
using UnityEngine;
using Xunit;

public class ProfileTests
{
    // Signs run 1 (from 21 March) to 12; each cusp day falls on the side the picker's ranges name,
    // and the range that spans the new year (22 December to 19 January) is one sign.
    [Theory]
    [InlineData(3, 21, 1)]
    [InlineData(4, 20, 1)]
    [InlineData(8, 23, 6)]
    [InlineData(9, 23, 6)]
    [InlineData(12, 22, 10)]
    [InlineData(1, 19, 10)]
    [InlineData(1, 20, 11)]
    [InlineData(2, 19, 12)]
    [InlineData(3, 20, 12)]
    public void BirthSignFollowsThePickerRanges(int month, int day, int sign)
    {
        Assert.Equal(sign, BirthDate.GetBirthSign(month, day));
    }

    // With links off (GlobalData.aku) the label gets the entry's text as it is, so a recycled row drops its former text.
    [Fact]
    public void BoardTextWithLinksOffIsShownPlain()
    {
        EngineRun.Start();
        var label = new GameObject("text").AddComponent<UILabel>();
        label.text = "former entry";

        Assert.Null(ProfileBoard.SetText_DecodeURL(label, "see <a href=\"http://x\">x</a>"));
        Assert.Equal("see <a href=\"http://x\">x</a>", label.text);
    }
}
