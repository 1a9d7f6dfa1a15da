using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules of the two-player game, from boards laid out as the game lays its cows.</summary>
public class RulesTests : Play
{
    void StartDuo()
    {
        PlayerPrefs.SetInt("Tutorial_OK", 1);
        PlayerPrefs.Save();
        Start("MooRabaraba_Scene01");
    }

    /// <summary>Puts each side's first cows on the given points and the rest in the other side's
    /// prison, so both reserves are empty, except <paramref name="keep"/> cows of player 1.</summary>
    static void Arrange(int[] p1, int[] p2, int keep = 0)
    {
        foreach (int side in new[] { 1, 2 })
        {
            int[] points = side == 1 ? p1 : p2;
            Transform reserve = GameObject.Find("PiecesForPlayer" + side).transform, prison = GameObject.Find("PrisonForPlayer" + (3 - side)).transform;
            var cows = Enumerable.Range(0, 12).Select(i => reserve.GetChild(i).GetChild(0)).ToList();
            int left = side == 1 ? keep : 0;
            for (int i = left; i < 12; i++)
            {
                Transform to = i - left < points.Length ? GameObject.Find("Pos" + points[i - left]).transform : prison.GetChild(i);
                cows[i].SetParent(to);
                cows[i].position = to.position;
            }
        }
    }

    static string On(int point)
    {
        Transform t = GameObject.Find("Pos" + point).transform;
        return t.childCount > 0 ? t.GetChild(0).name : ".";
    }

    [Fact]
    public void CowsMoveOnlyToFreeNeighboursAndACowInAMillIsProtected()
    {
        StartDuo();
        Arrange(new[] { 1, 2, 3, 10 }, new[] { 22, 23, 24, 16, 18, 20 });
        GameManager.instance.hand = 2;
        Do("tap Pos20", "tap Pos9");
        Assert.Equal(".", On(9));
        Assert.Equal("PieceForPlayer2", On(20));
        Do("tap Pos17");
        Assert.Equal("PieceForPlayer2", On(17));
        Assert.True(GameManager.instance.Player2MustCapture);
        Do("tap Pos2");
        Assert.Equal("PieceForPlayer1", On(2));
        Do("tap Pos10");
        Assert.Equal(".", On(10));
        Assert.Equal(1, GameManager.instance.hand);
        Assert.Equal(new[] { "Pos1", "Pos2", "Pos3" }, GameManager.instance.pionCapture("PieceForPlayer1").Select(p => p.name));
    }

    /// <summary>The cow on Pos15 made the mill 22-23-24 on Pos24 and left it: it may not go
    /// straight back while another cow of its side can move; the three blocked empty points
    /// Pos2, Pos4 and Pos10 do not make it its side's only free cow.</summary>
    [Fact]
    public void ACowMayNotReturnToTheMillItLeftWhileAnotherCowOfItsSideCanMove()
    {
        StartDuo();
        Arrange(new[] { 3, 5, 7, 11 }, new[] { 15, 22, 23, 1 });
        Player2 cow = GameObject.Find("Pos15").GetComponentInChildren<Player2>();
        cow.iswastrio = true;
        cow.postrio = "Pos24";
        cow.postrio1 = GameObject.Find("Pos22");
        cow.postrio2 = GameObject.Find("Pos23");
        GameManager.instance.hand = 2;
        Do("tap Pos15", "tap Pos24");
        Assert.Equal(".", On(24));
        Assert.Equal("PieceForPlayer2", On(15));
    }

    /// <summary>Player 1's mill 1-2-3 and its capture leave player 2 at three cows; player 2's
    /// Fly hands the turn on with no capture pending from that mill.</summary>
    [Fact]
    public void ASideWithThreeCowsGetsItsFlyPanelAndTimerAndLosesWhenTheTimerRunsOut()
    {
        StartDuo();
        Arrange(new[] { 1, 2, 6, 16 }, new[] { 18, 20, 22, 23 });
        GameManager.instance.hand = 1;
        Do("tap Pos6", "tap Pos3", "tap Pos18", "wait 1");
        Assert.True(Shows("button FlyPlayer2: Fly") && Shows("text TimerPlayer2: 1:58"), Screen);
        Assert.DoesNotContain("FlyPlayer1", Screen);
        Do("click FlyPlayer2");
        Assert.Equal(new[] { "Pos4", "Pos5", "Pos6" }, GameManager.instance.FindPiecesToFly("PieceForPlayer2").Select(c => c.transform.parent.name));
        Assert.False(GameManager.instance.Player2MustCapture);
        Assert.Equal(1, GameManager.instance.hand);
        Assert.True(Shows("text Instruction: Player 1  Turn"), Screen);
        Do("wait 120");
        Assert.StartsWith("scene finalScene", Screen);
    }

    [Fact]
    public void WhenTheBoardIsFullBothSidesMustCaptureToFreeTwoSpaces()
    {
        StartDuo();
        Arrange(new[] { 2, 3, 5, 7, 9, 10, 11, 13, 16, 20, 21 }, new[] { 1, 4, 6, 8, 12, 14, 15, 17, 18, 19, 22, 23 }, keep: 1);
        GameManager.instance.hand = 1;
        Do("tap Pos24");
        Assert.True(GameManager.instance.Player1MustCapture && GameManager.instance.Player2MustCapture);
        Do("tap Pos2");
        Assert.Equal(".", On(2));
        Do("tap Pos1");
        Assert.Equal(".", On(1));
    }

    /// <summary>Player 1 loses a game; after Replay, player 2 loses the next one and gets no
    /// level bonus from the first game's end.</summary>
    [Fact]
    public void FewerThanThreeCowsEndTheGameAndOnlyThatGamesWinnerGetsTheLevelBonus()
    {
        StartDuo();
        Arrange(new[] { 1, 2 }, new[] { 22, 23, 20, 16 });
        GameManager.instance.hand = 2;
        Do("tap Pos20", "tap Pos21");
        Assert.True(PlayerManager.instance.gameOver3);
        Assert.StartsWith("scene finalScene", Screen);
        Assert.True(Shows("text Credits: Congratulations Player 2 you Won!!!!"));
        Do("click Replay");
        Assert.StartsWith("scene MooRabaraba_Scene01", Screen);
        Arrange(new[] { 2, 3, 10 }, new[] { 22, 23 });
        GameManager.instance.hand = 1;
        Do("tap Pos10", "tap Pos1", "tap Pos22", "tap Pos23", "tap Pos24");
        Assert.StartsWith("scene finalScene", Screen);
        Assert.True(Shows("text Credits: Congratulations Player 1 you Won!!!!"));
        Assert.True(Shows("text Score2: 10") && Shows("text Points2: 0"), Screen);
    }
}
