// Song selection: a song entry shows the generic level sprite of its play type, counted 1 to 4; the room owner's reply
// sets the owner only when it passes the network check.
using System.Linq;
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

    [Theory]
    [InlineData(1, "Rena")]
    [InlineData(0, "kept")]
    public void RoomOwnerReplySetsTheOwnerOnlyWhenItPassesTheCheck(int result, string owner)
    {
        EngineRun.Start();
        EngineRun.Global();
        GlobalData.ROOM_OWNER_INFO = new UserAccountData { nameEnabled = "kept" };
        var manager = new GameObject("m").AddComponent<SelectMusicNetworkManager>();
        string numbers = string.Concat(new[] { "save_boys", "save_girls", "query_before_lat", "query_before_lon", "age", "instance", "grantee",
                                                "config", "reason_map", "country", "pets", "query_before_node" }.Select(n => "<" + n + ">0</" + n + ">"));
        string texts = string.Concat(new[] { "child_filter", "query_before_scene", "last_color", "last_window", "query_after", "lieu_name_v" }.Select(n => "<" + n + "/>"));
        string check = "<" + j.PaneLoader.ShowForm(9891) + ">" + result + "</" + j.PaneLoader.ShowForm(9891) + "><" + j.PaneLoader.ShowForm(9931) + ">0</" + j.PaneLoader.ShowForm(9931) + ">";
        typeof(SelectMusicNetworkManager).GetMethod("Recv_sendReqMatchUserInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(manager, new object[] { "<r>" + check + "<Dialog>Rena</Dialog>" + numbers + texts + "</r>", "2002" });
        Assert.Equal(owner, GlobalData.ROOM_OWNER_INFO.nameEnabled);
    }
}
