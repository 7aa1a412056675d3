/*
 * Round-trips text through CheckJsNoteType's string encryption and checks CheckCharType's answers
 * for text against a set of character classes passed as an int.
 */
using Xunit;

// Every encrypted form field sent to the server goes through CheckJsNoteType; the nickname and input checks rest on CheckCharType.
public class CheckJsNoteTypeTests
{
    [Fact]
    public void EncryptedTextDecryptsBackUnderTheSameKey()
    {
        string plain = "uid=1234|score=98765|combo=321|a longer field that spans several cipher blocks";
        string sealedText = CheckJsNoteType.EncryptString(plain, "session-key");

        Assert.NotEqual(plain, sealedText);
        Assert.Equal(plain, CheckJsNoteType.DecryptString(sealedText, "session-key"));
        string underOtherKey;
        // A wrong key may either throw CryptographicException or decrypt to other text; either way
        // the plain text must not come back.
        try { underOtherKey = CheckJsNoteType.DecryptString(CheckJsNoteType.EncryptString(plain, "other-key"), "session-key"); }
        catch (System.Security.Cryptography.CryptographicException) { underOtherKey = null; }
        Assert.NotEqual(plain, underOtherKey);
    }

    [Fact]
    public void EmptyTextStaysEmpty()
    {
        Assert.Equal(string.Empty, CheckJsNoteType.EncryptString("", "k"));
        Assert.Equal(string.Empty, CheckJsNoteType.DecryptString(null, "k"));
    }

    /// <summary>
    /// The data read the classes as bit flags: 1 digits, 2 ASCII letters, 3 both; CJK ideographs
    /// need 16, fullwidth letters 8 and the ideographic comma 4; a space fails under 3; empty text
    /// fails even with all five bits set (31).
    /// </summary>
    [Theory]
    [InlineData("12345", 1, true)]
    [InlineData("12a45", 1, false)]
    [InlineData("abcXYZ", 2, true)]
    [InlineData("abc1", 2, false)]
    [InlineData("abc1", 3, true)]
    [InlineData("\u4e2d\u6587", 16, true)]
    [InlineData("\u4e2d\u6587", 3, false)]
    [InlineData("\uff21\uff22", 8, true)]
    [InlineData("\u3001", 4, true)]
    [InlineData("a b", 3, false)]
    [InlineData("", 31, false)]
    public void CheckCharTypeAcceptsOnlyTheAskedClasses(string text, int classes, bool expected)
    {
        Assert.Equal(expected, CheckJsNoteType.CheckCharType(text, classes));
    }
}
