// The single-player quiz (scene "3-Game"), each job played from the start as a user does, reading the screen between
// steps (StartRun.Step) to aim at the boxes: a round, the hit effects and the energy gauge, the props, the end of a
// round with its grade-up, and the new player's guide; then the branches they rest on.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SingleQuizTests
{
    // From the start: consent, the catalogue's first download, the main menu's game button; then the first level.
    const string Hub = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 5; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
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
    // restarted, a right box scores a coin, two seconds and an answer, the round is won, and back leaves.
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

            run.Step("tap " + Ans + "FailedUIObj/resetobj; wait 2; " + Go);
            string right = Shoot(run, true);
            Assert.Contains("coins [1]", right);
            Assert.Contains("eff_addcoinsLabel(Clone) [+1金币]", right);
            Assert.Contains("eff_+2miao(Clone)", right);
            Assert.Contains("qleftcount [1 ]", right);
            Assert.Matches(@"EMPReward \[经验值\+\d+点\]", Win(run));
            Assert.Contains("[host] scene 2-Main", run.Step("tap " + Ans + "WinedUIObj/backbtn; wait 4"));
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
}
