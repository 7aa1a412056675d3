// Song selection: a song entry shows the generic level sprite of its play type, counted 1 to 4; the room owner's reply
// sets the owner only when it passes the network check; each category's order holds for songs before the normal set.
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

    // Every category's comparer orders songs placed before the normal set (id below 890) the same way whichever side
    // they stand on, and a song against itself as equal, so the sort and the group boundaries after it hold.
    [Fact]
    public void CategoryOrdersHoldForSongsBeforeTheNormalSet()
    {
        var songs = new[] { 5, 7, 901, 902 }.Select(id => new MusicLoadManager.MusicInfo { id = id, levelNum = id % 3 }).ToArray();
        var comparers = typeof(SelectMusic).GetNestedTypes(System.Reflection.BindingFlags.NonPublic)
            .Where(t => typeof(System.Collections.Generic.IComparer<MusicLoadManager.MusicInfo>).IsAssignableFrom(t)).ToList();
        Assert.Equal(13, comparers.Count);
        foreach (var type in comparers)
        {
            var comparer = (System.Collections.Generic.IComparer<MusicLoadManager.MusicInfo>)System.Activator.CreateInstance(type);
            foreach (var a in songs)
                foreach (var b in songs)
                    Assert.True(System.Math.Sign(comparer.Compare(a, b)) == -System.Math.Sign(comparer.Compare(b, a)), type.Name + " " + a.id + "/" + b.id);
        }
    }
}
