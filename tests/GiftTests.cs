// Roulette gifts: SaveFileWWW stores a downloaded item icon as exactly the bytes fetched.
using System.IO;
using UnityEngine;
using Xunit;

public class GiftTests
{
    static WWW Fetch(string path)
    {
        var www = new WWW("file://" + path);
        EngineRun.Frames(1);
        return www;
    }

    [Fact]
    public void SaveFileWWWLeavesNoTailOfALongerOldFile()
    {
        EngineRun.Start();
        string src = Path.Combine(Application.persistentDataPath, "new.bin");
        string dst = Path.Combine(Application.persistentDataPath, "icon.bin");
        File.WriteAllBytes(src, new byte[] { 1, 2, 3 });
        // The old eight-byte file is longer than the three fetched bytes, so any leftover tail
        // would show when the file is read back.
        File.WriteAllBytes(dst, new byte[] { 9, 9, 9, 9, 9, 9, 9, 9 });

        Assert.True(UIRoulette.SaveFileWWW(dst, Fetch(src)));
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(dst));
    }

    [Fact]
    public void SaveFileWWWWritesNothingWhenTheDownloadFailed()
    {
        EngineRun.Start();
        string dst = Path.Combine(Application.persistentDataPath, "icon.bin");
        File.WriteAllBytes(dst, new byte[] { 9, 9 });

        // Fetching a file that does not exist must return false and leave the old two bytes
        // untouched.
        Assert.False(UIRoulette.SaveFileWWW(dst, Fetch(Path.Combine(Application.persistentDataPath, "missing.bin"))));
        Assert.Equal(new byte[] { 9, 9 }, File.ReadAllBytes(dst));
    }
}
