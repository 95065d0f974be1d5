// The app's other screens, each run from the start as a user does (StartRun): the main menu's buttons, the settings
// and help screens, the loading screen between scenes, the parent variant's menu, the hidden data wipe and prompts.
using System;
using System.IO;
using System.Linq;
using Xunit;

public class ScreensTests
{
    /// <summary>
    /// Consent, then seven seconds for the first start's download, leaving the main menu up; unlike
    /// the hub tests' constant it stops at the menu.
    /// </summary>
    const string Agree = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 7";
    /// <summary>
    /// Menu ends with a slash so button names append directly; Setting and Help don't, so callers
    /// add "/name".
    /// </summary>
    const string Menu = "UI Root/UIContainer/MainMenuUI(Clone)/";
    const string Setting = "UI Root/UIContainer/SettingUI(Clone)";
    const string Help = "UI Root/UIContainer/HelpUI_panel(Clone)";

    /// <summary>
    /// Builds the text of one stored int preference, matched as a substring of run.Prefs():
    /// Pref("TextState", 0) gives "\"TextState\": {\n    \"int\": 0\n  }", so its spaces and
    /// newlines must match exactly.
    /// </summary>
    static string Pref(string key, int value)
    {
        return "\"" + key + "\": {\n    \"int\": " + value + "\n  }";
    }

    // The screens (`tree` outputs) of a run, in order.
    static string[] Screens(string output)
    {
        // Each piece runs from one column-zero "UI Root" line up to the next, so screens[i] is the
        // i-th full tree of UI Root in the run; Skip(1) drops the log before the first. A `tree`
        // of a sub-path such as "UI Root/Prompt" prints a different first line and starts no
        // piece.
        return output.Split(new[] { "\nUI Root\n" }, StringSplitOptions.None).Skip(1).ToArray();
    }

    /// <summary>
    /// Each search starts at the previous match itself, not after it, so a part repeated in the
    /// list is proved twice only when another part lies between the two.
    /// </summary>
    internal static void InOrder(string output, params string[] parts)
    {
        int at = 0;
        foreach (string part in parts)
        {
            at = output.IndexOf(part, at, StringComparison.Ordinal);
            Assert.True(at >= 0, "missing in order: " + part + "\n" + output);
        }
    }

    [Fact]
    public void MainMenuOpensLinksAndPanelsAndLoadsEachSceneThroughTheLoadingScene()
    {
        using (var run = new StartRun(withServer: true))
        {
            // Both panels are opened before the first tree and closed before the second, so
            // screens[0] has both and screens[1] neither.
            string menu = run.Run(Agree + "; tap " + Menu + "taobaoMall; tap " + Menu + "print; tap " + Menu + "privateBtn; tap "
                + Menu + "userBtn; tree UI Root; tap UI Root/privateTiaokuanPanel(Clone)/quitBtn; tap UI Root/userPanel(Clone)/quitBtn; tree UI Root");
            // taobaoMall and print each open a link; with the server both log the same local
            // address, so exactly two such lines are expected.
            Assert.Equal(2, menu.Split('\n').Count(l => l == "Application.OpenURL(http://127.0.0.1:8080/)"));
            string[] screens = Screens(menu);
            Assert.Contains("\n  privateTiaokuanPanel(Clone)\n", screens[0]);
            Assert.Contains("\n  userPanel(Clone)\n", screens[0]);
            Assert.DoesNotContain("Panel(Clone)", screens[1]);

            // Each pair is a menu button and the scene it loads; the same data carries over, so
            // each run starts at StartSence without consent.
            foreach (string[] button in new[] { new[] { "ar", "ARGame" }, new[] { "myAR", "MyAR" }, new[] { "game", "2-Main" } })
            {
                string output = run.Run("wait 3; tap " + Menu + button[0] + "; wait 3");
                InOrder(output, "[host] scene StartSence", "[host] scene Loading", "[host] scene " + button[1]);
                // Only the game button logs this event; the AR buttons must not.
                Assert.Equal(button[0] == "game", output.Contains("TalkingData: TrackEventWithLabel(ar游戏按钮, 小熊比利)"));
            }
        }
    }

    [Fact]
    public void SettingsAreStoredTakeEffectAndGoBack()
    {
        using (var run = new StartRun(withServer: true))
        {
            // EN is tapped twice, and after it English is the one expected set; text, audioBg and
            // allAudio are each tapped once to switch them off.
            string output = run.Run(Agree + "; tap " + Menu + "setting; wait 3; tree UI Root; tap " + Setting + "/text; tap " + Setting
                + "/EN; tap " + Setting + "/EN; tap " + Setting + "/audioBg; tap " + Setting + "/allAudio; tree UI Root; tap " + Setting + "/goback; wait 3; tree");
            string[] screens = Screens(output);
            // screens[0] is before any tap, with all four settings on; screens[1] is after the
            // taps.
            foreach (string on in new[] { "showtextTrue", "setchineseTrue", "audiobgTrue", "audioallTrue" })
                Assert.Contains("\n      " + on + "\n", screens[0]);
            foreach (string off in new[] { "showtextFalse", "setenglishTrue", "audiobgFalse", "audioallFalse" })
                Assert.Contains("\n      " + off + "\n", screens[1]);
            Assert.DoesNotContain("setchineseTrue", screens[1]);
            // All four keys, spelled as the app stores them, are expected stored as 0.
            foreach (string key in new[] { "TextState", "LanguageState", "AduioBg", "AduioAll" })
                Assert.Contains(Pref(key, 0), run.Prefs());
            // The audio log lines come before the return to StartSence, so the settings apply
            // while the screen is still open.
            InOrder(output, "关闭所有音频", "False 背景音乐：全部音乐 False", "[host] scene StartSence");
            Assert.Contains("MainMenuUI(Clone)", screens[2]);

            // A later run reads the stored values back: the log line and all four toggles stay
            // off.
            string next = run.Run("wait 3; tap " + Menu + "setting; wait 3; tree UI Root");
            Assert.Contains("False 背景音乐：全部音乐 False", next);
            foreach (string off in new[] { "showtextFalse", "setenglishTrue", "audiobgFalse", "audioallFalse" })
                Assert.Contains("\n      " + off + "\n", Screens(next)[0]);

            // All sound off: the AR scan's paint card speaks not.
            string scan = run.Run("wait 3; tap " + Menu + "ar; wait 4; track OceanBook; wait 1; tap UI Root/downPanel_all/downALLAsset; wait 3; track d3_Robot; wait 3; tree");
            // The scan does reach the paint card; the disabled audio warning, with no play line,
            // shows all sound off reaches it.
            Assert.Contains("\nd3_robot55(Clone)\n", scan);
            Assert.Contains("Warning: Can not play a disabled audio source", scan);
            Assert.DoesNotContain("m_audio plays", scan);
        }
    }

    [Fact]
    public void HelpPagesTurnBothWaysWithTheirDotsAndGoBack()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Agree + "; tap " + Menu + "help; wait 3; tree UI Root; tap " + Help + "/next; tree UI Root; tap " + Help
                + "/previous; tap " + Help + "/previous; tree UI Root; tap " + Help + "/back; wait 3; tree");
            string[] screens = Screens(output);
            // Each page shows its picture under tex and leaves its own dot at full alpha, the
            // others at 0.5; next goes from 0 to 1, and two previous taps go from 1 back to 0 then
            // wrap to 2.
            Assert.Contains("\n      tex\n        0\n      point\n        0 []\n        1 [alpha 0.5]\n        2 [alpha 0.5]", screens[0]);
            Assert.Contains("\n      tex\n        1\n      point\n        0 [alpha 0.5]\n        1 []\n        2 [alpha 0.5]", screens[1]);
            Assert.Contains("\n      tex\n        2\n      point\n        0 [alpha 0.5]\n        1 [alpha 0.5]\n        2 []", screens[2]);
            Assert.Contains("MainMenuUI(Clone)", screens[3]);
        }
    }

    [Fact]
    public void LoadingScreenShowsProgressUntilTheScenesUiArrivesAndBackPassesThroughItToo()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Agree + "; tap " + Menu + "setting; tree; wait 1; tree; wait 2; tree; tap " + Setting + "/goback; tree; wait 3; tree");
            // Whole-scene trees begin with a BgAudio root, so splitting on it gives one piece per
            // tree, in order.
            string[] screens = output.Split(new[] { "\nBgAudio\n" }, StringSplitOptions.None).Skip(1).ToArray();
            // One second apart the slider goes from 0.06 to 0.66; two seconds later the loading
            // panel is gone and the settings UI is up.
            Assert.Contains("loadingObj\n  m_UILabel [正在载入场景.......]\n  m_UISlider [0.06]\n  panel_loading\n", screens[0]);
            Assert.Contains("loadingObj\n  m_UILabel [正在载入场景.......]\n  m_UISlider [0.66]\n  panel_loading\n", screens[1]);
            Assert.DoesNotContain("panel_loading", screens[2]);
            Assert.Contains("SettingUI(Clone)", screens[2]);
            Assert.Contains("panel_loading", screens[3]);
            Assert.DoesNotContain("panel_loading", screens[4]);
            Assert.Contains("MainMenuUI(Clone)", screens[4]);
            InOrder(output, "[host] scene Loading", "[host] scene Setting", "[host] scene Loading", "[host] scene StartSence");

            // The model view and the hub's AR quiz close it as they start, too.
            output = run.Run("wait 3; tap UI Root/PanelManager/enter_modelView; wait 3; tree loadingObj; tap UI Root/goback; wait 3; tap " + Menu
                + "game; wait 4; tap Main/MainUI/urlObj; wait 4; tree loadingObj");
            // In both scenes the loading label is empty and no loading panel is left.
            InOrder(output, "[host] scene ModelView", "\nloadingObj\n  m_UILabel []\n", "[host] scene 1-url", "\nloadingObj\n  m_UILabel []\n");
            Assert.DoesNotContain("panel_loading", output);
        }
    }

    [Fact]
    public void ParentMenuReadsTheBabyDataAndOpensReferralPanelsAndScenes()
    {
        // No server here: the parent menu runs on local files only.
        using (var run = new StartRun())
        {
            string settings = Path.Combine(run.Data, "files", "Resources", "Settings");
            Directory.CreateDirectory(settings);
            // The file's text is expected echoed in the output, so this test needs it in place
            // before the run.
            File.WriteAllText(Path.Combine(settings, "Badydata.txt"), "2019-05-01");
            string output = run.Run("wait 1; tap UI Root/arcardType; tap UI Root/storyType; tap UI Root/videoType; tap UI Root/mamaMgr; tree UI Root; "
                + "tap UI Root/story; wait 3", "Misazo_Main_effects");
            Assert.Contains("\n2019-05-01\n", output);
            string menu = Screens(output)[0];
            // Each of the three type buttons adds its own referralPanel(Clone) under UI Root.
            Assert.Equal(3, menu.Split('\n').Count(l => l == "  referralPanel(Clone)"));
            Assert.Contains("\n  arcardType\n    referralPanel\n    downloadMask []\n", menu);
            Assert.Contains("\n  uiRoot\n    checkPanel(Clone)\n", menu);
            InOrder(output, "[host] scene Loading", "[host] scene StoryVerticalScroll");
        }
    }

    // Fifteen taps in the bottom-left corner and fifteen in the top-right one wipe the downloads and quit; a tap
    // elsewhere in between starts the count again.
    [Fact]
    public void CornerTapsWipeTheDataAndQuitUnlessATapElsewhereBreaksThem()
    {
        // The {0} slot sits between the thirty corner taps: a centre tap there breaks the count,
        // an empty string leaves thirty taps in a row.
        string corners = string.Concat(Enumerable.Repeat("; tap 10,10", 15)) + "{0}" + string.Concat(Enumerable.Repeat("; tap 1070,1910", 15));
        using (var run = new StartRun(withServer: true))
        {
            run.Run(Agree);
            string files = Path.Combine(run.Data, "files");
            Assert.DoesNotContain("Application.Quit()", run.Run("wait 3" + string.Format(corners, "; tap 540,960")));
            // The downloaded face data is still there after the broken sequence.
            Assert.True(File.Exists(Path.Combine(files, "InitFace", "InitFace.dat")));

            Assert.Contains("Application.Quit()", run.Run("wait 3" + string.Format(corners, "")));
            // The unbroken sequence removes the whole files folder, not just the downloads in it.
            Assert.False(Directory.Exists(files));
        }
    }

    // A prompt (PromptManager's text) shows until it is tapped, and closes two seconds later.
    [Fact]
    public void PromptShowsItsTextAndClosesWhenTapped()
    {
        using (var run = new StartRun())
        {
            // Without the server the prompt reports no network; it is printed before the tap and
            // one second after it, then gone after 2.1 seconds in all.
            string output = run.Run("wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 2; tree UI Root/Prompt; tap UI Root/Prompt; wait 1; "
                + "tree UI Root/Prompt; wait 1.1; tree UI Root/Prompt");
            Assert.Equal(2, output.Split('\n').Count(l => l == "Prompt [没有网络，请检查网络设置！]"));
            Assert.Contains("[host] no active object 'UI Root/Prompt'", output);
        }
    }
}
