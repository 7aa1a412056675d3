// myroom job: the gift icons of the gift list reply are laid out in the room; the balances a shop reply carries
// reach the stars and rubies that the shops check and the room shows.
using System.Linq;
using UnityEngine;
using Xunit;

public class MyRoomJobTests
{
    const string Gifts = "<r><item><itemIndex>7</itemIndex><send_d>u2</send_d><icon_no>1</icon_no><icon_param>0</icon_param><sPortrait>p2</sPortrait><childLock>0</childLock></item>" +
                         "<item><itemIndex>8</itemIndex><send_d>u3</send_d><icon_no>2</icon_no><icon_param>0</icon_param><sPortrait>p3</sPortrait><childLock>0</childLock></item></r>";

    [Fact]
    public void GiftListReplyPutsOneIconPerGiftInTheRoom()
    {
        EngineRun.Start();
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(1);
        GlobalData.sessionKey = "k";
        GlobalData.myAccountInfo.idPosition = "u1";
        Application.LoadLevel("MyRoom");
        EngineRun.Frames(2);

        GameObject.Find(j.PaneLoader.ShowForm(33735)).SendMessage("Recv_sendReqPack", Gifts);

        string[] icons = Object.FindObjectsOfType<GameObject>()
            .Where(o => o.transform.parent != null && o.transform.parent.parent != null && o.transform.parent.parent.name == "_RootPresentObj")
            .Select(o => o.name).OrderBy(n => n).ToArray();
        Assert.Equal(new[] { "7", "8" }, icons);
    }

    [Fact]
    public void MoneyReplyFillsStarsAndRubies()
    {
        EngineRun.Start();
        EngineRun.Global();
        PlayHeartManager phm = GlobalData.PHM;
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml("<r><" + j.PaneLoader.ShowForm(52813) + ">12</" + j.PaneLoader.ShowForm(52813) + "><" + j.PaneLoader.ShowForm(28295) + ">40</" + j.PaneLoader.ShowForm(28295) + "></r>");

        phm.ApplyMoneyNode(doc.FirstChild);

        Assert.Equal(12, phm.lastWindow);
        Assert.Equal(40, phm.queryInstance);
        phm.queryInstance -= 5;
        Assert.Equal(35, phm.cashCount);
    }
}
