// Song select and ranking against the game server's stand-in: the shipped song list loads, and the ranking reply's
// groups come from the world. Start stops early in both scenes on table values (SelectMusic.5.cs:480,
// RankBox.cs:1457), so the ranking request is sent as the next step of its Start would send it.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SongSelectJobTests
{
    static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    [Fact]
    public void SongListLoadsAndRankingShowsTheWorldsGroups()
    {
        using (var server = GameServer.Server.Start(0))
        {
            server.Log = System.IO.TextWriter.Null;
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            try
            {
                EngineRun.Start();
                Application.LoadLevel(Scenes.First);
                EngineRun.Frames(2);
                GlobalData.mainSvrURI = server.Address;

                Application.LoadLevel("SelectMusic");
                EngineRun.Frames(2);
                var songs = (System.Collections.Generic.List<MusicLoadManager.MusicInfo>)Field(GameObject.Find("SelectMusic").GetComponent<SelectMusic>(), "musicList");
                var names = songs.ConvertAll(s => s.themeName);
                names.Sort(StringComparer.Ordinal);
                Assert.Equal(new[] { "Song 901", "Song 902" }, names.ToArray());

                Application.LoadLevel("m04.RankScene");
                EngineRun.Frames(2);
                var rank = GameObject.Find("RankBox");
                rank.SendMessage("SendReqRankList");
                EngineRun.Frames(10);
                var box = rank.GetComponent<RankBox>();
                Assert.Equal(3, ((ICollection)Field(box, "normalRankList")).Count);
                Assert.Equal(2, ((ICollection)Field(box, "secondRankList")).Count);
                Assert.Equal(1, ((ICollection)Field(box, "photoRankList")).Count);
                Assert.Equal(2, ((ICollection)Field(box, "fourthRankList")).Count);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", null);
            }
        }
    }
}
