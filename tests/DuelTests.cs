// The duel's jobs (scene "4", from the quiz hub's duel button), each run from the start as a user does (StartRun): entering,
// matchmaking against the AI, the duel's round, its results and leaving; then the fight lobby's player list and a drawn
// duel, run in this process with the start's own commands, where a second device queues and the round's end is asked for.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using ExitGames.Client.Photon;
using UnityEngine.StandIn;
using Xunit;

public class DuelTests
{
    internal const string Hub = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 7; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
    const string HubAgain = "wait 2; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
    internal const string Enter = "; tap Main/MainBtns/RemoteBtn; wait 0.5; tap Main/MainBtns/RemoteBtn; wait 1";
    internal const string UI = "RARMgr/UI Root/", Dialogs = UI + "RAnsMgr/";
    // The lobby's match button, then the fifteen seconds with no opponent and the five of the countdown.
    const string Matched = "; wait 3; tap " + UI + "MainView/match; wait 16; wait 5.5";

    // The player's saved progress on the device, as a game scene saves it (its version above the cloud copy's).
    internal static void Profile(StartRun run, int grade, int rank = 1, int frogs = 0)
    {
        Directory.CreateDirectory(Path.Combine(run.Data, "files"));
        File.WriteAllText(Path.Combine(run.Data, "files", "UserData.xml"), "<root><Version>99999</Version><Grades>" + grade
            + "</Grades><RankIndex>" + rank + "</RankIndex><PropsState><Prop5><number>" + frogs + "</number></Prop5></PropsState></root>");
    }

    internal static string Saved(StartRun run, string node)
    {
        return Regex.Match(File.ReadAllText(Path.Combine(run.Data, "files", "UserData.xml")), "<" + node + ">([^<]*)<").Groups[1].Value;
    }

    // The question the question bar shows, and the icons of the cubes in flight.
    static string Question(StartRun run)
    {
        return Regex.Match(run.Step("tree " + Dialogs + "BarbetteBhv"), @"qcontent \[(.*) \]").Groups[1].Value;
    }

    static string[] Cubes(StartRun run)
    {
        return Regex.Matches(run.Step("tree RARMgr/Point/Active"), @"box \[(.*)\]").Select(m => m.Groups[1].Value).ToArray();
    }

    // Aims at a right cube of the question once one flies in and shoots it, then runs THEN; null when the question is
    // over first (both sides have answered it).
    static string Shoot(StartRun run, string question, string then)
    {
        for (int i = 0; i < 150; i++)
        {
            string cube = Cubes(run).FirstOrDefault(c => ARQuizTests.Right(c, question));
            if (cube != null) return run.Step("aim RARMgr/Point/Active " + cube + "; tap " + Dialogs + "TouchMgr; wait 0.6; " + then);
            string bar = run.Step("wait 0.3; tree " + Dialogs + "BarbetteBhv");
            if (!bar.Contains("qcontent [" + question + " ]") || Regex.IsMatch(bar, @"qleftcount \[(\d+) \]\n\s*qallcount \[/\1 \]")) return null;
        }
        throw new Exception("no right cube for " + question);
    }

    // The duel button: locked below grade 10 (its lock shown, a tap goes nowhere); at grade 10 it opens the duel with its
    // analytics event; with no network it is refused with its prompt.
    [Fact]
    public void DuelButtonIsLockedBelowGradeTenRefusedOfflineAndOpensTheDuel()
    {
        using (var run = new StartRun(withServer: true))
        {
            Profile(run, 9);
            string locked = run.Run(Hub + Enter + "; tree Main/MainBtns/RemoteBtn");
            Assert.Contains("RemoteBtn\n  suo\n", locked);
            Assert.DoesNotContain("[host] scene 4", locked);
            Profile(run, 10);
            string entered = run.Run(HubAgain + Enter + "; wait 2");
            Assert.Contains("TrackEventWithLabel(联机对战按钮, 认知大作战)\n", entered);
            Assert.Contains("[host] scene 4", entered);
            run.Server = null;
            string offline = run.Run(HubAgain + Enter + "; tree Main/MainBtns");
            Assert.Contains("eff_promptLabel(Clone) [网络未链接]", offline);
            Assert.DoesNotContain("[host] scene 4", offline);
        }
    }

    // Matchmaking: in the lobby the player's character is created on the Photon stand-in and goes online; the match
    // button enters the queue with the match timer running; stopping returns to the lobby and leaves the queue, and
    // matching again starts the timer afresh; after 15 s with no opponent an AI from the simulated users is matched,
    // with its name and level, and the countdown starts.
    [Fact]
    public void MatchmakingPutsThePlayerOnlineAndMatchesAnAIAfterFifteenSeconds()
    {
        using (var run = new StartRun(withServer: true))
        {
            Profile(run, 10);
            string lobby = run.Step(Hub + Enter + "; wait 2; tree Golbal/Prompt; tap " + UI + "MainView/match; wait 3; tree " + UI + "Match");
            Assert.Contains("ReturnCode: -2 (没有角色)", lobby);
            Assert.Contains("ReturnCode: 0 (创建成功)", lobby);
            Assert.Contains("ReturnCode: 0 (上线成功)", lobby);
            Assert.Contains("label [上线成功]", lobby);
            Assert.Contains("ReturnCode: 0 (进入匹配)", lobby);
            Assert.Contains("  leftPLayer\n    name [比利_", lobby);
            Assert.Contains("    PlayerGrade [10]\n  labelTimer [00:03]\n", lobby);
            string again = run.Step("tap " + UI + "Match/stopMatch; tree " + UI + "MainView; tap " + UI + "MainView/match; wait 1; tree " + UI + "Match");
            Assert.Contains("ReturnCode: 0 (已退出匹配)", again);
            Assert.Contains("MainView\n  back\n  match\n", again);
            Assert.Contains("labelTimer [00:01]", again);
            string matched = run.Step("wait 15; tree " + UI + "Match; tree " + UI + "REnemyMgr");
            string name = ARQuizTests.Label(matched, "rightPLayer\n    name");
            XElement ai = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "SimulationUserTable.xml")).Root
                .Elements().Single(u => (string)u.Attribute("name") == name);
            Assert.Contains("rightPLayer\n    name [" + name + "]\n    PlayerGrade [" + ai.Attribute("grade").Value + "]", matched);
            Assert.Contains("EName [" + name + "]\n  EGrade [" + ai.Attribute("grade").Value + "]", matched);
            Assert.Contains("labelBottom []\n    labelTimer [00:04]", matched);
        }
    }

    // The duel's round: the five-second countdown, the question set built and sent as JSON and received back the same,
    // the first question's intro; a right cube scores for the player (its blue score flight), the AI scores on its own,
    // and the frog, a prop against the other side, is used up without touching the player's own screen.
    [Fact]
    public void DuelSendsTheQuestionSetAndScoresBothSides()
    {
        using (var run = new StartRun(withServer: true))
        {
            Profile(run, 10, frogs: 1);
            string started = run.Step(Hub + Enter + "; wait 3; tap " + UI + "MainView/match; wait 16.5; tree " + UI + "Match/labelBottom; wait 5; tree " + UI + "Match; tree " + Dialogs + "RAnStBhv");
            Assert.Contains("labelBottom []\n  labelTimer [00:04]\n", started);
            string sent = Regex.Match(started, "发送给服务器的数据：(.*)\n").Groups[1].Value;
            Assert.Contains("服务器返回的数据：" + sent + "\n", started);
            Assert.Equal(10, System.Text.Json.Nodes.JsonNode.Parse(sent)["qds"].AsArray().Count);
            Assert.Contains("[host] no active object '" + UI + "Match'", started);
            Assert.Contains("title [题目总数10]\n    index [第1题]\n", started);

            string question = Question(run);
            run.Step("tap " + Dialogs + "RAnStBhv/mContainer/startbtn");
            string scored = Shoot(run, question, "tree " + UI + "RUserMgr; tree " + UI + "EFFMgr");
            Assert.Contains("coins [10]", scored);
            Assert.Contains("eff_fenshutexiaoL(Clone)", scored);
            string enemy = "";
            for (int i = 0; i < 30 && !enemy.Contains("ECoins [10]"); i++) enemy = run.Step("wait 0.5; tree " + UI + "REnemyMgr");
            Assert.Contains("ECoins [10]", enemy);
            string frog = run.Step("tap " + UI + "PropMgr/Frog; tree " + UI + "PropMgr/Frog");
            Assert.StartsWith("Frog [0]\n  eff_get\n", frog.Substring(frog.IndexOf("Frog [")));
        }
    }

    // A duel won: every question answered first, the win dialog pays 200 coins and two props a ten grades, shows both
    // sides and their tiers (the top tier has no stars: its label shows the count), and the rank, the duels and the wins
    // go up by one, saved.
    [Fact]
    public void WinPaysCoinsAndPropsAndRaisesTheRankSaved()
    {
        using (var run = new StartRun(withServer: true))
        {
            Profile(run, 10, rank: 12);
            run.Step(Hub + Enter + Matched);
            string win = "";
            for (int i = 0; i < 40 && !win.Contains("RWinBhv\n  mContainer"); i++)
            {
                string question = Question(run);
                run.Step("tap " + Dialogs + "RAnStBhv/mContainer/startbtn");
                while (Shoot(run, question, "") != null) { }
                win = run.Step("wait 1.5; tree " + Dialogs + "RWinBhv");
            }
            Assert.Contains("EnemyName [", win);
            Assert.Contains("PlayerGrade [10]\n", win);
            Assert.Contains("RewardCoins [200]\n", win);
            Assert.Equal(2, Regex.Matches(win, @"RewardP(One|Two) \[\+(\d)\]").Sum(m => int.Parse(m.Groups[2].Value)));
            Assert.Contains("tier\n      StarTrans\n      StarlabelObject [+0]\n      SegmentNameLable [王者 I]\n", win);
            Assert.Equal("200", Saved(run, "Coins"));
            Assert.Equal("13", Saved(run, "RankIndex"));
            Assert.Equal("1", Saved(run, "RemoteRaceNum"));
            Assert.Equal("1", Saved(run, "RemoteRaceWinNum"));
        }
    }

    // Leaving during a round asks first (cancel goes on); leaving counts as a loss: the defeat dialog shows both sides,
    // the rank goes down a step, saved, and its back button returns to the hub.
    [Fact]
    public void LeavingDuringARoundCountsAsALossSaved()
    {
        using (var run = new StartRun(withServer: true))
        {
            Profile(run, 10, rank: 5);
            run.Step(Hub + Enter + Matched + "; tap " + Dialogs + "RAnStBhv/mContainer/startbtn");
            string asked = run.Step("tap " + UI + "UI/back; tree " + UI + "UI; tap " + UI + "UI/BackPrompt/cancel; tree " + UI + "UI");
            Assert.Contains("UI\n  back\n  BackPrompt\n    sure\n    cancel\n", asked);
            Assert.Contains("UI\n  back\n\n", asked + "\n");
            string lost = run.Step("tap " + UI + "UI/back; tap " + UI + "UI/BackPrompt/sure; tree " + Dialogs + "RFailedBhv; tree " + UI + "UI");
            Assert.Contains("RFailedBhv\n  mContainer\n    PlayerName [比利_", lost);
            Assert.Contains("SegmentNameLable [青铜 I]", lost);
            Assert.Contains("UI\n  back\n", lost);
            Assert.DoesNotContain("BackPrompt", lost);
            Assert.Equal("4", Saved(run, "RankIndex"));
            Assert.Equal("1", Saved(run, "RemoteRaceNum"));
            Assert.Equal("0", Saved(run, "RemoteRaceWinNum"));
            Assert.Contains("[host] scene 2-Main", run.Step("tap " + Dialogs + "RFailedBhv/mContainer/back; wait 3"));
        }
    }
}

// The fight lobby's list and a drawn duel, run in this process on the engine stand-in with the start's own commands and
// the duel scene of its scene table: a second device joins the fight queue of the in-process Photon stand-in, which a
// single start can't, and the round's end is asked for while both sides stand at nothing, which the AI's answers don't
// allow.
public class DuelInProcessTests
{
    // The start's command handling (example/Program.cs), one command a line.
    static readonly MethodInfo Command = typeof(Scenes).Assembly.GetType("Program").GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);

    static void Do(string commands)
    {
        foreach (string line in commands.Split("; ")) Command.Invoke(null, new object[] { line });
    }

    // Another player's device: it signs up and in, creates its character, goes online and enters the fight queue.
    sealed class Device : IPhotonPeerListener
    {
        readonly PhotonPeer peer;

        public Device(string name)
        {
            peer = new PhotonPeer(this, ConnectionProtocol.Udp);
            peer.Connect("127.0.0.1:5055", "MOBA");
            peer.Service();
            Send(0, 1, name, "123456");
            Send(0, 0, "{\"Account\":\"" + name + "\",\"Password\":\"123456\"}");
            Send(1, 1, name);
            Send(1, 2);
            Send(4, 0);
            peer.Service();
        }

        void Send(byte code, byte sub, params object[] args)
        {
            var p = new Dictionary<byte, object> { { 80, sub } };
            for (byte i = 0; i < args.Length; i++) p[i] = args[i];
            peer.OpCustom(code, p, true);
        }

        public void DebugReturn(DebugLevel level, string message) { }
        public void OnOperationResponse(OperationResponse response) { }
        public void OnStatusChanged(StatusCode statusCode) { }
        public void OnEvent(EventData eventData) { }
    }

    // The match screen's fight view lists the two players the Photon stand-in pairs; the match then goes on against the
    // AI as the code does. A draw pays 100 coins and a prop a ten grades, shows its one prop, keeps the rank, saved.
    [Fact]
    public void FightLobbyListsThePlayersQueuedAndADrawPaysItsShare()
    {
        using (var run = new StartRun(withServer: true))
        {
            DuelTests.Profile(run, 10, rank: 5);
            Environment.SetEnvironmentVariable("GAME_DATA", run.Data);
            Environment.SetEnvironmentVariable("GAME_SERVER", run.Server);
            try
            {
                Player.Reset();
                Scenes.Install();
                // As the hub leaves them: the game's tables and the player's progress, the global objects with the Photon
                // connection up (the hub's "Main", which they show, is gone when the duel opens).
                FindSisterManager.Instance.Init();
                Player.SceneObject("Main");
                UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("Golbal")).GetComponent<PhotonManager>().IsAutoRegistAndLogin = true;
                Player.Wait(1);
                Player.Boot("4");
                Do("wait 3; tap " + DuelTests.UI + "MainView/match; wait 1");
                new Device("小红");
                Do("wait 0.5");
                Assert.Matches(@"playName \[比利_-?\d+--小红--\]", Player.Tree(DuelTests.UI + "Match"));

                Do("wait 15; wait 5.5");
                ServiceManager.Instance.RequireEnd();
                Do("wait 0.5");
                string tied = Player.Tree(DuelTests.UI + "RAnsMgr/RTied");
                Assert.Contains("RewardCoins [100]\n    RewardPOne [+1]\n", tied);
                Assert.Contains("SegmentNameLable [白银 II]", tied);
                Assert.Equal("100", DuelTests.Saved(run, "Coins"));
                Assert.Equal("5", DuelTests.Saved(run, "RankIndex"));
                Assert.Equal("0", DuelTests.Saved(run, "RemoteRaceWinNum"));
            }
            finally
            {
                Player.Reset();
                FindSisterManager.Instance.Dispose();
                Environment.SetEnvironmentVariable("GAME_DATA", null);
                Environment.SetEnvironmentVariable("GAME_SERVER", null);
            }
        }
    }
}
