// The book store jobs, each run from the start as a user does (StartRun) against the web-server stand-in: the
// "My AR" browser (kinds and books with covers; a book's download with pause and resume; a downloaded book opens
// "ARGame"), the downloaded-book list (kept over a restart; long press, then delete), the catalogue panels of the
// start scene (shelves, a kind's books with download, stop, re-download and delete, kept over a restart; a finished
// book opens "AR"), the favourites (kept over a restart, listed in the collection panel), the field browser of the
// main menu (a field's description panel with its books: download, favourite, open "AR_field", whose back returns).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

public class CatalogueTests
{
    /// <summary>
    /// Each job's first run opens with this tap on the privacy panel's agree button; later runs of
    /// the same StartRun begin with a plain wait, so the panel is not expected again.
    /// </summary>
    const string Agree = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 6";
    const string MyAR = "wait 2; tap UI Root/UIContainer/MainMenuUI(Clone)/myAR; wait 3";
    const string Shelf = "UI Root/PanelScrollView/TypeGrid(Clone)/TypeGrid/";
    /// <summary>
    /// The first book tile on the shelf; "/down" and "/pause" address its child buttons, and `tree`
    /// of it prints the tile with its children two spaces in.
    /// </summary>
    const string Book = Shelf + "Type(Clone)";
    /// <summary>
    /// Relative path used both on the server, under LocalRepository, and on the device through
    /// run.Local, so the two copies can be compared byte for byte.
    /// </summary>
    const string Bear = "Card/AnimalBook/bear55.assetbundle";

    internal static byte[] Served(StartRun run, string path)
    {
        using (var http = new HttpClient())
            return http.GetByteArrayAsync(run.Server + "/androidApp1/game/LocalRepository/" + path).Result;
    }

    // The first group of each match of the pattern.
    static string[] All(string output, string pattern)
    {
        // The pattern needs one capturing group; with no match the result is an empty array, which
        // makes the length checks that follow fail.
        return Regex.Matches(output, pattern).Select(m => m.Groups[1].Value).ToArray();
    }

    // The fill of a book's progress sprite after each `tree` of the book (1: nothing downloaded, 0: all).
    static float[] Fills(string output, string sprite)
    {
        // "\n  " plus the name matches only a direct child of the tree's root, so the deeper masks
        // in a `tree UI Root` are not counted; "[ 0.35]" gives 0.35 and "[]" gives 1, parsed with
        // the invariant culture so the dot is always the decimal point.
        return All(output, @"\n  " + sprite + @" \[ ?([0-9.]*)\]").Select(v => v == "" ? 1f : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
    }

    [Fact]
    public void MyARShowsCoversDownloadsPausesResumesAndOpensTheBook()
    {
        using (var run = new StartRun(withServer: true))
        {
            // Three `tree` calls of the book follow the download: half a second in and paused, two
            // seconds later still paused, and after resuming and twelve seconds; then tapping the
            // tile opens the book.
            string output = run.Run(Agree + "; " + MyAR + "; tree UI Root; tap " + Book + "/down; wait 0.5; tap " + Book + "/pause; tree " + Book
                + "; wait 2; tree " + Book + "; tap " + Book + "/down; wait 12; tree " + Book + "; tap " + Book + "; wait 2");
            Assert.Contains("kind(Clone) [Animal]", output);
            // Before any download the tile's mask label is empty, which Fills reads as nothing
            // downloaded.
            Assert.Contains("Type(Clone) [AnimalBook]\n          down\n          mask []\n        Type(Clone) [OceanBook]", output);

            float[] masks = Fills(output, "mask");
            // Some but not all of the book after half a second, the same fill after two paused
            // seconds, and 0 once resumed and finished; the fills go into the failure message.
            Assert.True(masks.Length == 3 && masks[0] > 0f && masks[0] < 0.8f && masks[1] == masks[0] && masks[2] == 0f, string.Join(" ", masks));
            // The paused part stays; resuming asks for the rest from where it stopped (the bytes written before).
            string[] resumed = All(output, @"位移\D{0,3}([1-9]\d*)");
            // One log line carries a non-zero number after that marker, and it must equal one of
            // the per-write byte counts logged, so the resumed request starts where the writes had
            // reached.
            Assert.True(resumed.Length == 1 && All(output, @"本次写入文件字节数:(\d+)").Contains(resumed[0]), output);
            // Identical bytes show the pause and resume left no gap and no repeated part in the
            // file.
            Assert.Equal(Served(run, Bear), File.ReadAllBytes(run.Local(Bear)));

            Assert.Contains("[host] scene ARGame", output);
            // The prefs hold the opened book's name after the scene change.
            Assert.Contains("\"lastBookName\": {\n    \"string\": \"AnimalBook\"", run.Prefs());
        }
    }

    [Fact]
    public void DownloadedBookIsListedAfterRestartAndLongPressDeletesItAndItsFiles()
    {
        using (var run = new StartRun(withServer: true))
        {
            // A first run only downloads the book; the next run of the same StartRun is the
            // restart, with the data left in place.
            run.Run(Agree + "; " + MyAR + "; tap " + Book + "/down; wait 12");
            Assert.True(File.Exists(run.Local(Bear)));

            // A downloaded book appears as a "Book(Clone)" tile on the same grid, not as
            // "Type(Clone)".
            string downed = Shelf + "Book(Clone)";
            string output = run.Run(MyAR + "; tree " + downed + "; press " + downed + " 1.5; tree " + downed + "; tap " + downed + "/delete; wait 1");
            // The two trees back to back: the tile alone before the 1.5 s press, then with its
            // delete child after it.
            Assert.Contains("\nBook(Clone) [AnimalBook]\nBook(Clone) [AnimalBook]\n  delete\n", output);
            // The downloaded-book index is emptied, not removed.
            Assert.Equal("{\"BookDatas\":[]}", File.ReadAllText(run.Local("db1.json")));
            // Both cards and both face files of the book must be gone, not just the card that was
            // compared.
            foreach (string file in new[] { Bear, "Card/AnimalBook/rabbit55.assetbundle", "Face/AnimalBook/AnimalBook.dat", "Face/AnimalBook/AnimalBook.json" })
                Assert.False(File.Exists(run.Local(file)), file);

            // A third run checks that the deletion also holds over a restart.
            Assert.DoesNotContain("Book(Clone)", run.Run(MyAR + "; tree UI Root"));
        }
    }

    const string Panels = "UI Root/PanelManager/PanelContainer/";
    const string Shelves = Panels + "Panel_All(Clone)/BookListOfKindContainer/BookListOfKind(Clone)/";
    const string Item = Panels + "Panel_Kind(Clone)/BookListItemContainer/BookListItem(Clone)";

    [Fact]
    public void PanelsShowShelvesAndAKindsBooksThatDownloadStopRedownloadDeleteAndOpenAR()
    {
        using (var run = new StartRun(withServer: true))
        {
            // Five trees of the kind's item are taken: before download, just after stop, two
            // seconds later, after re-download, and after delete.
            string output = run.Run(Agree + "; tap UI Root/PanelManager/select; wait 1; tree " + Panels + "Panel_All(Clone); tap " + Shelves + "m_Mainkind; wait 1; tree "
                + Item + "; tap " + Item + "/down; wait 3; tap " + Item + "/stop; tree " + Item + "; wait 2; tree " + Item + "; tap " + Item + "/redown; wait 12; tree " + Item
                + "; tap " + Item + "/delete; wait 1; tree " + Item);
            Assert.Contains("        BookListOfType(Clone)\n          m_UILabel [动物乐园]\n          typeDescription [认识森林里的动物朋友]\n          m_UITexture [AnimalBook]", output);
            Assert.Contains("      m_Mainkind\n        m_UITexture [Animal]", output);
            Assert.Contains("\nBookListItem(Clone)\n  down\n  enter\n  collect_off\n  m_UILabel [动物乐园]", output);

            // The first child of the item after each of its trees, which is the action button that
            // is shown.
            string[] states = All(output, @"\nBookListItem\(Clone\)\n  (\w+)\n");
            float[] fills = Fills(output, "m_UISprite");
            // Stop swaps "down" for "redown", which stays while stopped; a finished book shows
            // "delete", and deleting brings "down" back.
            Assert.Equal(new[] { "down", "redown", "redown", "delete", "down" }, states);
            // fills[0] is not checked; fills[1] is partial after stop, fills[2] is unchanged two
            // seconds later, fills[3] is 0 when done and fills[4] is back to 1 after delete.
            Assert.True(fills[1] > 0f && fills[1] < 1f && fills[2] == fills[1] && fills[3] == 0f && fills[4] == 1f, string.Join(" ", fills));
            Assert.False(File.Exists(run.Local(Bear)));

            // A fresh download after the restart, fourteen seconds to finish, then back to the
            // shelves, where tapping the book's own tile opens it.
            output = run.Run("wait 2; tap UI Root/PanelManager/select; wait 1; tap " + Shelves + "m_Mainkind; wait 1; tap " + Item + "/down; wait 14; tap " + Panels
                + "Panel_Kind(Clone)/back; wait 2; tap " + Shelves + "BookListOfTypeContainer/BookListOfType(Clone); wait 3");
            Assert.Equal(Served(run, Bear), File.ReadAllBytes(run.Local(Bear)));
            Assert.Contains("[host] scene AR\n", output);
            // This scene records the book under "LastKey", where the My AR browser uses
            // "lastBookName".
            Assert.Contains("\"LastKey\": {\n    \"string\": \"AnimalBook\"", run.Prefs());

            // After a restart the kind's list shows the book downloaded.
            output = run.Run("wait 2; tap UI Root/PanelManager/select; wait 1; tap " + Shelves + "m_Mainkind; wait 1; tree " + Item);
            // After the restart the item shows "delete" first, the state of a downloaded book.
            Assert.Contains("\nBookListItem(Clone)\n  delete\n  enter\n", output);
        }
    }

    // A book's own panel lists each card's icon once, also after its download, which places them again.
    [Fact]
    public void BookPanelDownloadListsEachCardOnce()
    {
        using (var run = new StartRun(withServer: true))
        {
            string type = Panels + "Panel_Type(Clone)";
            string output = run.Run(Agree + "; tap UI Root/PanelManager/select; wait 1; tap " + Shelves + "BookListOfTypeContainer/BookListOfType(Clone); wait 3; tap "
                + type + "/down; wait 12; tree " + type);
            Assert.Contains("\n  delete\n", output);
            // The exact sequence fails if either icon is listed twice, because "texture" has to
            // follow rabbit55 directly.
            Assert.Contains("\n  grid\n    texture(Clone) [bear55]\n    texture(Clone) [rabbit55]\n  texture\n", output);
        }
    }

    [Fact]
    public void FavouritesSurviveARestartAndShowInTheCollection()
    {
        using (var run = new StartRun(withServer: true))
        {
            string type = Panels + "Panel_Type(Clone)/";
            // Tapping the book panel's collect_off is the only step of this run; the next run
            // checks that it was kept.
            run.Run(Agree + "; tap UI Root/PanelManager/select; wait 1; tap " + Shelves + "BookListOfTypeContainer/BookListOfType(Clone); wait 2; tap " + type + "collect_off");

            string collected = run.Run("wait 2; tap UI Root/PanelManager/select; wait 1; tree " + Panels + "Panel_All(Clone)/CollectListOfTypeContainer; tap "
                + Panels + "Panel_All(Clone)/collection; wait 1; tree " + Panels + "Panel_Collection(Clone)/BookListItemContainer");
            Assert.Contains("CollectListOfTypeContainer\n  CollectListOfType(Clone)\n    m_UILabel [动物乐园]", collected);
            // In the collection the item shows both collect_on and collect_delete after its
            // download and enter buttons.
            Assert.Contains("BookListItemContainer\n  BookListItem(Clone)\n    down\n    enter\n    collect_on\n    collect_delete\n    m_UILabel [动物乐园]", collected);

            // A third run removes the favourite from the book panel, and a fourth, just below,
            // checks that the collection row is gone.
            run.Run("wait 2; tap UI Root/PanelManager/select; wait 1; tap " + Shelves + "BookListOfTypeContainer/BookListOfType(Clone); wait 2; tap " + type + "collect_delete");
            Assert.DoesNotContain("CollectListOfType(Clone)", run.Run("wait 2; tap UI Root/PanelManager/select; wait 1; tree " + Panels + "Panel_All(Clone)/CollectListOfTypeContainer"));
            // With no favourites left, the saved collection is an empty string.
            Assert.Contains("\"Collection\": {\n    \"string\": \"\"", run.Prefs());
        }
    }

    [Fact]
    public void FieldBrowserShowsAFieldsBooksDownloadsKeepsTheFavouriteAndOpensARField()
    {
        using (var run = new StartRun(withServer: true))
        {
            const string Fields = "UI Root/UIContainer/MainMenuUI(Clone)/fields/";
            // The field's open button, shared by both runs so that each reaches the same detail
            // panel.
            const string Open = "tap " + Fields + "m_Fieldprefab(Clone)/m_b; wait 1";
            const string Detail = Fields + "m_obj/m_Detailprefab(Clone)";
            // A single run lists the fields, opens the first one, downloads its first book, marks
            // it as a favourite and prints that book's detail panel.
            string output = run.Run(Agree + "; tree " + Fields + "m_Fieldprefab(Clone); " + Open + "; tree " + Fields + "m_obj; tap " + Detail + "/m_down; wait 12; tap "
                + Detail + "/m_collection; tree " + Detail);
            Assert.Contains("m_text [Field0]\n  m_surfaceprefab(Clone)\n    m_button\n    m_image [AnimalBook 0]\n    m_text [动物乐园]\n  m_surfaceprefab(Clone)", output);
            // The first child named m_Detailprefab, without a clone suffix, is listed ahead of the
            // clones of the field's books.
            Assert.Contains("m_obj\n  m_Detailprefab\n  m_image [Field0]\n  m_description [动物]\n  m_name [Field0]\n  m_Detailprefab(Clone)", output);
            Assert.Contains("m_text [收藏]\n    m_image [OceanBook 0]\n    m_description [认识大海里的动物朋友]\n    m_chname [海洋世界]", output);
            // After the download and the favourite tap, the detail shows its buttons and the
            // favourite label.
            Assert.Contains("\nm_Detailprefab(Clone)\n  m_down\n  m_startscene\n  m_delete\n  m_collection\n  m_text [已收藏]\n  m_image [AnimalBook]\n", output);
            Assert.Equal(Served(run, Bear), File.ReadAllBytes(run.Local(Bear)));

            // After the restart, the field is reopened and the book's detail checked again, the
            // book is started, and the back button is tapped in the AR_field scene.
            output = run.Run("wait 2; " + Open + "; tree " + Detail + "; tap " + Detail + "/m_startscene; wait 3; tap UI Root/back; wait 4");
            // The favourite label is the same after the restart, so the favourite was kept.
            Assert.Contains("\n  m_text [已收藏]\n  m_image [AnimalBook]\n", output);
            Assert.Contains("[host] scene AR_field\n", output);
            // Back returns to the main menu.
            Assert.Contains("[host] scene StartSence\n", output.Substring(output.IndexOf("[host] scene AR_field\n")));
            Assert.Contains("\"LastKey\": {\n    \"string\": \"AnimalBook\"", run.Prefs());
        }
    }
}

// The download engine as the jobs use it, run in this process (it shares the engine stand-in with the start-up
// tests' in-process case): three downloads at once and the rest queued, sizes from HEAD, growing progress, pause
// and resume, completion; a package config that can't be read is reported through "ERROR_MESSAGE"; a failed download is tried
// again, three times in all.
[Collection("engine in process")]
public class DownloadEngineTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each one gets its own empty folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "download-test-" + Guid.NewGuid().ToString("N"));

    public DownloadEngineTests()
    {
        // GAME_DATA is pointed at this folder before any test body runs.
        Environment.SetEnvironmentVariable("GAME_DATA", dir);
    }

    public void Dispose()
    {
        UnityEngine.StandIn.Player.Reset();
        DownloadManager._instance = null;
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    /// <summary>
    /// The data and icon files share the URL and size; a size of 0 leaves it for the engine to
    /// learn from HEAD, and the icon's local path gets ".png" added.
    /// </summary>
    VRCardDownloadVo Card(string name, string url, long size)
    {
        var vo = new VRCardDownloadVo { name = name, filename = name };
        foreach (DownloadFileVo file in new[] { vo.data, vo.icon })
        {
            file.remoteUrl = url;
            file.totalBytes = size;
            file.localDir = dir + "/";
        }
        vo.data.localUrl = dir + "/" + name;
        vo.icon.localUrl = dir + "/" + name + ".png";
        return vo;
    }

    // Runs frames (the download manager's Update) until the condition holds or about 20 s have passed.
    static void FramesUntil(Func<bool> done)
    {
        // Returns quietly after 2000 frames, so a timeout shows up as a failed assert afterwards
        // rather than here.
        for (int i = 0; i < 2000 && !done(); i++) UnityEngine.StandIn.Player.Frame();
    }

    [Fact]
    public void ThreeDownloadAtOnceTheRestWaitAndAllFinishWithSizesFromHead()
    {
        using (var run = new StartRun(withServer: true))
        {
            string url = run.Server + "/androidApp1/game/LocalRepository/Card/AnimalBook/bear55.assetbundle";
            VRCardDownloadVo[] cards = Enumerable.Range(0, 4).Select(i => Card("card" + i, url, 0)).ToArray();
            foreach (VRCardDownloadVo card in cards) DownloadManager.instance.AddLoad(card);
            FramesUntil(() => cards[0].data.LoadedBytes > 0);
            float first = cards[0].data.Progress;

            // The card was built with size 0, so this 1048576 comes from the server's HEAD reply.
            Assert.Equal(1048576, cards[0].data.totalBytes);
            Assert.True(first > 0f && first < 1f, first.ToString());
            // While the first download is still under way, the fourth card's file does not exist
            // yet, because only three run at once and it waits in the queue.
            Assert.False(File.Exists(cards[3].data.localUrl));
            // Paused and at once resumed, the first goes on from where it stopped.
            DownloadManager.instance.Pause(cards[0]);
            DownloadManager.instance.Resume(cards[0]);
            FramesUntil(() => cards.All(c => c.DownloadCompleted));
            byte[] served = CatalogueTests.Served(run, "Card/AnimalBook/bear55.assetbundle");
            // All four, queued one included, end as exact copies of the served file.
            foreach (VRCardDownloadVo card in cards) Assert.Equal(served, File.ReadAllBytes(card.data.localUrl));
        }
    }

    [Fact]
    public void UnreadablePackageConfigIsReported()
    {
        var messages = new System.Collections.Generic.List<string>();
        EventListener.Callback listener = data => messages.Add(((ErrorWork)data).messsage);
        // Each reported error's message is collected, so the number of reports can be checked.
        EventListener.registerEvent("ERROR_MESSAGE", listener);
        try
        {
            var surface = new SurfaceDownloadVo { filename = "NoBook" };
            surface.json.localUrl = dir + "/NoBook.json";
            // With no file there, the call must return true; the report it makes is the first of
            // the two expected.
            Assert.True(DownloadManager.instance.ReadConfigFile(surface));
            Directory.CreateDirectory(dir);
            // Truncated JSON, which cannot be parsed.
            File.WriteAllText(surface.json.localUrl, "{\"AR_list\":");
            DownloadManager.instance.ReadConfigFile(surface);
            Assert.Equal(new[] { "文件错误,请删除该类，并重新下载！", "文件错误,请删除该类，并重新下载！" }, messages);
            // Neither failed read adds an entry to the package data.
            Assert.Empty(DownloadManager.instance.arcardpackageData);
        }
        finally
        {
            // Runs even when an assert fails, so the listener stays out of later tests.
            EventListener.deleteEvent("ERROR_MESSAGE", listener);
        }
    }

    [Fact]
    public void FailedDownloadIsTriedAgainThreeTimesInAll()
    {
        // Shared with the server thread: it counts requests and fails those up to `failures`.
        int requests = 0, failures = 1;
        byte[] body = System.Text.Encoding.UTF8.GetBytes("bear55\n");
        string address = StartUpTests.NoServer();
        var listener = new System.Net.HttpListener();
        listener.Prefixes.Add(address + "/");
        listener.Start();
        // A server that fails its first `failures` requests and then sends the file.
        System.Threading.Tasks.Task.Run(() =>
        {
            while (true)
            {
                System.Net.HttpListenerContext context;
                // GetContext throws once the listener is closed in the finally block, which ends
                // this loop.
                try { context = listener.GetContext(); } catch (Exception) { return; }
                // With failures at 1, request 1 gives 1 <= 1 and gets a 500, and request 2 gives 2
                // > 1 and gets a 200 with the body.
                bool fail = System.Threading.Interlocked.Increment(ref requests) <= System.Threading.Volatile.Read(ref failures);
                context.Response.StatusCode = fail ? 500 : 200;
                if (!fail) context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        try
        {
            VRCardDownloadVo once = Card("once", address + "/card", body.Length);
            DownloadManager.instance.AddLoad(once);
            FramesUntil(() => once.DownloadCompleted);
            // One failed request and one successful retry.
            Assert.Equal(2, requests);
            Assert.Equal(body, File.ReadAllBytes(once.data.localUrl));

            // From here every request fails.
            failures = int.MaxValue;
            requests = 0;
            VRCardDownloadVo never = Card("never", address + "/card", body.Length);
            DownloadManager.instance.AddLoad(never);
            // Waits for the third try, then three more seconds, to show that no fourth request
            // follows.
            FramesUntil(() => requests == 3);
            UnityEngine.StandIn.Player.Wait(3);
            Assert.Equal(3, requests);
            // After the three tries the card is left marked with a download error and not
            // completed.
            Assert.Equal(DownloadVo.Error.download_error, never.error);
            Assert.False(never.DownloadCompleted);
        }
        finally
        {
            listener.Close();
        }
    }
}
