// The book store jobs, each run from the start as a user does (StartRun) against the web-server stand-in: the
// "My AR" browser (kinds and books with covers; a book's download with pause and resume; a downloaded book opens
// "ARGame"), the downloaded-book list (kept over a restart; long press, then delete).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

public class CatalogueTests
{
    const string Agree = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 6";
    const string MyAR = "wait 2; tap UI Root/UIContainer/MainMenuUI(Clone)/myAR; wait 3";
    const string Shelf = "UI Root/PanelScrollView/TypeGrid(Clone)/TypeGrid/";
    const string Book = Shelf + "Type(Clone)";
    const string Bear = "Card/AnimalBook/bear55.assetbundle";

    static string Local(StartRun run, string path)
    {
        return Path.Combine(run.Data, "files", path);
    }

    static byte[] Served(StartRun run, string path)
    {
        using (var http = new HttpClient())
            return http.GetByteArrayAsync(run.Server + "/androidApp1/game/LocalRepository/" + path).Result;
    }

    // The first group of each match of the pattern.
    static string[] All(string output, string pattern)
    {
        return Regex.Matches(output, pattern).Select(m => m.Groups[1].Value).ToArray();
    }

    // The fill of the book's mask after each `tree` of the book (1: nothing downloaded, 0: all).
    static float[] Masks(string output)
    {
        return All(output, @"\n  mask \[ ?([0-9.]*)\]").Select(v => v == "" ? 1f : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
    }

    [Fact]
    public void MyARShowsCoversDownloadsPausesResumesAndOpensTheBook()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Agree + "; " + MyAR + "; tree UI Root; tap " + Book + "/down; wait 0.5; tap " + Book + "/pause; tree " + Book
                + "; wait 2; tree " + Book + "; tap " + Book + "/down; wait 12; tree " + Book + "; tap " + Book + "; wait 2");
            Assert.Contains("kind(Clone) [Animal]", output);
            Assert.Contains("Type(Clone) [AnimalBook]\n          down\n          mask []\n        Type(Clone) [OceanBook]", output);

            float[] masks = Masks(output);
            Assert.True(masks.Length == 3 && masks[0] > 0f && masks[0] < 0.8f && masks[1] == masks[0] && masks[2] == 0f, string.Join(" ", masks));
            // The paused part stays; resuming asks for the rest from where it stopped (the bytes written before).
            string[] resumed = All(output, @"位移\D{0,3}([1-9]\d*)");
            Assert.True(resumed.Length == 1 && All(output, @"本次写入文件字节数:(\d+)").Contains(resumed[0]), output);
            Assert.Equal(Served(run, Bear), File.ReadAllBytes(Local(run, Bear)));

            Assert.Contains("[host] scene ARGame", output);
            Assert.Contains("\"lastBookName\": {\n    \"string\": \"AnimalBook\"", File.ReadAllText(Path.Combine(run.Data, "playerprefs.json")));
        }
    }

    [Fact]
    public void DownloadedBookIsListedAfterRestartAndLongPressDeletesItAndItsFiles()
    {
        using (var run = new StartRun(withServer: true))
        {
            run.Run(Agree + "; " + MyAR + "; tap " + Book + "/down; wait 12");
            Assert.True(File.Exists(Local(run, Bear)));

            string downed = Shelf + "Book(Clone)";
            string output = run.Run(MyAR + "; tree " + downed + "; press " + downed + " 1.5; tree " + downed + "; tap " + downed + "/delete; wait 1");
            Assert.Contains("\nBook(Clone) [AnimalBook]\nBook(Clone) [AnimalBook]\n  delete\n", output);
            Assert.Equal("{\"BookDatas\":[]}", File.ReadAllText(Local(run, "db1.json")));
            foreach (string file in new[] { Bear, "Card/AnimalBook/rabbit55.assetbundle", "Face/AnimalBook/AnimalBook.dat", "Face/AnimalBook/AnimalBook.json" })
                Assert.False(File.Exists(Local(run, file)), file);

            Assert.DoesNotContain("Book(Clone)", run.Run(MyAR + "; tree UI Root"));
        }
    }
}
