// Boots the app's start scene through its own classes (checkversion, InitGame, BgAudioManage, AndroidCloseApp)
// on the engine stand-in, as a first run with no network, and checks what the screen shows.
using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

// The engine stand-in keeps one game per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartSceneTest
{
    [Fact]
    public void FirstRunShowsStartUpTextAndConsentPanel()
    {
        string data = Path.Combine(Path.GetTempPath(), "start-scene-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        try
        {
            Player.Reset();
            Scenes.Install();
            Player.Boot(Scenes.Start);
            Player.Wait(1f);

            string screen = Player.Tree();
            Assert.Contains("text [正在读取启动配置...]", screen);
            Assert.Contains("PrivatePanel(Clone)", screen);
            Assert.Equal(Scenes.Start, UnityEngine.Application.loadedLevelName);
        }
        finally
        {
            Player.Reset();
            if (Directory.Exists(data)) Directory.Delete(data, true);
        }
    }
}
