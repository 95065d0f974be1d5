// The advert shown once a start (InitGame.showAdvert, Resources "Advertising"): the list (DemandJson), its entries
// (GetJson) and the banners (AdvertDownloadManager), run from the start against the web-server stand-in.
using System;
using System.IO;
using System.Linq;
using Xunit;

public class AdvertTests
{
    const string Grid = "tree UI Root/UIContainer/Advertising(Clone)/Grid";

    static int Banners(string screen)
    {
        return screen.Split('\n').Count(l => l.Trim().StartsWith("Texture(Clone)"));
    }

    [Fact]
    public void FirstStartDownloadsListAndBannersAndNextStartShowsThemAgain()
    {
        using (var run = new StartRun(withServer: true))
        {
            string first = run.Run("wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 8; " + Grid);
            string files = Path.Combine(run.Data, "files");

            Assert.Equal(2, Banners(first));
            using (var http = new System.Net.Http.HttpClient())
                foreach (string name in new[] { "banner1", "banner2" })
                    Assert.Equal(http.GetByteArrayAsync(run.Server + "/Advert/Android/" + name + ".jpg").Result, File.ReadAllBytes(Path.Combine(files, name + ".jpg")));
            Assert.True(File.Exists(Path.Combine(files, "OldJsonData.json")));
            Assert.False(File.Exists(Path.Combine(files, "NewJsonData.json")));

            string next = run.Run("wait 8; " + Grid);
            Assert.Equal(2, Banners(next));
        }
    }

    [Fact]
    public void ServerUnreachableOnNextStartShowsBannersOfOldList()
    {
        using (var run = new StartRun(withServer: true))
        {
            run.Run("wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 8");
            run.Server = StartUpTests.NoServer();

            string next = run.Run("wait 8; " + Grid);
            Assert.DoesNotContain("Exception:", next);
            Assert.Equal(2, Banners(next));
        }
    }
}
