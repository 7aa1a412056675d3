// Song selection: a song entry shows the generic level sprite of its play type, counted 1 to 4.
using UnityEngine;
using Xunit;

public class SongSelectTests
{
    [Theory]
    [InlineData(1, "Level_easy")]
    [InlineData(2, "Level_normal")]
    [InlineData(3, "Level_hard")]
    [InlineData(4, "Level_expert")]
    [InlineData(0, null)]
    public void SongEntryShowsTheLevelSpriteOfItsPlayType(int playType, string sprite)
    {
        EngineRun.Start();
        EngineRun.Global();
        var select = new GameObject("SelectMusic").AddComponent<SelectMusic>();
        var entry = new GameObject("song");
        var info = new GameObject("Info").transform;
        info.parent = entry.transform;
        foreach (string name in new[] { "Label_name", "Label_compositer" })
        {
            var label = new GameObject(name).AddComponent<UILabel>();
            label.font = label.gameObject.AddComponent<UIFont>();
            label.transform.parent = info;
        }
        var level = new GameObject("level").AddComponent<UISprite>();
        level.transform.parent = entry.transform;

        var song = new MusicLoadManager.MusicInfo { themeName = "t", compositerName = "c", playType = playType };
        entry.AddComponent<MusicItem>().Set(song, false, 0, 0, select);

        Assert.Equal(sprite != null, level.enabled);
        if (sprite != null) Assert.Equal(sprite, level.spriteName);
    }
}
