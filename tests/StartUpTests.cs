// The start-up jobs of the start scene, each run from the start as a user does (StartRun): the consent gate, the
// version and config check, the catalogue and first download with its update progress, the offline start, and the
// Q and Escape keys; then the branches they rest on: the server's version reply and its server-update switch, and a
// failed download.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

[Collection("engine in process")]
public class StartUpTests
{
    /// <summary>
    /// Waits one second for the consent panel to appear, then taps its agree button; every first
    /// start of a fresh device begins with it, because until consent is stored no other start-up
    /// job runs.
    /// </summary>
    const string Agree = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn";

    /// <summary>
    /// Returns an empty string when the device has no PlayerPrefs file yet, so DoesNotContain
    /// checks can run before the app has written any pref, where reading the file directly would
    /// throw.
    /// </summary>
    static string Prefs(StartRun run)
    {
        string file = Path.Combine(run.Data, "playerprefs.json");
        return File.Exists(file) ? File.ReadAllText(file) : "";
    }

    // The last screen (`tree`) of a run's output.
    static string LastTree(string output)
    {
        // If the output holds no `tree` screen, LastIndexOf returns -1, Substring throws and the
        // test fails there rather than at an assertion.
        return output.Substring(output.LastIndexOf("\nUI Root\n", StringComparison.Ordinal));
    }

    // An address on this machine where no server listens (the server is down).
    internal static string NoServer()
    {
        // Port 0 lets the system pick a free port; once Stop frees it, nothing listens there, so
        // requests to the address are refused.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "http://127.0.0.1:" + port;
    }

    [Fact]
    public void ConsentPanelShowsUntilAgreedAndDecliningQuits()
    {
        // The three runs share one device (run.Data), so each run sees the prefs left by the one
        // before: declining stores no consent, agreeing stores it, and the third start skips the
        // panel.
        using (var run = new StartRun())
        {
            string declined = run.Run("wait 1; tree; tap UI Root/PrivatePanel(Clone)/quitBtn; tree");
            Assert.Contains("PrivatePanel(Clone)", declined);
            Assert.Contains("Application.Quit()", declined);
            Assert.DoesNotContain("enterApp", Prefs(run));

            string agreed = run.Run(Agree + "; wait 1; tree");
            Assert.DoesNotContain("PrivatePanel(Clone)", agreed);
            Assert.Contains("Prompt [没有网络，请检查网络设置！]", agreed);
            // The PlayerPrefs file is JSON that stores each key as an object holding its typed
            // value, here a string.
            Assert.Contains("\"enterApp\": {\n    \"string\": \"true\"", Prefs(run));

            Assert.DoesNotContain("PrivatePanel(Clone)", run.Run("wait 1; tree"));
        }
    }

    [Fact]
    public void VersionCheckCachesConfigDownloadsListedJsonAndStoresAssetVersion()
    {
        using (var run = new StartRun(withServer: true))
        {
            // No `tree` here: these checks read the app's log lines and the files it wrote under
            // persistentDataPath.
            string first = run.Run(Agree + "; wait 4");
            Assert.Contains("app资源版本没有更新", first);
            Assert.Contains("资源版本不对，下载4个json到本地", first);
            Assert.Contains("json下载完成", first);
            Assert.Contains("第一次进入场景", first);
            Assert.True(File.Exists(run.Local("Resources/Settings/JsonManager202012.txt")));
            foreach (string json in new[] { "UIJsonBuilding202012", "UISetting", "InitJson", "JsonBuildingFace" })
                Assert.True(File.Exists(run.Local("Json/" + json + "/" + json + ".txt")), json);
            // The stored asset version, read from the stub's config, is what lets the second start
            // find the versions equal and skip the json download.
            Assert.Contains("\"localAssetVersion\": {\n    \"float\": 1", Prefs(run));

            string next = run.Run("wait 2");
            Assert.Contains("资源版本一致，不更新资源", next);
            Assert.Contains("第一次进入场景", next);
        }
    }

    [Fact]
    public void FirstStartDownloadsCatalogueWithGrowingSizesThenNextStartGoesStraightToMainMenu()
    {
        using (var run = new StartRun(withServer: true))
        {
            // Ten screens half a second apart catch the download screen while it is still at zero;
            // the final wait lets the download finish before the last screen.
            string first = run.Run(Agree + string.Concat(Enumerable.Repeat("; wait 0.5; tree", 10)) + "; wait 3; tree");
            Assert.Contains("    m_UILabel [正在下载和更新资源......]\n    m_UISlider [0]\n    size [0M/0.3M]\n    panel_loading\n", first);
            string menu = LastTree(first);
            Assert.Contains("  UIContainer\n    MainMenuUI(Clone)\n      taobaoMall", menu);
            Assert.Contains("size [0.3M/0.3M]", menu);
            Assert.DoesNotContain("panel_loading", menu);
            Assert.DoesNotContain("正在下载和更新资源", menu);
            // 327680 bytes is 0.3125 of 1048576, in line with the 0.3M total shown in the size
            // label.
            Assert.Equal(327680, new FileInfo(run.Local("Kind/Animal/Animal.png")).Length);
            Assert.True(File.Exists(run.Local("InitFace/InitFace.dat")));

            string next = run.Run("wait 2; tree");
            Assert.Contains("MainMenuUI(Clone)", LastTree(next));
            Assert.DoesNotContain("开始下载或者跟新", next);
        }
    }

    [Fact]
    public void OfflineStartWarnsAndReachesMainMenuFromCache()
    {
        // The first block never has a completed start, so nothing is cached: with no server it
        // warns and, against a dead address, it stops at a different prompt.
        using (var run = new StartRun())
        {
            Assert.Contains("Prompt [没有网络，请检查网络设置！]", LastTree(run.Run(Agree + "; wait 3; tree")));
            // Server is read when each run starts its process, so changing it between runs changes
            // only the runs after it.
            run.Server = NoServer();
            string down = LastTree(run.Run("wait 3; tree"));
            Assert.Contains("Prompt [网络信号不好，无法启动！]", down);
            Assert.DoesNotContain("MainMenuUI(Clone)", down);
        }
        // The second block first completes an online start, so the cache lets later starts reach
        // the main menu with no server or a dead one.
        using (var run = new StartRun(withServer: true))
        {
            run.Run(Agree + "; wait 5");
            run.Server = null;
            string offline = LastTree(run.Run("wait 3; tree"));
            Assert.Contains("MainMenuUI(Clone)", offline);
            Assert.Contains("Prompt [没有网络，请检查网络设置！]", offline);
            run.Server = NoServer();
            Assert.Contains("MainMenuUI(Clone)", LastTree(run.Run("wait 3; tree")));
        }
    }

    [Fact]
    public void EscapeAsksThenQuitsAndQWipesSettings()
    {
        using (var run = new StartRun())
        {
            // The first Escape shows m_quit; after 3.5 seconds it must be hidden again; then two
            // Escapes in a row quit.
            string escape = run.Run(Agree + "; key Escape; tree UI Root/m_quit; wait 3.5; tree UI Root/m_quit; key Escape; key Escape; tree");
            int asked = escape.IndexOf("\nm_quit\n", StringComparison.Ordinal);
            int hidden = escape.IndexOf("[host] no active object 'UI Root/m_quit'", StringComparison.Ordinal);
            // The ask must come before the hide; passing the output as the message shows it when
            // this fails.
            Assert.True(asked > 0 && hidden > asked, escape);
            Assert.Contains("Application.Quit()", escape.Substring(hidden));
            // The closing `tree` printed no screen, so the run ended at the quit.
            Assert.DoesNotContain("\nUI Root\n", escape);

            // Q deletes the prefs, consent included, so the next start shows the consent panel
            // again.
            run.Run("wait 1; key Q");
            Assert.DoesNotContain("enterApp", Prefs(run));
            Assert.Contains("PrivatePanel(Clone)", run.Run("wait 1; tree"));
        }
    }

    // The server's version reply ("version|info|url") above the app's version shows the update prompt with its
    // info; a config whose isUpdateServer is not "0" shows the server-update panel and starts nothing.
    [Fact]
    public void ServerRepliesShowUpdatePromptOrServerUpdatePanel()
    {
        // Answer reads this dictionary on each request, so changing an entry later changes what
        // the listener returns without restarting it.
        var replies = new Dictionary<string, string>
        {
            { "/androidVersion.php", "11|修复已知问题,新增绘本|http://127.0.0.1/app.apk" },
        };
        HttpListener listener = new HttpListener();
        string address = NoServer();
        listener.Prefixes.Add(address + "/");
        listener.Start();
        listener.BeginGetContext(Answer, Tuple.Create(listener, replies));
        try
        {
            // No stub server process: the app's server address points at this listener.
            using (var run = new StartRun { Server = address })
            {
                string update = LastTree(run.Run(Agree + "; wait 2; tree"));
                Assert.Contains("\n  objcheckversion\n", update);
                // The reply's info "修复已知问题,新增绘本" is split at the comma with each part ending in a
                // newline, which the tree prints escaped as \n.
                Assert.Contains("\n  m_text [修复已知问题\\n新增绘本\\n]\n", update);
                Assert.DoesNotContain("loadingObj", update);
            }
            // Version 10 shows no update prompt, and the config's isUpdateServer "1" selects the
            // server-update panel.
            replies["/androidVersion.php"] = "10|修复已知问题|http://127.0.0.1/app.apk";
            replies["/androidApp1/game/LocalRepository/AppUI/JsonManager202012.txt"] = "{\"Json_list\":[],\"Asset_list\":[{\"mallUrl\":\"\","
                + "\"FindSisterIpAndPort\":\"127.0.0.1:5055\",\"isUpdateServer\":\"1\",\"version\":1}]}";
            using (var run = new StartRun { Server = address })
            {
                string serverUpdate = LastTree(run.Run(Agree + "; wait 2; tree"));
                Assert.Contains("\n  UpdateServer\n", serverUpdate);
                Assert.DoesNotContain("objcheckversion", serverUpdate);
                Assert.DoesNotContain("loadingObj", serverUpdate);
            }
        }
        finally
        {
            listener.Close();
        }
    }

    /// <summary>
    /// Takes one request and re-arms the listener before answering, so later requests are served;
    /// once the listener is closed, EndGetContext throws and the chain stops.
    /// </summary>
    static void Answer(IAsyncResult result)
    {
        var state = (Tuple<HttpListener, Dictionary<string, string>>)result.AsyncState;
        HttpListenerContext context;
        try
        {
            context = state.Item1.EndGetContext(result);
            state.Item1.BeginGetContext(Answer, state);
        }
        catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
        {
            return;
        }
        string reply;
        byte[] body = Encoding.UTF8.GetBytes(state.Item2.TryGetValue(context.Request.Url.AbsolutePath, out reply) ? reply : "not found");
        // reply is left null when the path is not in the dictionary, which picks 404 with a "not
        // found" body.
        context.Response.StatusCode = reply != null ? 200 : 404;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    // A single-file download (the start's init-face files) that fails reports its error and ends: it holds no queued
    // item to download again.
    [Fact]
    public void FailedSingleFileDownloadEndsWithoutError()
    {
        // Runs the download classes inside the test process, so GAME_DATA is set on this process
        // and the collection keeps other tests from running at the same time.
        string dir = Path.Combine(Path.GetTempPath(), "start-up-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA", dir);
        try
        {
            DownloadFileVo file = new DownloadFileVo
            {
                name = "InitFace.dat", localDir = dir + "/", localUrl = dir + "/InitFace.dat", totalBytes = 40,
                remoteUrl = NoServer() + "/androidApp1/game/LocalRepository/InitFace/InitFace.dat",
            };
            // The download goes to a port where nothing listens; DownloadFile must return without
            // throwing.
            new DownThread(file).DownloadFile();
            Assert.False(file.DownloadCompleted);
        }
        finally
        {
            UnityEngine.StandIn.Player.Reset();
            DownloadManager._instance = null;
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }
}
