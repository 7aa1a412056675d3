// boot-title: the start-up download (FileDownLoader, FileHashUtil), the nickname check and the plug-in calls off Android.
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// Run drives a coroutine by hand. Each MoveNext advances it to its next yield, and one engine
    /// frame passes before the next step, so frame-based work inside the routine can finish. It
    /// returns once the routine ends.
    /// </summary>
    static void Run(System.Collections.IEnumerator routine)
    {
        while (routine.MoveNext()) EngineRun.Frames(1);
    }

    /// <summary>
    /// The downloaded bundle and the hash table both go under the data path's AssetBundles folder,
    /// so the hash check reads the table from the same place the test writes it.
    /// </summary>
    static string BundleFolder()
    {
        return Application.dataPath + "/AssetBundles/";
    }

    [Fact]
    public void DownloadedBundlePassesTheHashTableCheckUntilItChanges()
    {
        EngineRun.Start();
        string source = Path.Combine(Application.persistentDataPath, "pack01.unity3d");
        File.WriteAllText(source, "bundle bytes");
        string local = BundleFolder() + "pack01.unity3d";
        FileDownLoader fd = new FileDownLoader();
        fd.Set_NeedDown();

        // The source is a local file written just above, so the file URL lets the download routine
        // run to the end with no server.
        Run(fd.ServerFileDownload("file://" + source, local));

        Assert.Equal(eFILE_STATE.DOWNLOAD_FINISHED, fd.GetFileState());
        Assert.Equal(1f, fd.GetProgress());
        // The table entry is the hash of the file as written, in lower case. The second entry only
        // makes the table size two and is never compared.
        string hash = FileHashUtil.ComputeSHA1Hash(local);
        File.WriteAllText(BundleFolder() + Data.getHashName(),
            "<hash><file name=\"pack01.unity3d\">" + hash.ToLower() + "</file><file name=\"other.unity3d\">00</file></hash>");
        FileHashUtil.LoadHashTable();
        Assert.Equal(2, FileHashUtil.GetHashTableSize());
        Assert.True(fd.FileValidCheck(local));
        Assert.Equal(hash, FileHashUtil.CompareFileHash(local));

        // Rewriting the local file changes its hash, so the same table entry no longer matches.
        // The check then fails and CompareFileHash gives null.
        File.WriteAllText(local, "changed bytes");
        Assert.False(fd.FileValidCheck(local));
        Assert.Null(FileHashUtil.CompareFileHash(local));
    }

    [Fact]
    public void FailedDownloadKeepsItsErrorAndSetsProgressToMinusOne()
    {
        EngineRun.Start();
        FileDownLoader fd = new FileDownLoader();
        fd.Set_DownLoading();
        string local = BundleFolder() + "missing.unity3d";

        // The source file was never written, so this download fails.
        Run(fd.ServerFileDownload("file://" + Path.Combine(Application.persistentDataPath, "missing.unity3d"), local));

        // On failure, progress is -1 and an error is kept in lastColor. The state stays
        // DOWNLOADING, as set before the run, and nothing is written to the local path.
        Assert.Equal(-1f, fd.GetProgress());
        Assert.NotNull(fd.lastColor);
        Assert.Equal(eFILE_STATE.DOWNLOADING, fd.GetFileState());
        Assert.False(File.Exists(local));
    }

    /// <summary>
    /// Six CJK characters pass below, while seven are refused as too long, like thirteen letters.
    /// Spaces and punctuation count as bad characters, and a prohibited word anywhere in the name
    /// is reported.
    /// </summary>
    [Theory]
    [InlineData("a", TextDescInfo.ELanguageTable_INDEX_NICKNAME_SMALL)]
    [InlineData("abcdefghijklm", TextDescInfo.ELanguageTable_INDEX_NICKNAME_LARGE)]
    [InlineData("\u4e2d\u6587\u4e2d\u6587\u4e2d\u6587\u4e2d", TextDescInfo.ELanguageTable_INDEX_NICKNAME_LARGE)]
    [InlineData("abbadwordc", TextDescInfo.ELanguageTable_INDEX_BAD)]
    [InlineData("ab cd", TextDescInfo.ELanguageTable_INDEX_NICKNAME_BAD)]
    [InlineData("ab!cd", TextDescInfo.ELanguageTable_INDEX_NICKNAME_BAD)]
    public void NicknameCheckNamesTheFirstBrokenRule(string nickname, TextDescInfo message)
    {
        // Each case swaps in a text table where every message is "text " plus its id, so the
        // returned string names the rule that failed. The finally block restores the table even
        // when the assertion throws.
        TextLoad kept = UseNicknameTexts();
        try { Assert.Equal("text " + message, RegisterMember.CheckNickname(nickname)); }
        finally { RestoreTexts(kept); }
    }

    [Theory]
    [InlineData("abc123")]
    [InlineData("\u4e2d\u6587\u4e2d\u6587\u4e2d\u6587")]
    [InlineData("Ab9\u4e2d")]
    public void NicknameOfDigitsLettersAndCjkWithinTwelveCountsPasses(string nickname)
    {
        TextLoad kept = UseNicknameTexts();
        try { Assert.Null(RegisterMember.CheckNickname(nickname)); }
        finally { RestoreTexts(kept); }
    }

    static TextLoad UseNicknameTexts()
    {
        TextLoad kept = GlobalData.ResultTextLoad;
        GlobalData.ResultTextLoad = new TextLoad();
        GlobalData.ResultTextLoad.dicLabelInfo = new System.Collections.Generic.Dictionary<TextDescInfo, string>();
        foreach (TextDescInfo id in new[] { TextDescInfo.ELanguageTable_INDEX_NICKNAME_SMALL, TextDescInfo.ELanguageTable_INDEX_NICKNAME_LARGE,
            TextDescInfo.ELanguageTable_INDEX_BAD, TextDescInfo.ELanguageTable_INDEX_NICKNAME_BAD })
            GlobalData.ResultTextLoad.dicLabelInfo[id] = "text " + id;
        // While a case runs, the prohibited list holds only BADWORD. The lower-case "abbadwordc"
        // is expected to hit it, so the match does not depend on letter case.
        GlobalData.prohibitionWords.Clear();
        GlobalData.prohibitionWords.Add("BADWORD");
        return kept;
    }

    static void RestoreTexts(TextLoad kept)
    {
        GlobalData.ResultTextLoad = kept;
        // The list is emptied here rather than refilled with the words it held before.
        GlobalData.prohibitionWords.Clear();
    }

    [Fact]
    public void PluginCallsThatNeedTheAndroidActivityReturnQuietlyElsewhere()
    {
        EngineRun.Start();
        new GameObject("SOLMEVIAAndroidPluginManager", typeof(SOLMEVIAAndroidPluginManager));
        SOLMEVIAAndroidPluginManager plugin = SOLMEVIAAndroidPluginManager.Instance();

        // Off Android, each of these calls is expected to return without throwing.
        // Record.Exception gives null when the block throws nothing.
        Assert.Null(Record.Exception(() =>
        {
            plugin.CloseFacebookSession();
            plugin.GoogleMaketLink();
            plugin.TStoreMaketLink();
            plugin.ShowNotifyCation("http://example.invalid/event");
        }));
    }
}
