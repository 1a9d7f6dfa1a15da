using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Games against the computer: it plays player 1's side, the person player 2.</summary>
public class ComputerTests : Play
{
    /// <summary>The player's record as SetPlayer reads it, then the game from the welcome screen.</summary>
    void StartAgainstComputer(int level, bool rulesSeen = true)
    {
        if (rulesSeen) PlayerPrefs.SetInt("Tutorial_OK", 1);
        PlayerPrefs.SetString("lastPlayer", "ZOLA");
        PlayerPrefs.SetString("ZOLA", "ZOLA;" + level + ";0;2;1:0;");
        PlayerPrefs.Save();
        Start("IntroScene");
        Do("click OK", "click Offline", "click Single", "wait 1", "click Cancel", "click play", "wait 1");
        Assert.Equal("MooRabaraba_Scene01", Engine.LoadedScene);
        Assert.Equal(level, PlayerManager.instance.level);
    }

    static string On(GameObject point) { return point.transform.childCount > 0 ? point.transform.GetChild(0).name : "."; }

    /// <summary>The person's side, played by taps chosen at random: capture a cow it may, place
    /// on a free point, or move a cow to a free neighbour; until the game ends.</summary>
    void PlayToTheEnd(int turns = 600)
    {
        GameManager game = GameManager.instance;
        var random = new System.Random(7);
        for (int played = 0; played < turns && scriptbutton.testover != 1 && Engine.LoadedScene == "MooRabaraba_Scene01"; played++)
        {
            Assert.True(game.hand == 2, Screen);
            var free = game.PositionsTemp.Where(p => On(p) == ".").ToList();
            var movable = game.PositionsTemp.Where(p => On(p) == "PieceForPlayer2" && game.VoisinsLibre(p).Count > 0).ToList();
            if (game.Player2MustCapture) Do("tap " + Any(random, game.pionCapture("PieceForPlayer1")).name);
            else if (GameObject.Find("PiecesForPlayer2").transform.Cast<Transform>().Any(s => s.childCount > 0)) Do("tap " + Any(random, free).name);
            else if (movable.Count > 0)
            {
                GameObject from = Any(random, movable);
                Do("tap " + from.name, "tap " + Any(random, game.VoisinsLibre(from)).name);
            }
            else break;
        }
    }

    static T Any<T>(System.Random random, System.Collections.Generic.List<T> list) { return list[random.Next(list.Count)]; }

    [Fact]
    public void ComputerPlaysLevelOneToTheEndAndTheNextLevelStarts()
    {
        StartAgainstComputer(1);
        Assert.True(Shows("text Level: Level 1") && Shows("text Computer: COMPUTER"));
        PlayToTheEnd();
        Assert.Equal(1, scriptbutton.testover);
        Assert.True(Find("PrisonForPlayer2").GetComponentsInChildren<Player1>(true).Length + Find("PrisonForPlayer1").GetComponentsInChildren<Player2>(true).Length > 0);
        int next = PlayerManager.instance.Player2_Score > 500 ? 2 : 1;
        Do("click NextLevel");
        Assert.Equal(next, PlayerManager.instance.level);
        Assert.True(Shows("text Level: Level " + next));
        Assert.Equal(0, scriptbutton.testover);
    }

    [Fact]
    public void TutorialStartsAGuidedGameAgainstTheComputer()
    {
        Start("IntroScene");
        Do("click OK", "click Tutorial");
        Assert.True(GameManager.instance.machinepaying && Shows("picture AstuceImage1") && Shows("text Computer: COMPUTER"));
        Do("click Next", "click Next", "click Next", "click ExitRules");
        if (GameManager.instance.hand == 2) Do("tap Pos5");
        Assert.Contains("P1", Lines.First(l => l.StartsWith("board")));
        Assert.Equal(2, GameManager.instance.hand);
    }

    [Fact]
    public void BackToTheMenuAfterAGameSavesTheRecordAndGreetsThePlayerBack()
    {
        StartAgainstComputer(1);
        PlayToTheEnd();
        Do("click Menu");
        Assert.StartsWith("scene WelcomeScene", Screen);
        Assert.StartsWith("ZOLA;1;" + PlayerManager.instance.Player2_Score + ";2;1:", PlayerPrefs.GetString("ZOLA"));
        Do("click Cancel");
        Assert.True(Shows("text WelcomeText: WELCOME BACK ZOLA"));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void EachLevelPlaysThroughItsOwnTurnToAFinishedGame(int level)
    {
        StartAgainstComputer(level);
        PlayToTheEnd();
        Assert.Equal(1, scriptbutton.testover);
    }

    /// <summary>A game at <paramref name="level"/> where the computer waits while the listed cows
    /// are taken from the reserves to their points; then it is the computer's turn.</summary>
    void ComputerToPlay(int level, int[] p1, int[] p2)
    {
        PlayerPrefs.SetInt("Tutorial_OK", 1);
        PlayerPrefs.SetString("lastPlayer", "ZOLA");
        PlayerPrefs.SetString("ZOLA", "ZOLA;" + level + ";0;2;1:0;");
        PlayerPrefs.Save();
        Start("MooRabaraba_Scene01");
        foreach (int side in new[] { 1, 2 })
        {
            int[] points = side == 1 ? p1 : p2;
            Transform reserve = GameObject.Find("PiecesForPlayer" + side).transform;
            for (int i = 0; i < points.Length; i++)
            {
                Transform cow = reserve.GetChild(i).GetChild(0), to = GameObject.Find("Pos" + points[i]).transform;
                cow.SetParent(to);
                cow.position = to.position;
            }
            if (side == 2) verifyclick.actualpos = points.Length;
        }
        GameManager.instance.machinepaying = true;
        GameManager.instance.hand = 1;
        Do("wait 0.1");
    }

    static string On(int point) { return On(GameObject.Find("Pos" + point)); }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void ComputerCompletesItsOwnLineFirstAndCapturesACowOutsideAMill(int level)
    {
        ComputerToPlay(level, new[] { 1, 2 }, new[] { 16, 17, 18, 22, 23, 12 });
        Assert.Equal("PieceForPlayer1", On(3));
        Assert.Equal(new[] { 16, 17, 18 }.Select(On), Enumerable.Repeat("PieceForPlayer2", 3));
        Assert.Equal(2, new[] { 22, 23, 12 }.Count(p => On(p) == "PieceForPlayer2"));
        Assert.Equal(2, GameManager.instance.hand);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void ComputerBlocksThePersonsLine(int level)
    {
        ComputerToPlay(level, new[] { 1, 8 }, new[] { 22, 23 });
        Assert.Equal("PieceForPlayer1", On(24));
    }

    /// <summary>Two points would each complete the person's line and no point beside either is
    /// free: the tie-breaks still pick one, the computer places there and hands the turn back.</summary>
    [Fact]
    public void ComputerBlocksWhenNoThreatenedPointHasAFreeNeighbour()
    {
        ComputerToPlay(5, new int[0], new[] { 22, 1, 14, 11, 3, 5 });
        Assert.Single(GameManager.instance.PositionsTemp, p => On(p) == "PieceForPlayer1");
        Assert.Equal(2, GameManager.instance.hand);
    }
}
