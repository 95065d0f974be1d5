// The single-player quiz (scene "3-Game"), each job played from the start as a user does, reading the screen between
// steps (StartRun.Step) to aim at the boxes: a round, the hit effects and the energy gauge, the props, the end of a
// round with its grade-up, and the new player's guide; then the branches they rest on.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SingleQuizTests
{
    // From the start: consent, the catalogue's first download, the main menu's game button; then the first level.
    const string Hub = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 7; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
    const string Level = "tap Main/Level/LevelNGUI/grid/1; wait 4";
    const string Ans = "UI Root/GameUI/AnsUI/", Props = "UI Root/GameUI/Props/";
    const string Go = "tap UI Root/GameUI/AnsUI/StartUIObj/startbtn; wait 0.5";
    // The guide: the phone held up and swung right, left, right, left; three shots anywhere; three targets in a row.
    const string Swings = "turn 0; wait 5; turn 30; wait 1; turn -30; wait 1; turn 30; wait 1; turn -30; wait 4";
    const string Shots = "tap UI Root/zhunxing/touch; tap UI Root/zhunxing/touch; tap UI Root/zhunxing/touch; wait 3";
    const string Targets = "wait 4; tap Root/CubePoint/guadian/1/box; tap Root/CubePoint/guadian/2/box; tap Root/CubePoint/guadian/3/box";
    const string Enter = "wait 2; tap UI Root/Guide/guideFinish/enter; wait 3";

    // A player who has done the guide, with these nodes of the saved profile, in the game scene: its question intro.
    static string Returning(StartRun run, params string[] nodes)
    {
        run.Run(Hub);
        QuizHubTests.Saved(run, "IsGuide", "True");
        for (int i = 0; i < nodes.Length; i += 2) QuizHubTests.Saved(run, nodes[i], nodes[i + 1]);
        return run.Step("wait 2; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4; " + Level + "; tree " + Ans + "StartUIObj");
    }

    // The seconds the timer shows, in order.
    static int[] Seconds(string screen)
    {
        return Regex.Matches(screen, @"TimerTxt \[(\d\d):(\d\d)\]").Select(m => int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value)).ToArray();
    }

    // Shoots the first box in flight whose picture is an answer to the question shown (or, for a wrong shot, neither
    // an answer nor a prop), waiting for one to come (a box hit keeps its picture a moment); the timer before and the
    // screen after.
    static string Shoot(StartRun run, bool right)
    {
        string question = Regex.Match(run.Step("wait 1; tree UI Root/GameUI/Question"), @"qcontent \[(.*) \]").Groups[1].Value;
        for (int wait = 0; wait < 40; wait++)
        {
            string[] boxes = Regex.Matches(run.Step("tree Root/CubePoint/Tran"), @"yuanbox \[(.*)\]").Select(m => m.Groups[1].Value).ToArray();
            int i = Array.FindIndex(boxes, b => b != "" && !b.StartsWith("daoju") && question.Contains(b.Substring(b.LastIndexOf('_') + 1)) == right);
            if (i >= 0) return run.Step("tree UI Root/GameUI/Timer; tap Root/CubePoint/Tran/box(Clone)#" + (i + 1) + "/yuanbox; tree UI Root; tree Main Camera");
            run.Step("wait 0.5");
        }
        throw new InvalidOperationException("no box for " + question);
    }

    // Starts and answers the round's questions until its win panel shows; that panel.
    static string Win(StartRun run)
    {
        for (int shot = 0; shot < 20; shot++)
        {
            string panels = run.Step("wait 2; tree " + Ans.TrimEnd('/'));
            if (panels.Contains("WinedUIObj")) return panels;
            if (panels.Contains("StartUIObj")) run.Step(Go);
            Shoot(run, true);
        }
        throw new InvalidOperationException("no win");
    }

    // A round of the first level: a wrong box takes a second; the timer runs out with its warning into the fail panel;
    // restarted, the empty energy gauge can't be tapped, a right box scores a coin, two seconds and an answer, the round
    // is won, and back leaves.
    [Fact]
    public void ARoundTakesTimeForWrongBoxesScoresRightOnesAndEndsInAFailOrAWin()
    {
        using (var run = new StartRun(withServer: true))
        {
            string intro = Returning(run, "QIndex", "10");
            Assert.Matches(@"content \[找出\S+ \]\n  anscount \[X[12]\]\n  startbtn\n  timetxt \[00:10\]", intro);
            run.Step(Go + "; wait 3");
            string wrong = Shoot(run, false);
            Assert.True(Seconds(wrong)[1] < Seconds(wrong)[0], wrong);
            Assert.Contains("eff_-1miao(Clone)", wrong);
            string failed = run.Step("wait 35; tree UI Root/GameUI");
            Assert.Contains("FailedUIObj", failed);
            Assert.Contains("    eff_daojishi\n    TimerTxt [00:00]\n", failed);

            run.Step("tap " + Ans + "FailedUIObj/resetobj; wait 2; " + Go + "; tap UI Root/PaoTa/nengliang; wait 2");
            string right = Shoot(run, true);
            Assert.Contains("coins [1]", right);
            Assert.Contains("eff_addcoinsLabel(Clone) [+1金币]", right);
            Assert.Contains("eff_+2miao(Clone)", right);
            Assert.Contains("qleftcount [1 ]", right);
            Assert.Matches(@"EMPReward \[经验值\+\d+点\]", Win(run));
            Assert.Contains("[host] scene 2-Main", run.Step("tap " + Ans + "WinedUIObj/backbtn; wait 4"));
        }
    }

    // A question started while its intro counts down leaves no countdown running: the next question's intro shows its
    // full time while it comes in.
    [Fact]
    public void AnIntroStartedDuringItsCountdownLeavesTheNextIntroItsFullTime()
    {
        using (var run = new StartRun(withServer: true))
        {
            Returning(run, "QIndex", "10");
            run.Step("wait 2; " + Go);
            for (int shot = 0; shot < 10; shot++)
            {
                if (run.Step("wait 2; tree " + Ans.TrimEnd('/')).Contains("StartUIObj"))
                {
                    Assert.Contains("timetxt [00:10]", run.Step("wait 1; tree " + Ans + "StartUIObj"));
                    return;
                }
                Shoot(run, true);
            }
            throw new InvalidOperationException("no next question");
        }
    }

    // The guide's three targets shot in a row play the hit effects, the fastest with its speed effect, and fill the
    // energy gauge, which, tapped, answers the tutorial round by itself.
    [Fact]
    public void HitsPlayTheirEffectsAndTheFullEnergyGaugeAnswersTheRound()
    {
        using (var run = new StartRun(withServer: true))
        {
            string hits = run.Step(Hub + "; " + Level + "; " + Swings + "; " + Shots + "; " + Targets + "; tree UI Root");
            foreach (string effect in new[] { "eff_lan(Clone)", "eff_baodian_lan(Clone)", "eff_guangsu(Clone)" })
                Assert.Contains(effect, hits);
            string auto = run.Step(Enter + "; " + Go + "; tap UI Root/PaoTa/nengliang; wait 3; tree UI Root/GameUI");
            Assert.Contains("WinedUIObj", auto);
            Assert.Contains("coins [2]", auto);
        }
    }

    // One of each prop: add time adds five seconds and, spent, can't be used again; auto answer and double coins show
    // their timers, double coins its turret colour, hidden until then; auto answer marks the right boxes launched, double
    // and five coins multiply the coins; all spent.
    [Fact]
    public void PropsTakeOneEachShowTheirTimersAndDoWhatTheySay()
    {
        using (var run = new StartRun(withServer: true))
        {
            Returning(run, "QIndex", "10", "Grades", "33", "number", "1");
            string used = run.Step("tree UI Root/PaoTa; " + Go + "; tree UI Root/GameUI/Timer; tap " + Props + "addtime; tree UI Root/GameUI/Timer; tap " + Props + "addtime; tap "
                + Props + "doublecoins; tree UI Root/PaoTa; tap " + Props + "autoans; wait 6; tree UI Root/GameUI/Timer; tree " + Props.TrimEnd('/') + "; tree Root/CubePoint/Tran");
            int[] seconds = Seconds(used);
            Assert.True(seconds[1] >= seconds[0] + 4 && seconds[2] < seconds[1] - 3, used);
            Assert.Contains("  normal []\n  yellow\n  red\n", used);
            Assert.Contains("  yellow []\n  red\n", used);
            Assert.Contains("  addtime\n    num [0]\n", used);
            Assert.Matches(@"autoans\n    num \[0\]\n    slider \[0\.\d+\]", used);
            Assert.Matches(@"doublecoins\n    num \[0\]\n    sliderObj \[0\.\d+\]", used);
            Assert.Contains("      eff_auto(Clone)\n", used);
            Assert.Contains("[+2金币]", Shoot(run, true));
            run.Step("tap " + Props + "fivecoins");
            Assert.Contains("[+5金币]", Shoot(run, true));
            string saved = File.ReadAllText(Path.Combine(run.Data, "files", "UserData.xml"));
            Assert.Equal(4, Regex.Matches(saved, @"<number>0</number>").Count);
        }
    }

    // A failed round goes on for 100 coins, and with fewer the prompt shows; restarted and won, next adds the experience:
    // the new grade shows its coins and two reward props, and is saved on the device and in the cloud.
    [Fact]
    public void FailOffersAPaidContinueOrARestartAndAWinGradesUpWithRewardsAllSaved()
    {
        using (var run = new StartRun(withServer: true))
        {
            Returning(run, "QIndex", "10", "Coins", "150", "EmpiricalValue", "45");
            string paid = run.Step(Go + "; wait 35; tap " + Ans + "FailedUIObj/continueobj; wait 1; tree UI Root/GameUI");
            Assert.DoesNotContain("FailedUIObj", paid);
            Assert.Contains("coins [50]", paid);
            string refused = run.Step("wait 35; tap " + Ans + "FailedUIObj/continueobj; tree UI Root/GameUI");
            Assert.Contains("FailedUIObj\n      Propmt\n", refused);
            Assert.Contains("coins [50]", refused);

            run.Step("tap " + Ans + "FailedUIObj/resetobj");
            Win(run);
            string up = run.Step("tap " + Ans + "WinedUIObj/nextbtn; wait 5; tree " + Ans + "AddGradeUIObj");
            Assert.Matches(@"gradeTxt \[1\]\n  coinsTxt \[\+20\]\n  BtnEnter\n  PropOne\n    Prop \[daoju_\d\]\n    Label \[\+1\]\n  PropTwo\n    Prop \[daoju_\d\]", up);
            Assert.Contains("StartUIObj", run.Step("tap " + Ans + "AddGradeUIObj/BtnEnter; wait 3; tree " + Ans.TrimEnd('/')));
            string saved = File.ReadAllText(Path.Combine(run.Data, "files", "UserData.xml"));
            Assert.Contains("<Grades>1</Grades>", saved);
            Assert.Equal(2, Regex.Matches(saved, @"<number>1</number>").Count);
            Assert.Matches(@"<Coins>7\d</Coins>", saved);
            Assert.Equal(1, (int)System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(run.Data, "files", "bmob_tables.json")))["_User"][0]["grade"]);
        }
    }

    // A new player is led through swinging the phone, shooting anywhere and at three targets, gets the three starter
    // props and plays the tutorial's questions in their order; back in the game the guide does not come again.
    [Fact]
    public void ANewPlayerIsLedThroughTheGuideOnceGetsTheStarterPropsAndPlaysTheTutorialFirst()
    {
        using (var run = new StartRun(withServer: true))
        {
            Assert.Contains("spriteTip [请向右摆动手机]", run.Step(Hub + "; " + Level + "; tree UI Root/Guide"));
            Assert.Contains("spriteTip [请向左摆动手机]", run.Step("turn 0; wait 5; turn 30; wait 1; tree UI Root/Guide"));
            Assert.Contains("Guide\n  anyWhereShoot\n", run.Step("turn -30; wait 1; turn 30; wait 1; turn -30; wait 4; tree UI Root/Guide"));
            Assert.Contains("Guide\n  shootThreeTarget\n    labelCountDown [", run.Step(Shots + "; tree UI Root/Guide"));
            Assert.Contains("Guide\n  guideFinish\n    enter\n", run.Step(Targets + "; wait 2; tree UI Root/Guide"));
            string first = run.Step(Enter + "; tree UI Root/GameUI");
            Assert.Matches(@"addtime\n      num \[1\](.|\n)*fivecoins\n      num \[1\](.|\n)*autoans\n      num \[1\](.|\n)*doublecoins\n      num \[0\]", first);
            Assert.Matches(@"content \[找出(老虎|熊猫) \]", first);
            Win(run);
            Assert.Matches(@"content \[找出(鲸鱼|螃蟹) \]", run.Step("tap " + Ans + "WinedUIObj/nextbtn; wait 5; tree " + Ans + "StartUIObj"));
            string again = run.Step("tap UI Root/GameUI/back; wait 4; " + Level + "; tree UI Root/Guide; tree " + Ans + "StartUIObj");
            Assert.Contains("[host] no active object 'UI Root/Guide'", again);
            Assert.Matches(@"content \[找出(鲸鱼|螃蟹) \]", again);
            Assert.Contains("<IsGuide>True</IsGuide>", File.ReadAllText(Path.Combine(run.Data, "files", "UserData.xml")));
        }
    }

    // A prop box of a tutorial question: taken, it adds one to the player's count of that prop and flies to its button.
    [Fact]
    public void APropBoxTakenAddsThePropAndFliesToItsButton()
    {
        string[] buttons = { "addtime", "fivecoins", "autoans", "doublecoins" };
        string[] effects = { "add", "cf", "auto", "ct" };
        using (var run = new StartRun(withServer: true))
        {
            Returning(run);
            for (int question = 0; question < 2; question++)
            {
                run.Step("wait 2; " + Go);
                for (int wait = 0; wait < 16; wait++)
                {
                    string[] boxes = Regex.Matches(run.Step("tree Root/CubePoint/Tran"), @"yuanbox \[(.*)\]").Select(m => m.Groups[1].Value).ToArray();
                    int i = Array.FindIndex(boxes, b => b.StartsWith("daoju_"));
                    if (i < 0)
                    {
                        run.Step("wait 0.5");
                        continue;
                    }
                    int prop = int.Parse(boxes[i].Substring(6)) - 1;
                    string taken = run.Step("tap Root/CubePoint/Tran/box(Clone)#" + (i + 1) + "/yuanbox; wait 0.6; tree " + Props.TrimEnd('/') + "; tree Main Camera");
                    Assert.Contains(buttons[prop] + "\n    num [1]\n", taken);
                    Assert.Contains("  eff_feixing_" + effects[prop] + "(Clone)\n", taken);
                    return;
                }
                Shoot(run, true);
            }
            throw new InvalidOperationException("no prop box");
        }
    }

    // Coins won in a game: a hub entered again from the main menu shows them when the player comes back, and they are
    // still there at the next start, against the cloud copy.
    [Fact]
    public void CoinsWonStayInAHubEnteredAgainFromTheMainMenuAndAfterARestart()
    {
        using (var run = new StartRun(withServer: true))
        {
            run.Run(Hub);
            QuizHubTests.Saved(run, "IsGuide", "True");
            QuizHubTests.Saved(run, "QIndex", "10");
            const string Game = "tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
            run.Step("wait 2; " + Game + "; tap Main/MainUI/back; wait 4; " + Game + "; " + Level + "; wait 1; " + Go);
            Shoot(run, true);
            Assert.Contains("  coins [1]\n", run.Step("wait 1; tap UI Root/GameUI/back; wait 4; tree Main/MainMgr/UserMgr; " + Level + "; wait 1; " + Go));
            Shoot(run, true);
            run.Step("quit");
            Assert.Contains("  coins [2]\n", run.Run("wait 2; " + Game + "; tree Main/MainMgr/UserMgr"));
            Assert.Contains("<Coins>2</Coins>", File.ReadAllText(Path.Combine(run.Data, "files", "UserData.xml")));
        }
    }

    // The tutorial's questions are questions of the bank too, where the box launcher and the auto answer look up the
    // answers of the question asked.
    [Fact]
    public void TutorialQuestionsAreQuestionsOfTheBank()
    {
        TableSys tables = new TableSys();
        tables.Init();
        ITableHandle tutorial = tables.GetTable("NewUserQTC"), bank = tables.GetTable("QuestionT");
        for (int i = 0; i < tutorial.GetTableCount(); i++)
        {
            QuestionsData question = (QuestionsData)tutorial.GetObjFromIndex(i);
            Assert.Equal(question.Anss, ((QuestionsData)bank.GetObjFromKey(question.Name)).Anss);
        }
    }

    // On a device whose locale writes decimals with a comma, the tables still read their fractions: a level's fly times
    // and the questions' launch intervals.
    [Fact]
    public void TablesReadTheirFractionsOnADeviceWithADecimalComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            TableSys tables = new TableSys();
            tables.Init();
            Assert.Equal(4.5, ((XmlLevelData)tables.GetTable("LevelT").GetObjFromKey("4")).mintimer);
            ITableHandle bank = tables.GetTable("QuestionT");
            for (int i = 0; i < bank.GetTableCount(); i++)
                Assert.InRange(((XmlQuestionData)bank.GetObjFromIndex(i)).repeatRate, 0.5, 2);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
