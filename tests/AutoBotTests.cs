using System.Linq;
using Xunit;

// The rival bot and auto play judge each note through GameSub.GetAutoBotNote.
public class AutoBotTests
{
    static readonly KeyNote.JUDGE_COLOR[] Judgements =
    {
        KeyNote.JUDGE_COLOR.PERFECT, KeyNote.JUDGE_COLOR.COOL, KeyNote.JUDGE_COLOR.GOOD, KeyNote.JUDGE_COLOR.BAD,
        KeyNote.JUDGE_COLOR.MODELER_ERROR, KeyNote.JUDGE_COLOR.PLUGIN_ERROR,
    };

    // The bot's chance of a plug-in error comes from a table of three levels; higher play levels use the last one.
    [Theory]
    [InlineData(0)]
    [InlineData(4)]
    public void BotJudgesATapAtEveryPlayLevel(int playLevel)
    {
        EngineRun.Start();
        EngineRun.Global();
        byte judged = GameSub.GetAutoBotNote(true, playLevel, new UserAccountData(), new KeyNote { keyNoteType = EKeyNoteType.Once });

        Assert.Contains((KeyNote.JUDGE_COLOR)judged, Judgements);
    }

    [Fact]
    public void HeldNoteAlwaysCarriesTheBadMark()
    {
        EngineRun.Start();
        EngineRun.Global();
        var held = new KeyNote { keyNoteType = EKeyNoteType.LongNote };

        var judged = Enumerable.Range(0, 200).Select(_ => GameSub.GetAutoBotNote(false, 0, new UserAccountData(), held)).ToArray();

        Assert.All(judged, j => Assert.True((j & (byte)KeyNote.JUDGE_COLOR.BAD) != 0));
    }
}
