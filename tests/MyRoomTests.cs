// myroom: a push notice reaching the room (RequestFriendList) is shown through ShortTimeMessage; a comment's body is cut to eight characters.
using UnityEngine;
using Xunit;

public class MyRoomTests
{
    /// <summary>
    /// Builds a lone ShortTimeMessage on a fresh engine. The frame lets it set itself up before the
    /// label and holders are patched.
    /// </summary>
    static ShortTimeMessage Room()
    {
        EngineRun.Start();
        EngineRun.Global();
        ShortTimeMessage message = new GameObject("ShortTimeMessage", typeof(ShortTimeMessage)).GetComponent<ShortTimeMessage>();
        EngineRun.Frames(1);
        // As the message prefab holds them: the label's font, and the portrait holder inside its slot.
        message.messageLabel.font = new GameObject("font", typeof(UIFont)).GetComponent<UIFont>();
        GameObject.Find("IlhDCg==").transform.parent = GameObject.Find("IlhDCQ==").transform;
        return message;
    }

    /// <summary>
    /// A ten-character COMMENT body is cut to its first eight characters plus "...", after the name
    /// and a full-width colon. "short" stays whole, and a NOTICE shows only its body.
    /// </summary>
    [Theory]
    [InlineData("<Push><ThreadId>u7</ThreadId><Name>Mina</Name><CommentType>COMMENT</CommentType><Body>abcdefghij</Body></Push>", "Mina\uff1aabcdefgh...")]
    [InlineData("<Push><ThreadId>u7</ThreadId><Name>Mina</Name><CommentType>COMMENT</CommentType><Body>short</Body></Push>", "Mina\uff1ashort")]
    [InlineData("<Push><ThreadId>u7</ThreadId><Name>Mina</Name><CommentType>NOTICE</CommentType><Body>maintenance at noon</Body></Push>", "maintenance at noon")]
    public void PushNoticeIsShownInTheMessageBar(string push, string shown)
    {
        ShortTimeMessage message = Room();
        // The shared global flag lets COMMENT pushes through. The finally block resets it, so the
        // other test starts with it off.
        GlobalData.globalMe.forceNoticeReadingBoard = true;
        try
        {
            RequestFriendList.Recv_GCMMessage(push);
        }
        finally
        {
            GlobalData.globalMe.forceNoticeReadingBoard = false;
        }

        Assert.Equal(shown, message.messageLabel.text);
    }

    [Fact]
    public void CommentPushIsNotShownWhenTheBoardNoticeIsOff()
    {
        ShortTimeMessage message = Room();
        // A marker value, so an untouched label can be told apart from a new one.
        message.messageLabel.text = "before";

        RequestFriendList.Recv_GCMMessage("<Push><ThreadId>u7</ThreadId><Name>Mina</Name><CommentType>COMMENT</CommentType><Body>abcdefghij</Body></Push>");

        Assert.Equal("before", message.messageLabel.text);
    }
}
