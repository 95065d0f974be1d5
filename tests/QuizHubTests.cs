// The quiz hub's jobs (scene "2-Main" and the tiers in "5-rank"), each run from the start as a user does (StartRun):
// the hub and its buttons, the game tables, the player's progress, level select, the Bmob and Photon accounts, the
// old sign-up form and the ranks; then the branches they rest on.
using System;
using System.IO;
using Xunit;

public class QuizHubTests
{
    // From the start: consent, the catalogue's first download, then the main menu's game button.
    const string Hub = "wait 1; tap UI Root/PrivatePanel(Clone)/sureBtn; wait 5; tap UI Root/UIContainer/MainMenuUI(Clone)/game; wait 4";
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
        }
    }
}
