/*
 * SFParser.LoadSFData is fed charts that Chart assembles byte by byte, and the tests read back
 * tempo, screen size, duration and each difficulty's nodes and notes from the NoteSheet it fills.
 * A chart whose version byte is not 0x0F is expected to be refused, leaving the sheet without
 * nodes.
 */
using System.IO;
using Xunit;

// Playing a song starts from its chart: SFParser reads the binary chart into the NoteSheet that judging walks.
public class ChartTests
{
    /// <summary>
    /// Writes the version byte, two shorts, the tempo float and a beat count of 2, then two nodes
    /// for every difficulty below Max; only the first node carries the given notes.
    /// </summary>
    static byte[] Chart(byte version, float beatsPerSecondMs, params (byte tick, byte type, byte lane, int sound)[] notesPerNode)
    {
        var stream = new MemoryStream();
        var w = new BinaryWriter(stream);
        w.Write(version);
        w.Write((short)1500);
        w.Write((short)0);
        w.Write(beatsPerSecondMs);
        w.Write(2); // total beats: two nodes per difficulty
        for (int difficulty = 0; difficulty < (int)EKeyNoteDifficulty.Max; difficulty++)
        {
            for (int beat = 0; beat < 2; beat++)
            {
                w.Write((byte)0);
                w.Write((byte)0);
                // The second node of each difficulty gets a note count of zero, which the first
                // test reads back as an empty note list.
                var notes = beat == 0 ? notesPerNode : new (byte, byte, byte, int)[0];
                w.Write((short)notes.Length);
                foreach (var n in notes)
                {
                    w.Write(n.Item1); w.Write(n.Item2); w.Write(n.Item3); w.Write(n.Item4);
                    // Each note ends with an int 0 and the difficulty's index, which the first
                    // test expects back as the note's _extra.
                    w.Write(0); w.Write(difficulty);
                }
            }
        }
        return stream.ToArray();
    }

    [Fact]
    public void ChartFillsEveryDifficultyWithItsNotesAndTempo()
    {
        byte[] bytes = Chart(0x0F, 500f, (3, (byte)EKeyNoteType.LongNote, 2, 7), (9, (byte)EKeyNoteType.Once, 4, 8));
        var sheet = new NoteSheet();

        Assert.True(new SFParser().LoadSFData(ref bytes, ref sheet));

        // 500 in the tempo field gives 60000 / 500 = 120 beats per minute, and the short 1500
        // written after the version byte is expected back as 1.5.
        Assert.Equal(120f, sheet.bpm, 3);
        Assert.Equal(1.5f, sheet._screenSize, 3);
        Assert.Equal(1f, sheet.duration, 3); // two beats of half a second
        foreach (EKeyNoteDifficulty d in new[] { EKeyNoteDifficulty.Easy, EKeyNoteDifficulty.Master })
        {
            var nodes = sheet.GetNodeArray(d);
            Assert.Equal(2, nodes.Count);
            var notes = nodes[0].GetKeyNoteArray();
            Assert.Equal(2, notes.Count);
            Assert.Equal(EKeyNoteType.LongNote, notes[0].keyNoteType);
            Assert.Equal(2, notes[0].lane);
            Assert.Equal(7, notes[0].soundIndex);
            Assert.Equal((int)d, notes[1]._extra);
            Assert.Empty(nodes[1].GetKeyNoteArray());
        }
    }

    [Fact]
    public void ChartOfAnotherVersionIsRefusedAndLeavesTheSheetEmpty()
    {
        byte[] bytes = Chart(0x0E, 500f, (1, 0, 1, 1));
        var sheet = new NoteSheet();

        Assert.False(new SFParser().LoadSFData(ref bytes, ref sheet));
        Assert.Empty(sheet.GetNodeArray(EKeyNoteDifficulty.Easy));
    }
}
