// gacha job: the gacha scene asks the server for its lists; a draw the player can pay for is sent, the world gives
// its item and the balance drops; one the player cannot pay for is refused with no request.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaJobTests
{
    [Fact]
    public void DrawIsSentAndPaidAndTooLittleMoneySendsNothing()
    {
        EngineRun.WithServer((server, log) =>
        {
            try
            {
                EngineRun.Start();
                EngineRun.Global();
                // the log-in's state: server addresses, session, the gacha's ruby price and the ruby balance
                GlobalData.mainSvrURI = GlobalData.loginSvrURI = GlobalData.resourceSvrURI = server.Address;
                GlobalData.sessionKey = "k";
                GlobalData.aks = 10;
                GlobalData.PHM.queryInstance = 40;
                Application.LoadLevel("photo");
                EngineRun.Frames(10);
                GameObject gacha = GameObject.Find("GotchaBox");
                UILabel balance = GameObject.Find("CI_Ipoint_TEXT").GetComponent<UILabel>();

                gacha.SendMessage("BtnProcess", new GameObject("CSET_OkBTN_LABEL"));
                EngineRun.Frames(10);

                Assert.Equal("30", balance.text);
                Assert.Contains(server.World.List("items"), i => (int)i["id"] == 701);

                GlobalData.PHM.queryInstance = 5;
                gacha.SendMessage("BtnProcess", new GameObject("CSET_OkBTN_LABEL"));
                EngineRun.Frames(10);

                Assert.Single(log.ToString().Split('\n'), l => l.Contains("Gacha.List"));
                Assert.Single(log.ToString().Split('\n'), l => l.Contains("Gacha.UseItem"));
            }
            finally
            {
                GlobalData.sessionKey = null;
                GlobalData.aks = 0;
            }
        });
    }
}
