using System.IO;
using UnityEngine;
using Xunit;

// Playing a song: song select hands over the song code and loads GamePlay; the chart is read from the data folder,
// and the result leads on to the level-up and bonus wheel scenes, loaded beside the play scene.
public class PlayJobTests
{
    // From my room into song select, then what song select hands over for song 1 (SelectMusic.SongPick.cs:532, the song list's
    // displayOrder; the profile's avatar, ProfileBox_SelectAvata.cs:16) and the load of "GamePlay" (SelectMusic.Scores.cs:50).
    // Awake builds the play screen; Start stops at a table value (GamePlay.ScreenLayout.cs:340), so its next step, the play-item
    // use, is sent as Start sends it: the log-in server's world spends a heart and the reply is taken without fault.
    [Fact]
    public void SongFromSongSelectOpensThePlayAndSpendsAHeartInTheWorld()
    {
        var server = CashShopJobTests.MyRoom();
        try
        {
            GameObject.Find(j.PaneLoader.ShowForm(33735)).SendMessage("GoToSelectMusic");
            for (int i = 0; i < 60 && Application.loadedLevelName != "SelectMusic"; i++) Engine.Frame();
            GlobalData.loginSvrURI = server.Address + GameServer.Replies.Login.Folder;
            GlobalData.parentPropStore = "1";
            GlobalData.myAccountInfo.outputEnabled = GlobalData.myAccountInfo.nextContainer.ToString();
            Application.LoadLevel("GamePlay");
            EngineRun.Frames(3);
            var play = GameObject.Find("_GamePlay");
            Assert.NotNull(GameObject.Find("gplay_scene/content/Background"));

            int faults = Engine.Exceptions.Count;
            play.SendMessage("InsertPlaytem");
            EngineRun.Frames(30);

            Assert.Equal(4, (int)server.World.Section("money")["hearts"]);
            Assert.Equal(faults, Engine.Exceptions.Count);
        }
        finally
        {
            GlobalData.parentPropStore = string.Empty;
            CashShopJobTests.Close(server);
        }
    }

    // The song select hand-over (SelectMusic.SongPick.cs:532, SelectMusic.Scores.cs:46), then the level-up scene that the result
    // adds (GamePlay.ResultSequence.cs:775): it looks the play up under a table name (UILevelUp.cs:35) and attaches no second one.
    [Fact]
    public void LevelUpAfterASongAttachesNoSecondPlay()
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(5);
        GlobalData.parentPropStore = "1";
        Application.LoadLevel("GamePlay");
        EngineRun.Frames(3);

        Application.LoadLevelAdditive("LevelUpAni");
        EngineRun.Frames(3);

        Assert.Single(Object.FindObjectsOfType<GamePlay>());
    }

    // The shipped chart of song 1 stands where LoadKeynote (GamePlay.ChartLoading.cs:239) reads it: a few seconds, a handful of
    // notes in every difficulty.
    [Fact]
    public void ShippedChartOfSongOneIsShortAndFilled()
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(5);
        var sheet = new NoteSheet();

        Assert.True(new SFParser().LoadSFData(GlobalData.rootDataPath + StrCol.COL_UI_BLANK + "1" + StrCol.COL_UIPLAY_SNAKE, ref sheet));

        Assert.True(sheet._totalBeat * 60f / sheet.bpm <= 5f);
        for (var d = EKeyNoteDifficulty.Easy; d < EKeyNoteDifficulty.Max; d++)
        {
            int notes = 0;
            foreach (KeyNoteNode node in sheet.GetNodeArray(d)) notes += node.GetKeyNoteArray().Count;
            Assert.Equal(6, notes);
        }
    }

    // The replay of a played song (GamePlay.Coroutines.cs:346) goes up to the server stand-in, which keeps it; a reply of
    // success (error_code 0, new_instance 1) unlocks the result screen.
    [Fact]
    public void ReplayOfAPlayedSongIsUploaded()
    {
        using (var server = GameServer.Server.Start(0))
        {
            try
            {
                EngineRun.Start();
                Application.LoadLevel(Scenes.First);
                EngineRun.Frames(5);
                GlobalData.mainSvrURI = server.Address;
                var replay = new GameObject("_GamePlay").AddComponent<ReplayManager>();
                EngineRun.Frames(1);

                replay.ExportReplayToServer(1, 3, 9000, 6, 6, 0, 0, 0, 0, new byte[6], 0, 0, 0, 0);
                for (int i = 0; i < 600 && !replay.exportDone; i++) EngineRun.Frames(1);

                Assert.True(replay.exportDone);
                Assert.Equal(ReplayManager.INPUT_LOCK.INPUT_UNLOCK, replay.inputLock);
                Assert.Single(server.World.List("replays"));
            }
            finally
            {
                GlobalData.mainSvrURI = null;
            }
        }
    }

    // A reply that is no XML, or one with the server's error code whatever new_instance says, opens the network error and
    // still ends the upload that the result screen waits for (GamePlay.Coroutines.cs:350), unlocking the screen.
    [Theory]
    [InlineData("<unclosed")]
    [InlineData("<r><error_code>5</error_code><new_instance>1</new_instance></r>")]
    public void ReplayUploadAnsweredWithNoXmlOrAnErrorStillEnds(string reply)
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(5);
        var replay = new GameObject("_GamePlay").AddComponent<ReplayManager>();
        EngineRun.Frames(1);

        replay.SendMessage("Recv_sendAddReplayData", reply);

        Assert.True(replay.exportDone);
        Assert.Equal(ReplayManager.INPUT_LOCK.INPUT_UNLOCK, replay.inputLock);
    }
}
