// The AR extras, each run from the start as a user does (StartRun) against the web-server stand-in, with the
// ocean book downloaded and its paint card (d3_Robot) tracked: the paint figure, the frame scenes, the photo, the share
// and the voice command; and the WeChat sign-in of the settings, whose user the main menu's user panel shows.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Vuforia;
using Xunit;

public class ARExtrasTests
{
    const string Agree = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 6";
    const string ToAR = "tap UI Root/UIContainer/MainMenuUI(Clone)/ar; wait 4";
    // The paint card is seen: its figure comes once the card has stayed in view a while.
    const string Figure = Agree + "; " + ToAR + "; track OceanBook; wait 1; tap UI Root/downPanel_all/downALLAsset; wait 3; track d3_Robot; wait 3";
    const string Acts = "[host] d3_robot55(Clone) animates ";
    const string Photo = "tap UI Root/photoShot; wait 1";

    static string[] Trees(string output, string root)
    {
        return output.Split(new[] { "\n" + root + "\n" }, StringSplitOptions.None).Skip(1).ToArray();
    }

    [Fact]
    public void PaintCardsFigurePlaysItsFirstThenItsTipActionAndTapsCycleItsActionsAfterTheLockOut()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Figure + "; tree; tap d3_robot55(Clone); wait 10; tap d3_robot55(Clone); wait 2; tap d3_robot55(Clone); wait 2; tap d3_robot55(Clone)");
            Assert.Contains("\nd3_robot55(Clone)\n", output);
            Assert.Matches(@"\n  huakuang\n(    .*\n)*  resetBtn\n(?s).*\n  yuYingBtn\n", output);
            // The catalogue's description: first action Chuchang, tip Tishi, then the taps' round Chufa1, Chufa2, Tishi.
            string[] acts = Regex.Matches(output, Regex.Escape(Acts) + "(.*)\n").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "Chuchang", "Tishi", "Chufa2", "Tishi", "Chufa1" }, acts);
        }
    }

    [Fact]
    public void FrameButtonsLoadTheirSceneUnderTheFrameParentAndNoneClearsIt()
    {
        using (var run = new StartRun(withServer: true))
        {
            const string Menu = "UI Root/huakuang/", Panel = Menu + "sceneMgr/";
            string output = run.Run(Figure + "; tree UI Root/huakuang; tap " + Menu + "ShowAllBtn; wait 1; tree UI Root/huakuang; tap " + Panel + "haidi; wait 1; "
                + "tree UI Root/huakuang; tree HuaKuangSceneParent; tap " + Menu + "ShowAllBtn; wait 1; tap " + Panel + "tonghua; wait 1; tree HuaKuangSceneParent; tap "
                + Menu + "ShowAllBtn; wait 1; tap " + Panel + "wu; wait 1; tree HuaKuangSceneParent");
            string[] menus = Trees(output, "huakuang");
            // The frame buttons and the highlight are in the panel, which is closed until the menu's button opens it.
            Assert.StartsWith("  ShowAllBtn\n", menus[0]);
            Assert.DoesNotContain("haidi", menus[0]);
            Assert.StartsWith("  sceneMgr\n    haidi\n    tonghua\n    kehuan\n    huahai\n    zhulin\n    wu\n    select\n", menus[1]);
            Assert.Contains("\n    select\n  ShowAllBtn\n", menus[2]);
            string[] frames = Trees(output, "HuaKuangSceneParent");
            Assert.StartsWith("  BottomSea(Clone)\n", frames[0]);
            Assert.StartsWith("  Mushroom(Clone)\n", frames[1]);
            Assert.False(frames[2].StartsWith("  "), frames[2]);
        }
    }

    [Fact]
    public void PhotoIsSavedUnderItsNameAndShownInItsFrameUntilClosed()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Figure + "; " + Photo + "; tree UI Root; tap UI Root/photoFrame/closeShare; tree UI Root");
            string file = "ARGame_1_" + DateTime.Now.ToString("dd-MM-yy") + ".jpg";
            Assert.True(File.Exists(Path.Combine(run.Data, "files", file)), file);
            Assert.True(File.Exists(Path.Combine(run.Data, "files", "Gallery", "IMG_1.png")));
            string[] screens = Trees(output, "UI Root");
            Assert.Contains("\n  photoFrame\n    m_tex []\n    closeShare\n    wechatFriend\n    wechatZone\n", screens[0]);
            Assert.Contains("\n  Prompt [成功保存图片到相册]\n", screens[0]);
            Assert.DoesNotContain("PhotoUI", screens[0]);
            Assert.DoesNotContain("photoFrame", screens[1]);

            // After a restart the next photo takes the next number and the first stays.
            run.Run("wait 3; " + ToAR + "; track d3_Robot; wait 3; " + Photo);
            Assert.True(File.Exists(Path.Combine(run.Data, "files", file)), file);
            Assert.True(File.Exists(Path.Combine(run.Data, "files", file.Replace("_1_", "_2_"))));
        }
    }

    [Fact]
    public void SharedPhotoIsUploadedAndItsPageSharedToWeChatWhoseAnswerTheAppShowsAndAFailedUploadIsReported()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Figure + "; " + Photo + "; tap UI Root/photoFrame/wechatFriend; wait 1; tree UI Root; wait 4; " + Photo
                + "; tap UI Root/photoFrame/wechatZone; wait 5; send ShareSDK Callback {\"reqID\":0,\"action\":\"share\",\"platform\":\"WeChatMoments\",\"state\":\"Fail\","
                + "\"res\":{\"error_code\":-6,\"error_msg\":\"auth denied\"}}; tree ShareSDK");
            Assert.Matches(@"\n  uploadSlider \[0\.[0-9]+\]\n", output);
            string page = Regex.Match(output, @"ShareSDK: ShareContent\(0, WeChat, .*""url"":""([^""]+)""").Groups[1].Value;
            Assert.Matches("^" + Regex.Escape(run.Server) + @"/UpLoad/[^/]+_1\.html$", page);
            Assert.Contains("share successfully", output);
            Assert.Contains("ShareSDK: ShareContent(0, WeChatMoments, ", output);
            Assert.Contains("\nShareSDK\n  failedObj\n  ssdk\n  error [分享失败，-6auth denied]\n", output);
            // The server stand-in keeps the uploaded picture under the shared page's name.
            using (var http = new HttpClient())
            {
                byte[] jpeg = http.GetByteArrayAsync(page.Replace(".html", ".jpg")).Result;
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2).ToArray());
            }

            run.Server = StartUpTests.NoServer();
            output = run.Run("wait 3; " + ToAR + "; " + Photo + "; tap UI Root/photoFrame/wechatFriend; wait 5; tree UI Root");
            Assert.Contains("Prompt [上传图片失败，请检查网络！]", output);
            Assert.DoesNotContain("ShareContent", output);
        }
    }

    [Fact]
    public void WithoutTheWeChatClientSharingAndSigningInSaySo()
    {
        using (var run = new StartRun(withServer: true))
        {
            run.Env["GAME_CLIENTS"] = "none";
            string output = run.Run(Figure + "; " + Photo + "; tap UI Root/photoFrame/wechatFriend; wait 1; tree UI Root; tap UI Root/setting; wait 3; "
                + "tap UI Root/UIContainer/SettingUI(Clone)/unlock; tree UI Root/UIContainer/SettingUI(Clone)/unlock");
            Assert.Contains("Prompt [没有安装微信，分享失败]", output);
            Assert.DoesNotContain("开始上传照片", output);
            Assert.Contains("unlock\n  m_demo\n    ssdk\n    error []\n    m_login\n  weixinFalied\n", output);
            Assert.DoesNotContain("GetUserInfo", output);
        }
    }

    [Fact]
    public void VoiceButtonRecordsAndARecognisedSentencePlaysTheActionOfItsLastTriggerWord()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Figure + "; tap UI Root/yuYingBtn; wait 0.5; tree UI Root; send RecordingVoice Result 我想看你飞; tree UI Root; wait 3; tree UI Root; "
                + "send RecordingVoice Result 先飞再跳舞; wait 2; send RecordingVoice Result 你好");
            Assert.Contains("Android: com.priralix.voicetest.MainActivity.StartActivity1()\n", output);
            string[] screens = Trees(output, "UI Root");
            Assert.Contains("\n  YuYingLabel [请您开始说话...]\n  reconderState [record", screens[0]);
            Assert.Contains("\n  yuYingBtn [yuyin_selected]\n", screens[0]);
            Assert.Contains("\n  YuYingLabel [比利听到您说：我想看你飞]\n", screens[1]);
            Assert.Contains("\n  yuYingBtn [yuyin_idle]\n", screens[1]);
            Assert.DoesNotContain("reconderState", screens[1]);
            Assert.DoesNotContain("YuYingLabel", screens[2]);
            string afterTip = output.Substring(output.IndexOf(Acts + "Chuchang"));
            Assert.Equal(new[] { "Chuchang", "Chufa2", "Chufa1" }, Regex.Matches(afterTip, Regex.Escape(Acts) + "(.*)\n").Select(m => m.Groups[1].Value).ToArray());
        }
    }

    [Fact]
    public void WeChatSignInsAnswerFillsTheUserDataThatTheUserPanelShows()
    {
        using (var run = new StartRun(withServer: true))
        {
            const string Unlock = "UI Root/UIContainer/SettingUI(Clone)/unlock";
            string answer = "{\"reqID\":0,\"action\":\"userinfo\",\"platform\":\"WeChat\",\"state\":\"Success\",\"res\":{\"openid\":\"o1\",\"unionid\":\"u1\","
                + "\"nickname\":\"小明\",\"sex\":1,\"headimgurl\":\"" + run.Server + "/mmopen/avatar-placeholder/0\",\"privilege\":[]}}";
            string failed = "{\"reqID\":0,\"action\":\"userinfo\",\"platform\":\"WeChat\",\"state\":\"Fail\",\"res\":{\"error_code\":40001,\"error_msg\":\"invalid\"}}";
            string output = run.Run(Agree + "; tap UI Root/UIContainer/MainMenuUI(Clone)/setting; wait 3; tap " + Unlock + "; wait 1; tree " + Unlock
                + "; send m_demo Callback " + answer + "; tree " + Unlock + "; tap " + Unlock + "; send m_demo Callback " + failed + "; tree " + Unlock
                + "; tap UI Root/UIContainer/SettingUI(Clone)/goback; wait 4; "
                + "tap UI Root/UIContainer/MainMenuUI(Clone)/userBtn; wait 1; tree UI Root/userPanel(Clone)");
            Assert.Contains("ShareSDK: GetUserInfo(0, WeChat)\n", output);
            string[] panels = Trees(output, "unlock");
            Assert.Contains("\n    m_progress\n", panels[0]);
            Assert.DoesNotContain("m_progress", panels[1]);
            // A failed sign-in shows its error and hides the progress too.
            Assert.Contains("error [分享失败，40001invalid]", panels[2]);
            Assert.DoesNotContain("m_progress", panels[2]);
            Assert.Contains("userPanel(Clone)\n  quitBtn\n  m_userImage [0]\n  m_userName [小明]\n", output);
            // The sign-in unlocks nothing: the app's lock stays as it was.
            Assert.DoesNotContain("\"lock\"", File.ReadAllText(Path.Combine(run.Data, "playerprefs.json")));
        }
    }
}

// The paint figure's camera hand-off, the frame panel's slide, the reset and the photo's blur, run in this process on
// the engine stand-in with the "ARGame" scene of the scene table: where things are and which scripts run are not on
// the screen `tree` prints.
public class ARExtrasInProcessTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "ar-extras-test-" + Guid.NewGuid().ToString("N"));

    public ARExtrasInProcessTests()
    {
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA", dir);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Player.Reset();
        Scenes.Install();
        Player.Boot("ARGame");
    }

    public void Dispose()
    {
        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        foreach (DataSet active in tracker.GetActiveDataSets()) tracker.DeactivateDataSet(active);
        Player.Reset();
        Directory.Delete(dir, true);
    }

    // The paint card's dataset active and its figure loaded over the tracked card, as the scan does.
    GameObject Figure()
    {
        string xml = Path.Combine(dir, "paint.xml");
        File.WriteAllText(xml, "<QCARConfig><Tracking><ImageTarget name=\"d3_Robot\" /></Tracking></QCARConfig>");
        File.WriteAllText(Path.ChangeExtension(xml, ".dat"), "");
        var book = new SurfaceDownloadVo();
        book.xml.localUrl = xml;
        Assert.True(SDCardDataSetLoader.share().LoadDataSetByPath(book));
        string bundle = Path.Combine(dir, "d3_robot55.assetbundle");
        File.WriteAllText(bundle, "d3_robot55: ArPaintDispatherEvent only\n");
        Player.Wait(2.5f);
        Modelmanage.instance.LoadModel(new ShowObject { name = "d3_robot", localPath = "file://" + bundle, cardtype = 6, description = "Chuchang_Tishi_飞_Chufa2" });
        Player.Wait(1.5f);
        TrackerStandIn.Track("d3_Robot");
        Player.Frames(2);
        GameObject.Find("resetPos").transform.position = new Vector3(0, 0, 300);
        GameObject.Find("huakuangResetPos").transform.position = new Vector3(0, -50, 300);
        return GameObject.Find("d3_robot55(Clone)");
    }

    [Fact]
    public void LostPaintCardHandsTheCameraToTheGyroAtTheResetMarkAndFindingItGivesItBack()
    {
        GameObject figure = Figure();
        Transform camera = GameObject.Find("ARCamera").transform;
        Assert.Null(UnityEngine.Object.FindObjectOfType<GyroController>());

        TrackerStandIn.Lose("d3_Robot");
        Player.Frames(2);
        Assert.Same(camera.gameObject, UnityEngine.Object.FindObjectOfType<GyroController>().gameObject);
        // The device lies still: the gyro turns the camera to look straight down on the figure at its reset mark.
        Assert.True(Vector3.Distance(-Vector3.up, camera.forward) < 1e-3f, camera.forward.ToString());
        Assert.Equal(new Vector3(0, 0, 300), figure.transform.position);

        TrackerStandIn.Track("d3_Robot");
        Player.Frames(2);
        Assert.Null(UnityEngine.Object.FindObjectOfType<GyroController>());
        Assert.Equal(Vector3.zero, figure.transform.position);
    }

    [Fact]
    public void FramePanelSlidesInAndOutAndResetPutsTheFigureAndTheFrameBack()
    {
        GameObject figure = Figure();
        Transform panel = GameObject.Find("UI Root/huakuang").transform.Find("sceneMgr");
        Player.Tap("UI Root/huakuang/ShowAllBtn");
        Player.Wait(1.2f);
        Assert.Equal(new Vector3(76, 0, 0), panel.localPosition);
        Player.Tap("UI Root/huakuang/sceneMgr/haidi");
        Player.Wait(1.2f);
        Assert.Equal(new Vector3(1400, 0, 0), panel.localPosition);

        Transform frame = GameObject.Find("HuaKuangSceneParent").transform;
        figure.transform.position = frame.position = new Vector3(9, 9, 9);
        Player.Tap("UI Root/resetBtn");
        Assert.Equal(new Vector3(0, 0, 300), figure.transform.position);
        Assert.Equal(new Vector3(0, -50, 300), frame.position);
    }

    [Fact]
    public void PhotoBlursTheCameraPictureBehindItsFrameUntilClosed()
    {
        BoxBlurShaderCtrl blur = GameObject.Find("Camera").GetComponent<BoxBlurShaderCtrl>();
        EventListener.dispatchEvent("Is_FaceScane", true);
        Assert.False(blur.enabled);
        Player.Tap("UI Root/photoShot");
        Player.Frames(2);
        Assert.True(blur.enabled);
        Player.Tap("UI Root/photoFrame/closeShare");
        Assert.False(blur.enabled);
        Assert.Null(Player.Find("UI Root/photoFrame"));
    }
}
