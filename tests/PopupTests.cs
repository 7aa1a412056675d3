// The game's shared message and popup (ShortTimeMessage) as the title's code opens them, with the shipped text table
// (run/Resources/TaiwanDesc.txt: each text a token of its own name).
using System.IO;
using UnityEngine;
using Xunit;

public class PopupTests
{
    /// <summary>
    /// Loads the first scene and then "Main1", two frames each so their Awake and Start run, and
    /// returns the title's object that the tests send button and reply messages to.
    /// </summary>
    static GameObject Title()
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(2);
        Application.LoadLevel("Main1");
        EngineRun.Frames(2);
        return GameObject.Find("NetworkTitle");
    }

    /// <summary>
    /// Looks the shared message object up by name on each call, so each call finds it afresh.
    /// </summary>
    static ShortTimeMessage Messages() { return GameObject.Find("IlhCPw==").GetComponent<ShortTimeMessage>(); }

    [Fact]
    public void AccountLoginOffAndroidShowsTheOtherDeviceMessage()
    {
        GameObject title = Title();
        // Cleared here so the later check sees only scenes loaded after the button, not the two
        // that Title loaded.
        EngineRun.Loaded.Clear();

        title.SendMessage("BtnProcess", new GameObject("Btn_NexonLogin"));
        EngineRun.Frames(40);

        Assert.Equal(TextDescInfo.E_OrtherDevice.ToString(), Messages().messageLabel.text);
        Assert.True(Messages().messageBox.activeSelf);
        Assert.Empty(EngineRun.Loaded);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AccountNumberErrorPopupsOkRestartsTheTitle()
    {
        GameObject title = Title();
        EngineRun.Loaded.Clear();

        // Handed in as the service reply: result 0 with minor code -227, whose popup text and
        // button label are checked next.
        title.SendMessage("Recv_reqNexonService", "<r><result>0</result><result_minor>-227</result_minor></r>");
        Assert.Equal(TextDescInfo.E_Netsys_Error_14.ToString(), Messages().popup.infoLabel.text);
        Assert.Equal(TextDescInfo.MSG_Notice_33.ToString(), Messages().popup.button1Label.text);

        var output = new StringWriter();
        new Actions(10, output).Run(new[] { "click Popup_Mask/btn_1", "wait 2" });

        // The OK loads the title scene and nothing else.
        Assert.Equal(new[] { NxLevelDefinition.SceneName_Title }, EngineRun.Loaded.ToArray());
        Assert.Empty(Engine.Exceptions);
    }
}
