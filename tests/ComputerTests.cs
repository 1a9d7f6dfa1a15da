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
    /// are taken from the reserves to their points (with <paramref name="allPlaced"/>, the rest to
    /// the prisons, as captured) and <paramref name="before"/> runs; then it is the computer's turn.</summary>
    void ComputerToPlay(int level, int[] p1, int[] p2, bool allPlaced = false, System.Action before = null)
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
            for (int i = points.Length; allPlaced && i < 12; i++)
                reserve.GetChild(i).GetChild(0).SetParent(GameObject.Find("PrisonForPlayer" + (3 - side)).transform.GetChild(i));
            if (side == 2) verifyclick.actualpos = allPlaced ? 12 : points.Length;
        }
        before?.Invoke();
        GameManager.instance.machinepaying = true;
        GameManager.instance.hand = 1;
        Do("wait 0.1");
    }

    static string On(int point) { return On(GameObject.Find("Pos" + point)); }

    /// <summary>While placing, the capture spares the person's mills while a cow of theirs stands
    /// outside one; at level 3 every cow that could close a line stands in a mill.</summary>
    [Theory]
    [InlineData(3, new[] { 16, 17, 18, 19, 20, 21, 5 }, new[] { 5 })]
    [InlineData(4, new[] { 16, 17, 18, 22, 23, 12 }, new[] { 22, 23, 12 })]
    [InlineData(5, new[] { 16, 17, 18, 22, 23, 12 }, new[] { 22, 23, 12 })]
    public void ComputerCompletesItsOwnLineFirstAndCapturesACowOutsideAMill(int level, int[] person, int[] outside)
    {
        ComputerToPlay(level, new[] { 1, 2 }, person);
        Assert.Equal("PieceForPlayer1", On(3));
        Assert.All(person.Except(outside), p => Assert.Equal("PieceForPlayer2", On(p)));
        Assert.Equal(outside.Length - 1, outside.Count(p => On(p) == "PieceForPlayer2"));
        Assert.Equal(2, GameManager.instance.hand);
    }

    /// <summary>The computer closes a line while the person has no cow on the board: nothing to
    /// capture, and its next turn is a plain placement.</summary>
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void ComputerClosesALineWithNothingToCaptureThenPlaysOn(int level)
    {
        ComputerToPlay(level, new[] { 1, 2 }, new int[0]);
        Assert.Equal("PieceForPlayer1", On(3));
        Do("tap Pos24");
        Assert.Equal(2, GameManager.instance.hand);
        Assert.Equal(8, Find("PiecesForPlayer1").GetComponentsInChildren<Player1>(true).Length);
    }

    /// <summary>All cows placed, level 2: the computer slides the cow on <paramref name="from"/> to
    /// <paramref name="to"/>, closing its line, and captures. The cows on <paramref name="back"/>
    /// have just left a mill at <paramref name="to"/>, so they may not go back there yet.</summary>
    [Theory]
    [InlineData(new[] { 5, 11, 19, 24 }, new int[0], 5, 4)]
    [InlineData(new[] { 2, 3, 4, 7, 10 }, new[] { 2, 10 }, 4, 1)]
    public void ComputerSlidesACowToCloseItsLine(int[] cows, int[] back, int from, int to)
    {
        int[] person = { 13, 16, 18, 20, 23 };
        ComputerToPlay(2, cows, person, true, () =>
        {
            foreach (int p in back)
            {
                Player1 cow = GameObject.Find("Pos" + p).transform.GetChild(0).GetComponent<Player1>();
                cow.iswastrio = true;
                cow.postrio = "Pos" + to;
            }
        });
        Assert.Equal(".", On(from));
        Assert.Equal("PieceForPlayer1", On(to));
        Assert.Equal(4, person.Count(p => On(p) == "PieceForPlayer2"));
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

    /// <summary>The person, flying with three cows and a score of 500 at level 1, lets the clock
    /// run out: the game is saved once, its score and marker stay while the end panel shows, and
    /// Menu saves that score.</summary>
    [Fact]
    public void TheFlyingSidesClockEndsTheGameOnceAndMenuSavesItsScore()
    {
        ComputerToPlay(1, new[] { 1, 2, 4, 7, 9 }, new[] { 16, 18, 24 }, true, () => Player2.score = 500);
        Do("wait 121");
        Assert.Equal(1, scriptbutton.testover);
        int score = PlayerManager.instance.Player2_Score;
        float mark = FBholder.Player_mark;
        Do("wait 5");
        Assert.Equal(score, PlayerManager.instance.Player2_Score);
        Assert.Equal(mark, FBholder.Player_mark);
        Do("click Menu");
        Assert.StartsWith("ZOLA;1;" + score + ";2;1:" + score + ";", PlayerPrefs.GetString("ZOLA"));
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
