using System.IO;
using UnityEngine;
using Xunit;

// The start against the game server's stand-in: the version check reaches it, the client saves its reply as the
// settings file that GlobalData reads for the server addresses, and the download scene is loaded.
public class ServerTests
{
    [Fact]
    public void VersionCheckSavesTheStandInsAddressesAndLoadsTheDownloadScene()
    {
        EngineRun.WithServer((server, log) =>
        {
            EngineRun.Start();
            Application.LoadLevel(Scenes.First);
            EngineRun.Frames(900);

            Assert.Equal(new[] { Scenes.First, NxLevelDefinition.SceneName_Title, j.PaneLoader.ShowForm(98924) }, EngineRun.Loaded.ToArray());
            Assert.Empty(Engine.Exceptions);
            Assert.Single(log.ToString().Split('\n'), line => line.Contains("Version.ServerInfo"));
            string settings = File.ReadAllText(Application.dataPath + j.PaneLoader.ShowForm(8403) + j.PaneLoader.ShowForm(18643));
            Assert.Contains(server.Address, settings);

            GlobalData.LoadBeginInfo();
            Assert.Equal(new[] { server.Address, server.Address + GameServer.Replies.Login.Folder, server.Address, server.Address },
                         new[] { GlobalData.mainSvrURI, GlobalData.loginSvrURI, GlobalData.resourceSvrURI, GlobalData.chatSvrURI });
        });
    }
}
