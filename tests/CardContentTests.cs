// The scripts on a card's 3D content, which no scene of the app holds (the AR scan places them), driven through
// the engine stand-in's host API as the card's models would hold them: the drag puzzle and the character parade.
// And the model view scene from the scene table: its back button leaves through the loading scene.
using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class CardContentTests : IDisposable
{
    public CardContentTests()
    {
        Player.Reset();
        Scenes.Install();
    }

    public void Dispose()
    {
        Player.Reset();
    }

    static GameObject At(GameObject go, float x, float z)
    {
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    [Fact]
    public void PuzzlePieceSnapsOnlyOntoATargetOfItsTypeAndTheLastPieceEndsTheGame()
    {
        // The AR camera above the card, looking down on it.
        GameObject cam = Player.SceneObject("Camera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 10, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        GameObject puzzle = Player.SceneObject("Puzzle", typeof(MoveManage), typeof(UImanage));
        puzzle.GetComponent<MoveManage>().Resultnum = 2;
        GameObject red = At(Player.SceneObject("Puzzle/red", typeof(MoveModel), typeof(BoxCollider)), -2, -2);
        GameObject green = At(Player.SceneObject("Puzzle/green", typeof(MoveModel), typeof(BoxCollider)), 2, -2);
        red.tag = green.tag = "animation";
        green.GetComponent<MoveModel>().type = 1;
        GameObject redTarget = At(Player.SceneObject("Puzzle/redTarget", typeof(TargetModel), typeof(BoxCollider)), -2, 2);
        At(Player.SceneObject("Puzzle/greenTarget", typeof(TargetModel), typeof(BoxCollider)), 2, 2).GetComponent<TargetModel>().type = 1;
        GameObject start = puzzle.transform.Find("m_Start").gameObject, end = puzzle.transform.Find("m_End").gameObject;

        Player.Wait(1.2f);
        Assert.True(start.activeSelf);
        Assert.False(end.activeSelf);

        Player.Drag("Puzzle/red", "Puzzle/greenTarget", 2f);
        Player.Wait(2f);
        Assert.Equal(new Vector3(-2, 0, -2), red.transform.localPosition);

        Player.Drag("Puzzle/red", "Puzzle/redTarget", 2f);
        Assert.Equal(redTarget.transform.localPosition, red.transform.localPosition);
        Assert.True(redTarget.GetComponent<TargetModel>().b_input);
        Assert.False(end.activeSelf);

        Player.Drag("Puzzle/green", "Puzzle/greenTarget", 2f);
        Assert.Equal(new Vector3(2, 0, 2), green.transform.localPosition);
        Assert.True(end.activeSelf);
        Assert.False(start.activeSelf);
    }

    static PigMove Character(string name)
    {
        PigMove pig = Player.SceneObject(name, typeof(PigMove), typeof(HidePigBody)).GetComponent<PigMove>();
        pig.pathName = "Route";
        pig.PointWaitTime = 0.5f;
        pig.speed = 3f;
        pig.LerpGO_m = PigMove.LerpGo.NO;
        return pig;
    }

    static bool Shown(PigMove pig)
    {
        return pig.transform.Find("body").gameObject.activeSelf;
    }

    [Fact]
    public void ParadeWalksEachCharacterThroughTheWaypointsInTurnAndCelebratesAtTheEnd()
    {
        Vector3[] points = { new Vector3(0, 0, 0), new Vector3(0, 0, 6), new Vector3(6, 0, 6) };
        for (int i = 0; i < points.Length; i++)
            Player.SceneObject("Route/p" + i).transform.position = points[i];
        PigMove leader = Character("Bearrun"), second = Character("Bear2");
        leader.pigList.AddRange(new[] { leader.gameObject, second.gameObject });

        // Past the first waypoint, after its pause, the leader heads for the second; the next waits its turn.
        Player.Wait(2.5f);
        Assert.True(Shown(leader));
        Assert.True(leader.transform.position.x > 1f);
        Assert.False(Shown(second));

        Player.Wait(2.5f);
        Assert.True(leader.SelfRunDone);
        Assert.False(Shown(leader));
        Assert.True(Vector3.Distance(new Vector3(6, 2, 6), leader.transform.position) < leader.dismagnitudeMax);
        Assert.True(Shown(second));
        Assert.DoesNotContain("FinishEff(Clone)", Player.Tree());

        Player.Wait(4.5f);
        Assert.True(second.SelfRunDone);
        Assert.Equal(2, Player.Tree().Split("FinishEff(Clone)").Length - 1);
    }

    [Fact]
    public void ModelViewBackButtonReturnsThroughTheLoadingSceneToTheSceneItWasOpenedFrom()
    {
        const string from = "BearGame";
        Player.Boot(from);
        // The start scene's background music, which stays across scenes and which the loading scene uses.
        Player.SceneObject("BgAudio", typeof(BgAudioManage));
        Player.Frame();
        SceneManager.LoadScene("ModelView");
        Player.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        Player.Wait(2);
        Assert.Equal("ModelView", Application.loadedLevelName);

        Assert.True(Player.Tap("UI Root/goback"));
        Assert.Equal("Loading", Application.loadedLevelName);
        Player.Wait(2);
        Assert.Equal(from, Application.loadedLevelName);
    }
}
