// The AR quiz's jobs (scene "1-url", from the quiz hub's AR button), each run from the start as a user does: a round
// of questions with its cubes, the props, and the win with its level-up; then the fail dialog's branches. The tests act
// on what the screen shows (StartRun.Session): they aim the camera's crosshair at a cube and tap the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

public class ARQuizTests
{
    const string Hub = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 7; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
    const string Quiz = "wait 2; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4; tap Main/MainUI/urlObj; wait 4";
    const string AnsMgr = "ARMgr/UI Root/AnsMgr", Dialogs = AnsMgr + "/";
    const string Props = "ARMgr/UI Root/PropMgr/";
    const string Start = "tap " + Dialogs + "AnStBhv/mContainer/startbtn; wait 0.5";
    const string Shoot = "; tap " + Dialogs + "TouchMgr; wait 0.6";

    // Each question of the tables the app reads, by its text: answers, answers needed, difficulty and time.
    internal static readonly Dictionary<string, XElement> Questions = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "Question"))
        .SelectMany(f => XDocument.Load(f).Root.Elements("question")).ToDictionary(q => (string)q.Attribute("name"));

    static int Number(string question, string attribute)
    {
        return (int)Questions[question].Attribute(attribute);
    }

    // The question the screen's question bar shows.
    static string Question(StartRun.Session s)
    {
        return Regex.Match(s.Do("tree " + Dialogs + "BarbetteBhv"), @"qcontent \[(.*) \]").Groups[1].Value;
    }

    // The icons of the cubes in flight, as the screen shows them.
    static List<string> Cubes(StartRun.Session s)
    {
        return Regex.Matches(s.Do("tree ARMgr/Point/Active"), @"box \[(.*)\]").Select(m => m.Groups[1].Value).ToList();
    }

    internal static bool Right(string cube, string question)
    {
        return ((string)Questions[question].Attribute("answers")).Split(',').Contains(cube.Substring(cube.LastIndexOf('_') + 1));
    }

    internal static string Label(string output, string name)
    {
        return Regex.Match(output, name + @" \[(.*)\]").Groups[1].Value;
    }

    // Starts the question on the screen and shoots its right cubes (and the cubes showing `also`) as they fly in, until
    // it is answered; returns its text.
    static string Answer(StartRun.Session s, string also = "-")
    {
        string question = Question(s);
        s.Do(Start);
        for (int i = 0; i < 150; i++)
        {
            string cube = Cubes(s).FirstOrDefault(c => Right(c, question) || c.StartsWith(also));
            string bar = s.Do((cube == null ? "wait 0.3" : "aim ARMgr/Point/Active " + cube + Shoot) + "; tree " + Dialogs + "BarbetteBhv");
            if (!bar.Contains("qcontent [" + question + " ]") || Regex.IsMatch(bar, @"qleftcount \[(\d+) \]\n\s*qallcount \[/\1 \]"))
                return question;
        }
        throw new Exception("not answered: " + question);
    }

    static string Saved(StartRun run)
    {
        return File.ReadAllText(Path.Combine(run.Data, "files", "UserData.xml")).Replace("\r", "");
    }

    // The saved profile with values changed, as a game scene saves it (its version raised above the cloud copy's).
    static void Save(StartRun run, params (string Node, string Value)[] values)
    {
        string xml = Regex.Replace(Saved(run), "<Version>\\d+</Version>", "<Version>999</Version>");
        foreach (var v in values)
            xml = Regex.Replace(xml, v.Node.StartsWith("Prop") ? "(<" + v.Node + ">\\s*<number>)\\d+" : "(<" + v.Node + ">)[^<]*", "${1}" + v.Value);
        File.WriteAllText(Path.Combine(run.Data, "files", "UserData.xml"), xml);
    }

    // A round: the question's intro (text, answers needed, countdown, progress dots), then its timer and counts; cubes fly
    // in on the schedule; a wrong cube costs a second, a right one counts and pays coins; once answered the next comes.
    [Fact]
    public void RoundIntroducesEachQuestionAndScoresTheCubesShot()
    {
        using (var run = new StartRun(withServer: true))
        using (var s = run.Open())
        {
            s.Do(Hub + "; tap Main/MainUI/urlObj; wait 4");
            string question = Question(s), intro = s.Do("tree " + Dialogs + "AnStBhv/mContainer");
            Assert.Contains("content [" + question + " ]\n  anscount [X" + Number(question, "anscount") + "]", intro);
            Assert.Contains("timetxt [00:09]", intro);
            Assert.Contains("title\n    1\n      index\n", intro);
            string started = s.Do(Start + "; tree " + AnsMgr);
            Assert.DoesNotContain("mContainer", started);
            Assert.Equal("00:" + Number(question, "timer"), Label(started, "lable"));
            Assert.Contains("qleftcount [0 ]\n    qallcount [/" + Number(question, "anscount") + " ]", started);

            s.Do("wait 5");
            List<string> cubes = Cubes(s);
            Assert.Contains(cubes, c => Right(c, question));
            string timer = Label(s.Do("tree " + Dialogs + "UpTimerBhv"), "lable");
            string wrong = s.Do("aim ARMgr/Point/Active " + cubes.First(c => !Right(c, question)) + Shoot + "; tree " + Dialogs + "UpTimerBhv; tree ARMgr/UI Root/EFFMgr");
            Assert.Equal(int.Parse(timer.Substring(3)) - 1, int.Parse(Label(wrong, "lable").Substring(3)));
            Assert.Contains("eff_-1miao(Clone)", wrong);
            string right = s.Do("aim ARMgr/Point/Active " + cubes.First(c => Right(c, question)) + Shoot + "; tree " + Dialogs + "BarbetteBhv; tree ARMgr/UI Root/EFFMgr; tree ARMgr/UI Root/UserMgr");
            Assert.Contains("qleftcount [1 ]", right);
            Assert.Contains("coins [5]", right);
            Assert.Contains("eff_addcoinsLabel(Clone) [+5金币]", right);

            Assert.Equal(question, Answer(s));
            string next = s.Do("wait 1.5; tree " + Dialogs + "AnStBhv/mContainer");
            Assert.Matches(@"content \[(?!" + question + @" \])", next);
            Assert.Contains("title\n    1\n      huang\n", next);
            Assert.Matches(@"\n    2\n(      .*\n)*      index\n    3\n", next);
        }
    }

    // Props: the add-time prop adds its seconds at each use; a coins prop runs for its time (its slider) and multiplies
    // the coins of a right cube, and a higher one used meanwhile waits for it; the auto-answer prop marks the right
    // cubes; a prop cube shot adds that prop, which the saved progress keeps.
    [Fact]
    public void PropsRunTheirEffectsInTurnAndPropCubesAddThem()
    {
        using (var run = new StartRun(withServer: true))
        {
            run.Run(Hub);
            Save(run, ("Grades", "67"), ("Prop1", "2"), ("Prop2", "1"), ("Prop3", "1"), ("Prop4", "1"));
            using (var s = run.Open())
            {
                s.Do(Quiz + "; " + Start + "; wait 4");
                string question = Question(s);
                int timer = int.Parse(Label(s.Do("tree " + Dialogs + "UpTimerBhv"), "lable").Substring(3));
                string added = s.Do("tap " + Props + "AddTime; tap " + Props + "AddTime; tree " + Dialogs + "UpTimerBhv; tree " + Props + "AddTime");
                Assert.Equal("00:" + (timer + 10), Label(added, "lable"));
                Assert.Contains("AddTime [0]", added);

                string coins = s.Do("tap " + Props + "FiveCoins; tap " + Props + "DoubleCoins; tree ARMgr/UI Root/PropMgr");
                Assert.Matches(@"FiveCoins \[0\]\n    slider \[0\.\d+\]", coins);
                Assert.Contains("DoubleCoins [0]\n    slider [1]", coins);
                string five = s.Do("aim ARMgr/Point/Active " + Cubes(s).First(c => Right(c, question)) + Shoot + "; tree ARMgr/UI Root/EFFMgr");
                Assert.Contains("[+25金币]", five);
                string after = s.Do("wait 10; tree ARMgr/UI Root/PropMgr");
                Assert.Matches(@"FiveCoins \[0\]\n    eff_get", after);
                Assert.Matches(@"DoubleCoins \[0\]\n    slider \[0\.\d+\]", after);
                Assert.Contains("[+10金币]", s.Do("aim ARMgr/Point/Active " + Cubes(s).First(c => Right(c, question)) + Shoot + "; tree ARMgr/UI Root/EFFMgr"));

                string auto = s.Do("tap " + Props + "AutoAns; wait 3; tree ARMgr/Point/Active");
                Assert.Matches(@"box \[[^\]]*_(" + ((string)Questions[question].Attribute("answers")).Replace(',', '|') + @")\]\n      eff_auto-1\(Clone\)", auto);

                int got = 0;
                for (int i = 0; i < 10 && got == 0; i++)
                {
                    Answer(s, "daoju");
                    got = Regex.Matches(s.Do("wait 1.5; tree ARMgr/UI Root/PropMgr"), @"\[(\d)\]").Sum(m => int.Parse(m.Groups[1].Value));
                }
                Assert.Equal(1, got);
            }
            Assert.Single(Regex.Matches(Saved(run), "<number>[1-9]</number>"));
        }
    }

    // A round won: the win dialog shows the experience earned, the suns and the ten questions done; its next button pays
    // the experience, and the level-up dialog shows the new grade, its coins and two reward props until OK; back in the
    // hub the player shows them, and the saved progress keeps them.
    [Fact]
    public void WinPaysExperienceAndALevelUpRewardsTwoProps()
    {
        using (var run = new StartRun(withServer: true))
        {
            int exp = 0, answers = 0;
            using (var s = run.Open())
            {
                s.Do(Hub + "; tap Main/MainUI/urlObj; wait 4");
                for (int i = 0; i < 10; i++)
                {
                    string question = Answer(s);
                    answers += Number(question, "anscount");
                    exp += Number(question, "anscount") * (5 + 3 * Number(question, "difficulty"));
                    s.Do("wait 1.5");
                }
                string win = s.Do("tree " + Dialogs + "WinBhv");
                Assert.Contains("EMPReward [经验值+" + exp + "点]", win);
                Assert.Contains("sun1 [True]", win);
                Assert.Contains("    10\n        xing\n        huang\n", win);
                string up = s.Do("tap " + Dialogs + "WinBhv/mContainer/nextbtn; wait 4; tree " + AnsMgr);
                Assert.DoesNotContain("WinBhv\n    mContainer", up);
                Assert.Contains("gradeTxt [1]\n      coinsTxt [+20]", up);
                Assert.Equal(2, Regex.Matches(up, @"Prop \[daoju_\d\]\n\s*Label \[\+1\]").Count);
                string closed = s.Do("tap " + Dialogs + "AddBhv/mContainer/BtnEnter; tree " + Dialogs + "AddBhv; tap ARMgr/back; wait 4; tree Main/MainMgr/UserMgr");
                Assert.Contains("AddBhv\n[host] scene Loading", closed);
                Assert.Contains("grade [1]\n  coins [" + (5 * answers + 20) + "]", closed);
            }
            string saved = Saved(run);
            Assert.Contains("<Grades>1</Grades>", saved);
            Assert.Contains("<EmpiricalValue>" + exp + "</EmpiricalValue>", saved);
            Assert.Equal(2, Regex.Matches(saved, "<number>1</number>").Count);
        }
    }

    // The fail dialog when a question's time runs out: going on costs 100 coins, which the saved progress keeps, and
    // gives the question its time and cubes again; without the coins it is refused with a prompt; starting again
    // draws a new round from its first question.
    [Fact]
    public void FailGoesOnForCoinsOrStartsANewRound()
    {
        using (var run = new StartRun(withServer: true))
        {
            run.Run(Hub);
            Save(run, ("Coins", "150"));
            using (var s = run.Open())
            {
                s.Do(Quiz);
                int timer = Number(Question(s), "timer");
                string failed = s.Do(Start + "; wait " + (timer + 2) + "; tree " + AnsMgr);
                Assert.Contains("FailedBhv\n    mContainer\n      continueobj\n      resetobj\n", failed);
                Assert.Contains("lable [00:00]", failed);
                string again = s.Do("tap " + Dialogs + "FailedBhv/mContainer/continueobj; tree " + AnsMgr);
                Assert.Contains("FailedBhv\n  WinBhv", again);
                Assert.Equal("00:" + timer, Label(again, "lable"));
                s.Do("wait 5");
                Assert.NotEmpty(Cubes(s));
                Assert.Contains("<Coins>50</Coins>", Saved(run));
                string refused = s.Do("wait " + (timer - 3) + "; tap " + Dialogs + "FailedBhv/mContainer/continueobj; tree " + Dialogs + "FailedBhv");
                Assert.Contains("resetobj\n    Propmt\n", refused);
                string restarted = s.Do("tap " + Dialogs + "FailedBhv/mContainer/resetobj; wait 1.5; tree " + AnsMgr);
                Assert.Contains("FailedBhv\n  WinBhv", restarted);
                Assert.Contains("title\n        1\n          index\n", restarted);
                Assert.Empty(Cubes(s));
            }
        }
    }
}
