// The duel's jobs (scene "4", from the quiz hub's duel button), each run from the start as a user does (StartRun): entering,
// matchmaking against the AI, the duel's round, its results and leaving; then the fight lobby's player list and a drawn
// duel, run in this process with the start's own commands, where a second device queues and the round's end is asked for.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

public class DuelTests
{
    const string Hub = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 5; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
    const string HubAgain = "wait 2; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
    const string Enter = "; tap Main/MainBtns/RemoteBtn; wait 0.5; tap Main/MainBtns/RemoteBtn; wait 1";
    const string UI = "RARMgr/UI Root/", Dialogs = UI + "RAnsMgr/";
    // The lobby's match button, then the fifteen seconds with no opponent and the five of the countdown.
    const string Matched = "; wait 3; tap " + UI + "MainView/match; wait 16; wait 5.5";

    // The player's saved progress on the device, as a game scene saves it (its version above the cloud copy's).
    static void Profile(StartRun run, int grade, int rank = 1, int frogs = 0)
    {
        Directory.CreateDirectory(Path.Combine(run.Data, "files"));
        File.WriteAllText(Path.Combine(run.Data, "files", "UserData.xml"), "<root><Version>99999</Version><Grades>" + grade
            + "</Grades><RankIndex>" + rank + "</RankIndex><PropsState><Prop5><number>" + frogs + "</number></Prop5></PropsState></root>");
    }

    static string Saved(StartRun run, string node)
    {
        return Regex.Match(File.ReadAllText(Path.Combine(run.Data, "files", "UserData.xml")), "<" + node + ">([^<]*)<").Groups[1].Value;
    }

    static string Label(string output, string name)
    {
        return Regex.Match(output, name + @" \[(.*)\]").Groups[1].Value;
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
            Assert.Contains("Match\n  labelTimer [00:03]\n  labelRight []\n  leftPLayer\n    name [比利_", lobby);
            Assert.Contains("PlayerGrade [10]", lobby);
            string again = run.Step("tap " + UI + "Match/stopMatch; tree " + UI + "MainView; tap " + UI + "MainView/match; wait 1; tree " + UI + "Match");
            Assert.Contains("ReturnCode: 0 (已退出匹配)", again);
            Assert.Contains("MainView\n  back\n  match\n", again);
            Assert.Contains("labelTimer [00:01]", again);
            string matched = run.Step("wait 15; tree " + UI + "Match; tree " + UI + "REnemyMgr");
            string name = Label(matched, "rightPLayer\n    name");
            XElement ai = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "SimulationUserTable.xml")).Root
                .Elements().Single(u => (string)u.Attribute("name") == name);
            Assert.Contains("rightPLayer\n    name [" + name + "]\n    PlayerGrade [" + ai.Attribute("grade").Value + "]", matched);
            Assert.Contains("EName [" + name + "]\n  EGrade [" + ai.Attribute("grade").Value + "]", matched);
            Assert.Contains("labelBottom []\n    labelTimer [00:04]", matched);
        }
    }
}
