// The quiz hub's jobs (scene "2-Main" and the tiers in "5-rank"), each run from the start as a user does (StartRun):
// the hub and its buttons, the game tables, the player's progress, level select, the Bmob and Photon accounts, the
// old sign-up form and the ranks; then the branches they rest on.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class QuizHubTests
{
    // From the start: consent, the catalogue's first download, then the main menu's game button.
    const string Hub = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 7; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
    // The same on a later start, when the catalogue is there.
    const string HubAgain = "wait 2; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";

    // What follows the first "[host] scene NAME" line of a run.
    static string InScene(string output, string scene)
    {
        int at = output.IndexOf("[host] scene " + scene + "\n", StringComparison.Ordinal);
        Assert.True(at >= 0, "no scene " + scene + " in:\n" + output);
        return output.Substring(at);
    }

    [Fact]
    public void HubShowsThePlayerAndItsButtonsReachEachScene()
    {
        using (var run = new StartRun(withServer: true))
        {
            string output = run.Run(Hub + "; tree Main; tap Main/MainUI/Model; tap Main/MainBtns/ShowSegmentBtn; wait 3; "
                + "tap UI Root/Segment/back; wait 3; tree Main/MainUI; tap Main/MainUI/SingleBtn; wait 2");
            string hub = InScene(output, "2-Main");
            Assert.Contains("    UserInfo\n      userName [比利_", hub);
            Assert.Contains("      coins [0]\n      grade [00]\n      empirical [0]\n", hub);
            Assert.Contains("      name [比利_", hub);
            Assert.Contains("      SegmentNameLable [青铜 II]\n", hub);
            Assert.Contains("        1 [True]\n", hub);
            Assert.Contains("[host] scene 5-rank", hub);
            string back = InScene(InScene(hub, "5-rank"), "2-Main");
            Assert.Contains("\n  Model [True]\n", back);
            Assert.Contains("[host] scene 3-Game", back);

            // A save of an earlier version, without the tier's nodes, keeps the first tier.
            string file = Path.Combine(run.Data, "files", "UserData.xml");
            Saved(run, "QIndex", "10");
            File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(file), "<Rank(Index|StarNum)>[^<]*</Rank(Index|StarNum)>", ""));
            Assert.Contains("      SegmentNameLable [青铜 II]\n", InScene(run.Run(HubAgain + "; tree Main"), "2-Main"));
            Assert.Contains("<RankIndex>1</RankIndex>", File.ReadAllText(file));
        }
    }

    // The tables as TableSys loads them for the app: each holds rows found by their key, and every theme the quiz
    // draws questions from (TitleIndex 1-10) has a first-difficulty question whose answers are icons.
    [Fact]
    public void GameTablesHoldTheRowsTheJobsDrawFrom()
    {
        TableSys tables = new TableSys();
        tables.Init();
        foreach (string name in new[] { "LevelT", "PropT", "QuestionT", "IconT", "ExpT", "SimulationUserT", "RankT", "NewUserQTC" })
            Assert.True(tables.GetTable(name).GetTableCount() > 1, name);
        Assert.Equal("海底世界", ((XmlLevelData)tables.GetTable("LevelT").GetObjFromKey("2")).Title);
        Assert.Equal(200.0, ((EmpData)tables.GetTable("ExpT").GetObjFromKey("2")).AllEmpirical);
        ITableHandle icons = tables.GetTable("IconT");
        for (int title = 1; title <= 10; title++)
        {
            object[] questions = tables.GetTable("QuestionT").GETTableDatas("TitleIndex", title);
            Assert.Contains(questions, q => ((QuestionsData)q).difficulty == 1);
            foreach (QuestionsData q in questions)
                foreach (string answer in q.Anss) Assert.NotNull(icons.GetObjFromKey(answer));
        }
    }

    // The game scenes' part of the player's progress, through the user handle as they join it: experience, two level-ups
    // with their reward coins, props got and used, coins; then the next start shows it.
    [Fact]
    public void ProgressChangesByTheRulesAndSurvivesARestart()
    {
        using (var run = new StartRun(withServer: true))
        {
            run.Run(Hub);
            Environment.SetEnvironmentVariable("GAME_DATA", run.Data);
            try
            {
                FindSisterManager.Instance.Init();
                GameMgr.Instacne.Init();
                UserHandle user = new UserHandle(GameMgr.Instacne.userhandle);
                user.Init();
                BehaviorState up = new BehaviorState();
                user.CallBehavoirMethod(1103, null, 250);
                user.CallBehavoirMethod(1109, up);
                Assert.Equal(1, ((EmpData)up.BehaviorData).Grade);
                user.CallBehavoirMethod(1109, up);
                user.CallBehavoirMethod(1109, up);
                Assert.Null(up.BehaviorData);
                user.CallBehavoirMethod(1105, null, 3, 2);
                user.CallBehavoirMethod(1106, null, 3);
                user.CallBehavoirMethod(1101, null, 100);
                user.CallBehavoirMethod(1117, null, true);
            }
            finally
            {
                GameMgr.Instacne.Dispose();
                FindSisterManager.Instance.Dispose();
                Environment.SetEnvironmentVariable("GAME_DATA", null);
            }
            string hub = InScene(run.Run(HubAgain + "; tree Main/MainMgr/UserMgr"), "2-Main");
            Assert.Contains("UserMgr\n  name [比利_", hub);
            Assert.Contains("  grade [2]\n  coins [160]\n  exp [0.2]\n", hub);
            string saved = File.ReadAllText(Path.Combine(run.Data, "files", "UserData.xml"));
            Assert.Contains("<Prop3>\n      <number>1</number>\n      <NAME>自动答题</NAME>", saved.Replace("\r", ""));
        }
    }

    // The saved profile with a value changed, as a game scene saves it (its version raised above the cloud copy's).
    internal static void Saved(StartRun run, string node, string value)
    {
        string file = Path.Combine(run.Data, "files", "UserData.xml");
        string xml = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(file), "<Version>\\d+</Version>", "<Version>999</Version>");
        File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(xml, "<" + node + ">[^<]*<", "<" + node + ">" + value + "<"));
    }

    // Level select in its three versions (the behaviour tree's LevelMgr, the NGUI and the uGUI managers): levels above
    // the grade are locked; once the grade rises, the newly unlocked level is announced, and only once; a level
    // chosen in the uGUI list is the one the NGUI list then starts; two levels more, the NGUI list's message stays until
    // its close button.
    [Fact]
    public void LevelSelectLocksAnnouncesOnceAndStartsTheChosenLevel()
    {
        using (var run = new StartRun(withServer: true))
        {
            string first = InScene(run.Run(Hub + "; tree Main"), "2-Main");
            Assert.Contains("        2 [False]\n          _selectObj\n          _nameShow [海底世界]\n          _bgShow [youxizhuye_2]\n"
                + "          difficulty [难度 2]\n          _activeGrade [2级解锁]\n          _activeHide\n", first);
            Assert.DoesNotContain("MessabeObj", first);
            Saved(run, "Grades", "2");
            string unlocked = InScene(run.Run("wait 2; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4; tree Main/Level/LevelUI/MessabeObj; "
                + "tree Main/MainMgr/LevelMgr/LevelActive; tap Main/MainMgr/LevelMgr/LevelActive/MessabeObj/btn; tree Main/MainMgr/LevelMgr/LevelActive; wait 2"), "2-Main");
            Assert.Contains("LevelActive\n  MessabeObj\n    btn\n  Messagetitle [youxijiesuo_2]\n", unlocked);
            Assert.Contains("LevelActive\n  Messagetitle [youxijiesuo_2]\n", unlocked);
            Assert.Contains("  title [恭喜解锁关卡 海底世界]\n", unlocked);
            string again = InScene(run.Run(HubAgain + "; tree Main; tap Main/Level/LevelUI/m_Content/leveliTem(Clone); tap Main/Level/LevelNGUI/grid/1; wait 2"), "2-Main");
            Assert.DoesNotContain("MessabeObj", again);
            Assert.Contains("        2 [False]\n          _selectObj []\n          _nameShow [海底世界]\n          _bgShow [youxizhuye_2]\n"
                + "          difficulty [难度 2]\n          _activeGrade [2级解锁]\n          _activeShow\n", again);
            Assert.Contains("TrackEventWithLabel(1级关卡, 认知大作战)", again);
            Assert.Contains("[host] scene 3-Game", again);
            Saved(run, "Grades", "6");
            string closed = InScene(run.Run(HubAgain + "; wait 6; tree Main/Level/LevelNGUI/MessabeObj; tap Main/Level/LevelNGUI/MessabeObj/btn; tree Main/Level/LevelNGUI"), "2-Main");
            Assert.Contains("\nMessabeObj\n", closed);
            Assert.DoesNotContain("  MessabeObj\n", closed);
        }
    }

    // The Bmob account header: sign-up refuses an empty name, a short password and a repeat that differs, then signs
    // up and logs in; the login form comes pre-filled and a wrong password gets the service's refusal. The profile
    // then syncs by version: a newer cloud copy comes down, a newer local one goes up.
    [Fact]
    public void BmobAccountsSignUpLogInAndSyncTheProfileByVersion()
    {
        const string SignUp = "Main/UserLogin/PanelSignUp/", LogIn = "Main/UserLogin/PanelLogin/";
        using (var run = new StartRun(withServer: true))
        {
            string output = InScene(run.Run(Hub + "; tap Main/UserLogin/anchor_topLeft/User/InputAccBtn; tap " + LogIn + "SignUpBtn; "
                + "tap " + SignUp + "SignUpBtn; type " + SignUp + "labelAccount/account lily; type " + SignUp + "labelPwd/password abc; tap " + SignUp + "SignUpBtn; "
                + "type " + SignUp + "labelPwd/password abcd; type " + SignUp + "labelRepeadPwd/repeadPwd abce; tap " + SignUp + "SignUpBtn; tree Golbal/Prompt; "
                + "type " + SignUp + "labelRepeadPwd/repeadPwd abcd; tap " + SignUp + "SignUpBtn; wait 1; tree Main/UserLogin; "
                + "tap Main/UserLogin/anchor_topLeft/User/InputAccBtn; tree " + LogIn + "bg; type " + LogIn + "bg/labelPwd/password abce; tap " + LogIn + "SignInBtn; "
                + "wait 0.5; tree Golbal/Prompt"), "2-Main");
            Assert.Contains("注册的用户名不能为空！", output);
            Assert.Contains("label [注册的密码不合法！]\n", output);
            Assert.Contains("label [请确保两次输入的密码一致！]\n", output);
            Assert.Contains("      name [lily]\n", output);
            Assert.Contains("bg\n  labelAccount\n    account [lily]\n  labelPwd\n    password [abcd]\n", output);
            Assert.Contains("label [登录失败, 失败原因为：username or password incorrect.]\n", output);

            string store = Path.Combine(run.Data, "files", "bmob_tables.json");
            JsonNode cloud = JsonNode.Parse(File.ReadAllText(store));
            cloud["_User"][0]["coin"] = 500;
            cloud["_User"][0]["version"] = 500;
            File.WriteAllText(store, cloud.ToJsonString());
            Assert.Contains("  coins [500]\n", InScene(run.Run(HubAgain + "; tree Main/MainUI/UserInfo"), "2-Main"));
            Saved(run, "Coins", "300");
            run.Run(HubAgain);
            Assert.Equal("300", Row(store, "coin"));
        }
    }

    // A column of the auto account's row (the first the app signed up) in the Bmob stand-in's store.
    static string Row(string store, string column)
    {
        return JsonNode.Parse(File.ReadAllText(store))["_User"][0][column].ToString();
    }

    // The Photon account, signed in by itself on entering the hub: the first time it registers the device's account
    // and logs in, later it finds the account there and logs in; the duel then opens (scene "4"). With another
    // password on the server the login is refused and the duel button asks to connect instead.
    [Fact]
    public void PhotonAccountRegistersAndSignsInByItself()
    {
        const string Duel = "; tap Main/MainBtns/RemoteBtn; wait 0.5; tap Main/MainBtns/RemoteBtn; wait 1; tree Main/MainBtns";
        using (var run = new StartRun(withServer: true))
        {
            string first = InScene(run.Run(Hub), "2-Main");
            Assert.Contains("ReturnCode: 0 (注册成功)", first);
            Assert.Contains("ReturnCode: 0 (登录成功)", first);
            Saved(run, "Grades", "10");
            string again = InScene(run.Run(HubAgain + Duel + "; wait 2"), "2-Main");
            Assert.Contains("ReturnCode: -1 (账号已存在)", again);
            Assert.Contains("ReturnCode: 0 (登录成功)", again);
            Assert.Contains("[host] scene 4", again);

            string server = Path.Combine(run.Data, "files", "photon_server.json");
            JsonNode accounts = JsonNode.Parse(File.ReadAllText(server));
            accounts["Accounts"][0]["Password"] = "654321";
            File.WriteAllText(server, accounts.ToJsonString());
            string refused = InScene(run.Run(HubAgain + Duel), "2-Main");
            Assert.Contains("ReturnCode: -2 (密码错误)", refused);
            Assert.DoesNotContain("[host] scene 4", refused);
            Assert.Contains("eff_promptLabel(Clone) [网络未链接]\n", refused);
        }
    }

    // The old sign-up form: it names the first field that fails its checks, posts a user that passes them to the web
    // server's UploadScore.php, which keeps it, and is refused when another sign-up (with an 18x number) takes the same name.
    [Fact]
    public void OldSignUpFormChecksPostsAndIsRefusedATakenName()
    {
        string form = "; type Main/Register/field1 123456; type Main/Register/field2 123456; type Main/Register/field3 Lily; "
            + "type Main/Register/field4 13812345678; type Main/Register/field5 lily@example.cn; type Main/Register/field6 北京; "
            + "type Main/Register/field7 喜欢恐龙; tap Main/Register/submit; wait 1; tree Main/Register/m_warningtext";
        using (var run = new StartRun(withServer: true))
        {
            string first = InScene(run.Run(Hub + "; type Main/Register/field0 lily; tap Main/Register/submit; tree Main/Register/m_warningtext" + form), "2-Main");
            Assert.Contains("m_warningtext [带*项为必填项，不能为空]\n", first);
            Assert.Contains("New record created successfully", first);
            string taken = InScene(run.Run(HubAgain + "; type Main/Register/field0 lily" + form.Replace("13812345678", "18912345678")), "2-Main");
            Assert.Contains("Error: username lily is taken", taken);
            Assert.Contains("m_warningtext [注册失败，请重新注册]\n", taken);
        }
    }

    // The ranks: the rank button's lists from the Bmob stand-in, each ordered by its column (a player with no grade or
    // coin stored last, at 0), with the player's own place; the tiers from the rank table with the player's; and, with no network, the list's warning.
    [Fact]
    public void RanksListPlayersByColumnAndTiersShowThePlayers()
    {
        const string Lists = "; tap Main/MainBtns/ShowRankBtn; wait 0.5; tap Main/MainBtns/ShowRankBtn; wait 1; tree Main/Rank/RankPanel/Content";
        using (var run = new StartRun(withServer: true))
        {
            run.Run(Hub);
            string store = Path.Combine(run.Data, "files", "bmob_tables.json");
            JsonNode cloud = JsonNode.Parse(File.ReadAllText(store));
            cloud["_User"].AsArray().Add(JsonNode.Parse("{\"username\":\"u1\",\"name\":\"小明\",\"grade\":5,\"coin\":80,\"winpercent\":75}"));
            cloud["_User"].AsArray().Add(JsonNode.Parse("{\"username\":\"u2\",\"name\":\"小红\",\"grade\":3,\"coin\":300,\"winpercent\":90}"));
            cloud["_User"].AsArray().Add(JsonNode.Parse("{\"username\":\"u3\",\"name\":\"小刚\"}"));
            File.WriteAllText(store, cloud.ToJsonString());
            Saved(run, "Grades", "4");
            Saved(run, "Coins", "100");
            Saved(run, "RankIndex", "6");
            string output = InScene(run.Run(HubAgain + Lists + "; tap Main/Rank/RankPanel/BtnGrup/Btn2; wait 1; tree Main/Rank/RankPanel/Content; "
                + "tap Main/Rank/RankPanel/BtnGrup/Btn4; wait 1; tree Main/Rank/RankPanel/Content; tap Main/Rank/RankPanel/BtnClose; "
                + "tap Main/MainBtns/ShowSegmentBtn; wait 3; tree UI Root/Segment/uiGrid"), "2-Main");
            string[] lists = output.Split("\nContent\n");
            Assert.True(Order(lists[1], "lblMyRank [我的排名：第2名]", "PlayerName [小明]", "Score [5]", "ScoreName [等级 ：]", "PlayerName [比利_",
                "PlayerName [小红]", "PlayerName [小刚]", "Score [0]"), lists[1]);
            Assert.True(Order(lists[2], "PlayerName [小红]", "PlayerName [比利_", "PlayerName [小明]", "PlayerName [小刚]", "Score [0]"), lists[2]);
            Assert.True(Order(lists[3], "PlayerName [小红]", "Score [90%]", "PlayerName [小明]", "Score [75%]"), lists[3]);
            string tiers = InScene(output, "5-rank");
            Assert.True(Order(tiers, "ranklabel [青铜 I]", "curentlabel [当前段位]\n    ranklabel [白银 II]", "ranklabel [黄金 I]", "startxt [+0]"), tiers);

            run.Server = null;
            Assert.Contains("NetTip [查询失败，请检查网络连接!]", run.Run(HubAgain + Lists + "; tree Main/Rank/RankPanel/NetTipPanel"));
        }
    }

    // The texts stand in the output in this order.
    static bool Order(string output, params string[] texts)
    {
        int at = 0;
        foreach (string text in texts)
        {
            at = output.IndexOf(text, at, StringComparison.Ordinal);
            if (at < 0) return false;
        }
        return true;
    }
}
