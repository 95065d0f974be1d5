// The AR scan jobs of scene "ARGame" (and "AR", opened from the catalogue panels), each run from the start as a user does (StartRun) against the web-server
// stand-in, the start saying which target the camera sees (`track NAME` / `lose NAME`): a book cover (download panel,
// progress, the book's targets and cards; a downloaded cover goes straight on; offline, the no-internet prompt), a
// card (its model downloaded with the wait icon, loaded with its narration, unloaded for the next card; a failed
// download reaches the warning panel), the scan screen's buttons, the taps on a model, and the fixed-video book.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Vuforia;
using Xunit;

public class ARScanTests
{
    const string Agree = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 6";
    const string ToAR = "tap UI Root/UIContainer/MainMenuUI(Clone)/ar; wait 4";
    const string Panel = "UI Root/downPanel_all/";
    const string English = "tap UI Root/setting; wait 3; tap UI Root/UIContainer/SettingUI(Clone)/EN; tap UI Root/UIContainer/SettingUI(Clone)/goback; wait 4";

    static int Count(string output, string text)
    {
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }

    [Fact]
    public void CoverOpensTheDownloadPanelShowsProgressThenLoadsTheBooksTargetsAndCards()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Agree + "; " + ToAR + "; tree UI Root; track AnimalBook; wait 1; tree UI Root; tap " + Panel + "downALLAsset; wait 2; tree UI Root; "
                + "track Bear; wait 14; tree UI Root; wait 3");
            string[] screens = output.Split("\nUI Root\n");
            Assert.StartsWith("  textPrompt\n  scanObject\n", screens[1]);
            Assert.StartsWith("  downPanel_all\n    downALLAsset\n    downIdentify\n    closeDownPanel_all\n", screens[2]);
            float progress = float.Parse(Regex.Match(screens[3], @"downIdentifyProgess \[([0-9.]+)\]").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            Assert.True(progress > 0.2f && progress < 1f, screens[3]);
            Assert.StartsWith("  bookMask [ 0]\n", screens[4]);
            Assert.Contains("\n  m_UITexture [AnimalBook]\n", screens[4]);
            Assert.Contains("Prompt [加载成功！]", screens[4]);
            // A card tracked while its book downloads takes its model from the book's download, with no warning.
            Assert.DoesNotContain("model_doing", screens[4]);
            Assert.DoesNotContain("wrningplane", output);
            Assert.Contains("[host] m_audio plays bear55_audio\n", output);
            Assert.Contains("\"lastBookName\": {\n    \"string\": \"AnimalBook\"", run.Prefs());

            // Downloaded, the last book opens at once; the cover of one that isn't asks for the network when offline.
            Assert.Contains("\n  m_UITexture [AnimalBook]\n", run.Run("wait 3; " + ToAR + "; tree UI Root"));
            run.Server = null;
            output = run.Run("wait 3; " + ToAR + "; tap UI Root/scanFace; wait 3; track OceanBook; wait 1; tree UI Root");
            Assert.Contains("[host] scene ARGame\n", output.Substring(output.IndexOf("[host] scene ARGame") + 1));
            Assert.Contains("  Prompt [没有网络，请检查网络设置！]", output);
            Assert.DoesNotContain("downPanel_all", output);
        }
    }

    // The catalogue panels open "AR" with the book chosen there (SurfaceSceneManage's key), which the scan then shows;
    // back returns to them.
    [Fact]
    public void BookChosenInThePanelsOpensInTheARScene()
    {
        const string Panels = "UI Root/PanelManager/PanelContainer/";
        const string Shelves = Panels + "Panel_All(Clone)/BookListOfKindContainer/BookListOfKind(Clone)/";
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Agree + "; tap UI Root/PanelManager/select; wait 1; tap " + Shelves + "m_Mainkind; wait 1; tap " + Panels
                + "Panel_Kind(Clone)/BookListItemContainer/BookListItem(Clone)/down; wait 14; tap " + Panels + "Panel_Kind(Clone)/back; wait 2; tap " + Shelves
                + "BookListOfTypeContainer/BookListOfType(Clone); wait 5; tree UI Root; track Bear; wait 3; tap UI Root/back; wait 4");
            string screen = output.Substring(output.IndexOf("[host] scene AR\n"));
            Assert.Contains("\n  bookMask [ 0]\n", screen);
            Assert.Contains("\n  m_UITexture [AnimalBook]\n", screen);
            Assert.Contains("[host] m_audio plays bear55_audio\n", screen);
            // Back returns to the panels' scene.
            Assert.Contains("[host] scene StartSence\n", screen);
        }
    }

    [Fact]
    public void CardDownloadsWithTheWaitIconThenShowsItsModelWithNarrationAndAFailedDownloadIsReported()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Agree + "; " + ToAR + "; track AnimalBook; wait 1; tap " + Panel + "downIdentify; wait 3; track Bear; wait 1; tree UI Root; "
                + "wait 15; tree; lose Bear; wait 1; tree; track AnimalBook");
            string[] screens = output.Split("\nBgAudio\n");
            var waiting = Regex.Match(screens[0], @"\n  model_doing\n    model_doingText \[([0-9]+)%\]\n  bookMask \[ (0\.[0-9]+)\]\n  baike\n");
            Assert.True(waiting.Success, screens[0]);
            Assert.Contains("\nbear55(Clone)\n", screens[1]);
            Assert.DoesNotContain("model_doing", screens[1]);
            Assert.Contains("[host] m_audio plays bear55_audio\n", output);
            // Lost, the card's model stays and its name shows while the camera holds the view.
            Assert.Contains("\n  text_describe [小熊]\n", screens[2]);
            Assert.Contains("\nbear55(Clone)\n", screens[2]);

            // The server is gone: the next card's download fails, the warning panel says so, and its button quits.
            run.Server = StartUpTests.NoServer();
            output = run.Run("wait 3; " + ToAR + "; track Rabbit; wait 2; tree UI Root/wrningplane(Clone); tap UI Root/wrningplane(Clone)/okButton");
            Assert.Contains("wrningplane(Clone)\n  label [文件错误,服务器已更新此类，请后台关闭app，并重新打开！！]\n", output);
            Assert.Contains("Application.Quit()", output);
        }
    }

    [Fact]
    public void ButtonsSwitchNarrationCameraAndLanguageRescanAndLeave()
    {
        using (var run = new StartRun(withServer: true))
        {
            // The cover's files, then the models from their own panel, with their progress.
            string models = run.Run(Agree + "; " + ToAR + "; track AnimalBook; wait 1; tap " + Panel + "downIdentify; wait 3; tap UI Root/showDownPanel_model; "
                + "tap UI Root/downPanel_model/downModel; wait 2; tree UI Root; wait 14; tree UI Root");
            Assert.Matches(@"\n  downModelProgress \[0\.[0-9]+\]\n  text_describe \[\]\n  bookMask \[ 0\.[0-9]+\]\n", models);
            Assert.Contains("Prompt [成功下载书本所有资源]", models);
            string output = run.Run("wait 3; " + ToAR + "; track Bear; wait 3; tap UI Root/englishLanguage; tap UI Root/chineseLanguage; tap UI Root/baike; "
                + "tap UI Root/cameraSwitch; tap UI Root/cameraSwitch; " + English + "; track Bear; wait 3; tap UI Root/scanFace; wait 2; tree UI Root; track AnimalBook; wait 2; tap UI Root/cameraSwitch; tap UI Root/back; wait 4");
            ScreensTests.InOrder(output, "plays bear55_audio\n", "plays bear55_audio_en\n", "plays bear55_audio\n", "plays bear55_audio_baike\n",
                "camera CAMERA_FRONT initialised\n", "camera CAMERA_BACK initialised\n", "scene Setting\n",
                // Back from the settings in English, the card speaks English; rescan forgets the book and scans again.
                "scene ARGame\n", "plays bear55_audio_en\n", "scene ARGame\n", "scene Loading\n", "scene StartSence\n");
            string rescanned = output.Split("\nUI Root\n")[1];
            Assert.StartsWith("  textPrompt\n  scanObject\n", rescanned);
            Assert.DoesNotContain("chineseLanguage", rescanned);
            // The reloaded scene's camera switch is the only one listening.
            Assert.Equal(2, Count(output, "camera CAMERA_FRONT initialised\n"));
        }
    }

    [Fact]
    public void TapOnAModelPlaysItsActionSoundAfterItsCooldownAndAPlainAnimationStaysSilent()
    {
        using (var run = new StartRun(withServer: true))
        {
            run.Run(Agree + "; " + ToAR + "; track AnimalBook; wait 1; tap " + Panel + "downALLAsset; wait 14");
            string output = run.Run("wait 3; " + ToAR + "; track Rabbit; wait 3; tap rabbit55(Clone); wait 1; tap rabbit55(Clone); wait 2; tap rabbit55(Clone); "
                + "lose Rabbit; track Bear; wait 3; tap bear55(Clone); wait 1");
            Assert.Equal(2, Count(output, "[host] m_AudioSourceOfShout plays rabbit55_audio_shout0\n"));
            Assert.Equal(0, Count(output, "plays bear55_audio_shout0\n"));
        }
    }

    [Fact]
    public void FixedVideoBookPlaysTheFilmOfTheChosenLanguage()
    {
        using (var run = new StartRun(withServer: true))
        {
            string film = Path.Combine(run.Data, "files", "Face", "VideoBook", "VideoBook.");
            string output = run.Run(Agree + "; " + ToAR + "; track VideoBook; wait 1; tap " + Panel + "downALLAsset; wait 4; tree UI Root; " + English
                + "; track VideoBook; wait 3");
            Assert.Contains("Handheld.PlayFullScreenMovie: file://" + film + "dat (CancelOnInput)\n", output);
            Assert.Contains("\n  textPrompt\n  scanObject\n", output);
            Assert.Contains("Handheld.PlayFullScreenMovie: file://" + film + "xml (CancelOnInput)\n", output);
        }
    }
}

// The AR camera's glide and the model move, and the multi-card AR, run in this process on the engine
// stand-in: the camera, the tracking loop and the loaders from the "ARGame" scene of the scene table; the multi-card
// parts as a scene would hold them on its image targets (no scene the app loads holds them).
public class ARCameraAndMultiCardTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "ar-camera-test-" + Guid.NewGuid().ToString("N"));

    public ARCameraAndMultiCardTests()
    {
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA", dir);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Player.Reset();
        Scenes.Install();
    }

    // The tracker outlives the game, as the SDK does: the next test starts with no active dataset.
    public void Dispose()
    {
        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        foreach (DataSet active in tracker.GetActiveDataSets()) tracker.DeactivateDataSet(active);
        Player.Reset();
        Directory.Delete(dir, true);
    }

    // A downloaded dataset of these image targets (its XML and .dat).
    string Dataset(params string[] targets)
    {
        string xml = Path.Combine(dir, "cards.xml");
        File.WriteAllText(xml, "<QCARConfig><Tracking>" + string.Concat(targets.Select(t => "<ImageTarget name=\"" + t + "\" />")) + "</Tracking></QCARConfig>");
        File.WriteAllText(Path.ChangeExtension(xml, ".dat"), "");
        return xml;
    }

    [Fact]
    public void LostCardGlidesTheCameraToItsViewWhereTheModelTurnsUnderTheFinger()
    {
        Player.Boot("ARGame");
        var book = new SurfaceDownloadVo();
        book.xml.localUrl = Dataset("Bear");
        Assert.True(SDCardDataSetLoader.share().LoadDataSetByPath(book));
        string bundle = Path.Combine(dir, "bear55.assetbundle");
        File.WriteAllText(bundle, "bear55\n");
        Player.Wait(2.5f);
        Modelmanage.instance.LoadModel(new ShowObject { name = "bear", localPath = "file://" + bundle, cardtype = 1 });
        Player.Wait(1.5f);
        Transform camera = GameObject.Find("ARCamera").transform;
        GameObject model = GameObject.Find("bear55(Clone)");
        Player.SceneObject("right").transform.position = new Vector3(100, 0, 0);

        TrackerStandIn.Track("Bear");
        Player.Frames(2);
        TrackerStandIn.Lose("Bear");
        Player.Drag("bear55(Clone)", "right", 0.5f);
        Assert.Equal(Quaternion.identity, model.transform.rotation);
        Assert.False(GameManage.instance.CanTranslateModel());

        Player.Wait(12f);
        Assert.Equal(new Vector3(0, 154, -233), camera.position);
        Assert.Equal(Quaternion.Euler(30, 0, 0), camera.rotation);
        Assert.True(GameManage.instance.CanTranslateModel());
        Player.Drag("bear55(Clone)", "right", 0.5f);
        Assert.True(model.transform.eulerAngles.y > 180f && model.transform.eulerAngles.y < 359f, model.transform.eulerAngles.ToString());

        // Seen again, the card gives the camera back to the tracker.
        TrackerStandIn.Track("Bear");
        Player.Frames(2);
        Assert.False(GameManage.instance.CanTranslateModel());
    }

    [Fact]
    public void TwoTrackedCardsShowTheirModelsFacingEachOther()
    {
        GameObject arCamera = Player.SceneObject("ARCamera", typeof(VuforiaBehaviour));
        Player.SceneObject("ARCamera/Camera", typeof(Camera)).tag = "MainCamera";
        MultiGameManage multi = Player.SceneObject("MultiGameManage", typeof(MultiGameManage)).GetComponent<MultiGameManage>();
        multi.m_MainCameraOfAR = arCamera.transform;
        Player.Frame();
        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        DataSet cards = tracker.CreateDataSet();
        Assert.True(cards.Load(Dataset("Bear", "Rabbit"), VuforiaUnity.StorageType.STORAGE_ABSOLUTE));
        tracker.ActivateDataSet(cards);
        // Each image target holds its handler and, under it, its model with a ModelRender.
        var models = new List<GameObject>();
        var renders = new List<ModelRender>();
        foreach (TrackableBehaviour target in TrackerManager.Instance.GetStateManager().GetTrackableBehaviours())
        {
            if (target.TrackableName != "Bear" && target.TrackableName != "Rabbit") continue;
            int slot = target.TrackableName == "Bear" ? 0 : 1;
            target.transform.position = new Vector3(slot == 0 ? -10 : 10, 0, 0);
            target.gameObject.AddComponent<MultiTrackableEventHandler>().m_SetNum = slot;
            var holder = new GameObject(target.TrackableName + "Model");
            holder.transform.SetParent(target.transform, false);
            ModelRender render = holder.AddComponent<ModelRender>();
            render.m_particle = holder.AddComponent<ParticleSystem>();
            render.m_Gobj = new GameObject("mesh", typeof(MeshRenderer));
            render.m_Gobj.transform.SetParent(holder.transform, false);
            models.Insert(Math.Min(slot, models.Count), render.m_Gobj);
            renders.Insert(Math.Min(slot, renders.Count), render);
        }
        multi.mr = renders.ToArray();
        Player.Frames(2);
        Assert.False(models[0].GetComponent<MeshRenderer>().enabled);

        TrackerStandIn.Track("Bear");
        Player.Wait(1f);
        Assert.True(models[0].GetComponent<MeshRenderer>().enabled);
        Assert.False(models[1].GetComponent<MeshRenderer>().enabled);
        TrackerStandIn.Track("Rabbit");
        Player.Wait(1f);
        Assert.True(models[1].GetComponent<MeshRenderer>().enabled);
        Assert.True(Vector3.Distance(Vector3.right, models[0].transform.forward) < 1e-3f, models[0].transform.forward.ToString());
        Assert.True(Vector3.Distance(-Vector3.right, models[1].transform.forward) < 1e-3f, models[1].transform.forward.ToString());

        TrackerStandIn.Lose("Rabbit");
        Player.Wait(1f);
        Assert.False(models[1].GetComponent<MeshRenderer>().enabled);
    }
}
