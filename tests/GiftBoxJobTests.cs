// gift box job: the box asks the server for the world's gifts and keeps them on their tabs in the reply's order
// (gifts, lotto, notes); accepting one gives its item to the player and it leaves the world's gifts.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GiftBoxJobTests
{
    static string[] Ids(PresentBox box, string list)
    {
        var rows = (IList)typeof(PresentBox).GetField(list, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        return rows.Cast<object>().Select(r => (string)r.GetType().GetField("idx").GetValue(r)).ToArray();
    }

    [Fact]
    public void GiftsAreListedOnTheirTabsAndAnAcceptedOneLeaves()
    {
        EngineRun.WithServer((server, log) =>
        {
            try
            {
                EngineRun.Start();
                EngineRun.Global();
                // the log-in's state (addresses, session, the gift box caps) and the room's controller under the name
                // that the box looks it up by (PresentBox.cs:179)
                GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = server.Address;
                GlobalData.sessionKey = "k";
                GlobalData.aka = GlobalData.akb = 30;
                new GameObject(j.PaneLoader.ShowForm(10080)).AddComponent<CategoryLogic>();
                Application.LoadLevelAdditive("PresentBoxPage");
                EngineRun.Frames(10);
                PresentBox box = GameObject.Find("GiftBox").GetComponent<PresentBox>();

                Assert.Equal(new[] { "1", "2" }, Ids(box, "giftList"));
                Assert.Equal(new[] { "3" }, Ids(box, "lottoItemList"));
                Assert.Equal(new[] { "4" }, Ids(box, "MemoList"));

                // the second gift's panel tap, then its popup's accept button (the first gift's index is refused by the
                // table's 1 at PresentBox.cs:1368; the button's name holds the token past its start, :1366)
                box.SendMessage("AcceptItem", 1);
                box.SendMessage("BtnProc_GiftBox", new GameObject("Btn" + j.PaneLoader.ShowForm(103504)));
                EngineRun.Frames(10);

                Assert.DoesNotContain(server.World.List("gifts"), g => (int)g["id"] == 2);
                Assert.Equal(2, server.World.List("items").Count(i => (int)i["id"] == 310));
                Assert.Single(log.ToString().Split('\n'), l => l.Contains("GiftBox.List"));
                Assert.Single(log.ToString().Split('\n'), l => l.Contains("GiftBox.Accept"));
            }
            finally
            {
                GlobalData.sessionKey = null;
                GlobalData.aka = GlobalData.akb = 0;
            }
        });
    }
}
