// Gameplay replays: ImportReplay reads back a record in ExportReplayToServer's layout and drops one that fails a check.
using System.IO;
using UnityEngine;
using Xunit;

public class PlayTests
{
    const int Magic = 'R' | 'p' << 8 | 'l' << 16 | '2' << 24;

    // The record in the layout ExportReplayToServer writes, with its checksum.
    static MemoryStream Record(byte[] notes, int magic, short checksumFault)
    {
        int[] head = { 7, 3, 12345, 5, 3, 2, 1, 0, 0 }; // songID, param, score, maxCombo, great, good, cool, bad, miss
        short sum = (short)(3 ^ 7 ^ 0 ^ 12345 ^ 5 ^ 3 ^ 2 ^ 1); // param ^ songID ^ score high ^ score low ^ the counts
        for (int i = 0; i < notes.Length; i += 10) sum += (short)notes[i];
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write(magic);
        foreach (int v in head) w.Write(v);
        w.Write((short)(sum + checksumFault));
        w.Write(notes.Length);
        w.Write(notes);
        w.Write((short)2); w.Write((short)9); w.Write(40); w.Write(0);
        w.Flush();
        return ms;
    }

    [Fact]
    public void ImportReplayReadsBackARecordOfTheSameChart()
    {
        EngineRun.Start();
        var replay = new GameObject("replay").AddComponent<ReplayManager>();
        GlobalData.MS = Record(Notes(25), Magic, 0);

        Assert.True(replay.ImportReplay(25));
        Assert.Null(GlobalData.MS);
        Assert.Equal(12345, replay.replayStatus.score);
        Assert.Equal(Notes(25), replay.replayData);
        Assert.Equal(40, replay.replayStatus.feverScore);
    }

    static byte[] Notes(int n) { var b = new byte[n]; for (int i = 0; i < n; i++) b[i] = (byte)(200 + i); return b; }

    [Theory]
    [InlineData(Magic, 24, (short)0)]      // another chart's note count
    [InlineData(Magic, 25, (short)1)]      // a checksum that does not match
    [InlineData(0x31706C52, 25, (short)0)] // another format tag
    public void ImportReplayDropsARecordThatFailsACheck(int magic, int keyNotes, short checksumFault)
    {
        EngineRun.Start();
        var replay = new GameObject("replay").AddComponent<ReplayManager>();
        GlobalData.MS = Record(Notes(25), magic, checksumFault);

        Assert.False(replay.ImportReplay(keyNotes));
        Assert.Null(GlobalData.MS);
    }
}
