/*
 * Plays two-player games on one device through Play's Start, Do and Shows. The tests cover placing
 * and moving cows, mills and captures, score bonuses on the HUD, the final screen's buttons, the
 * rules pages, pausing, and fitting the board to the screen. They check what the screen shows
 * against GameManager, Player1 and Player2 statics and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    /// <summary>A game of two on one device, from the menu's Duo, with the rules pages seen.</summary>
    int StartDuo()
    {
        // Tutorial_OK marks the rules pages seen, so they do not open over the board; hand is the
        // side to move first, 1 or 2, and callers take the other side as 3 - hand.
        PlayerPrefs.SetInt("Tutorial_OK", 1);
        PlayerPrefs.Save();
        Start("IntroScene");
        Do("click OK", "click Offline", "click Duo");
        Assert.StartsWith("scene MooRabaraba_Scene01", Screen);
        return GameManager.instance.hand;
    }

    static string On(string point)
    {
        // The name of the cow on a place, or "." when the place is empty.
        Transform t = GameObject.Find(point).transform;
        return t.childCount > 0 ? t.GetChild(0).name : ".";
    }

    /// <summary>Side a opens; 22-23-24 is its mill, it captures the cow on Pos1, and the last
    /// cow placed leaves side b with every cow blocked around the free Pos1.</summary>
    static readonly int[] PlacingsA = { 2, 4, 10, 22, 23, 24, 9, 14, 16, 20, 5, 11 };
    static readonly int[] PlacingsB = { 1, 3, 6, 7, 8, 12, 13, 15, 17, 18, 19, 21 };

    [Fact]
    public void WholeTwoPlayerGamePlacesMillsCapturesAndEndsOnTheFinalScreen()
    {
        // For a = 1, b = 2, and for a = 2, b = 1.
        int a = StartDuo(), b = 3 - a;
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal(a, GameManager.instance.hand);
            Do("tap Pos" + PlacingsA[i]);
            Assert.Equal("PieceForPlayer" + a, On("Pos" + PlacingsA[i]));
            // Pos24 completes a's mill, so a must capture; the cow taken from Pos1, b's first,
            // goes under slot 0 of a's prison.
            if (PlacingsA[i] == 24)
            {
                Assert.True(a == 1 ? GameManager.instance.Player1MustCapture : GameManager.instance.Player2MustCapture);
                Assert.Contains("capture a piece", Screen.ToLower());
                Do("tap Pos1");
                Assert.Equal(".", On("Pos1"));
                Assert.Equal("PieceForPlayer" + b, GameObject.Find("PrisonForPlayer" + a).transform.GetChild(0).GetChild(0).name);
            }
            Do("tap Pos" + PlacingsB[i]);
            Assert.Equal("PieceForPlayer" + b, On("Pos" + PlacingsB[i]));
        }
        // b is blocked, but a is to move and could free it: a's cow from Pos10 to Pos1 does not,
        // and b, blocked on its turn, loses.
        Assert.Equal(a, GameManager.instance.hand);
        Do("tap Pos10", "tap Pos1");
        Assert.StartsWith("scene finalScene", Screen);
        Assert.True(Shows("text Credits: Congratulations Player " + a + " you Won!!!!"));
        Assert.True(Shows("text Score" + a + ": " + (a == 1 ? Player1.score : Player2.score)));
        Assert.True(Shows("text Points" + b + ": " + (b == 1 ? Player1.pointsThisLevel : Player2.pointsThisLevel)));
        // The record is kept under "Player 2" whichever side a is.
        Assert.Equal("Player 2;1;" + Player2.score + ";2;1:" + Player2.score + ";", PlayerPrefs.GetString("Player 2"));
        Assert.Equal("Player 2", PlayerPrefs.GetString("lastPlayer"));
    }

    [Fact]
    public void HudShowsTurnsBonusesScoresAndTheTimer()
    {
        int a = StartDuo(), b = 3 - a;
        // Player 1's prompt has two spaces before Turn; player 2's prompt says Your Turn.
        string turnB = b == 1 ? "text Instruction: Player 1  Turn" : "text Instruction: Your Turn";
        // After 6 s the first placement earns 10, and the bonus is gone 2 s later; the timer then
        // reads 0:02, though 8 s have passed since the scene began.
        Do("wait 6", "tap Pos2");
        Assert.True(Shows("text Bonus" + a + ":  + 10") && Shows("text Score" + a + ": 10") && Shows(turnB));
        Do("wait 2");
        Assert.DoesNotContain("text Bonus" + a, Screen);
        Assert.True(Shows("text Timer: 0:02"));
        // The move bonus counts the time since that side's previous move: 15 s, then 61 s.
        Do("tap Pos4", "wait 15", "tap Pos3");
        Assert.True(Shows("text Bonus" + a + ":  + 5"));
        Do("tap Pos5", "wait 61", "tap Pos10");
        Assert.True(Shows("text Bonus" + a + ":  + 1"));
        Do("tap Pos7", "tap Pos22", "tap Pos8");
        Do("tap Pos1");
        Assert.True(Shows("text Bonus" + a + ": many mill + 25"));
        Assert.Contains("capture a piece", Screen.ToLower());
        // 10 + 5 + 1 + 20 + 25 = 61.
        Assert.Equal(10 + 5 + 1 + 2 * 10 + 25, a == 1 ? Player1.score : Player2.score);
    }

    [Fact]
    public void FinalScreenGoesBackReplaysAndExits()
    {
        // A record at level 3: its best score stays that level's.
        PlayerPrefs.SetString("Player 2", "Player 2;3;40;2;1:0,2:0,3:40;");
        foreach (string button in new[] { "GoBack", "Replay", "Exit" })
        {
            StartDuo();
            // Forcing isGameOver ends the game on the next frame without it being played.
            GameManager.instance.isGameOver = true;
            Do("wait 0.1");
            Assert.StartsWith("scene finalScene", Screen);
            // GoBack's record has the third field reset to 0, while level 3 keeps its 40.
            if (button == "GoBack") Assert.Equal("Player 2;3;0;2;1:0,2:0,3:40;", PlayerPrefs.GetString("Player 2"));
            Do("click " + button);
            if (button == "GoBack") Assert.StartsWith("scene IntroScene", Screen);
            // Replay reloads the board with Score2 at 0.
            if (button == "Replay") Assert.True(Engine.LoadedScene == "MooRabaraba_Scene01" && Shows("text Score2: 0"));
            // Only Exit makes the host quit.
            Assert.Equal(button == "Exit", Host.Quit);
        }
    }

    [Fact]
    public void AClickThatHitsNothingIsIgnoredOnEitherTurn()
    {
        int a = StartDuo();
        // Taps on the bare board, before and after a placement, log no exception and change
        // nothing: Pos2 takes a's cow and the turn passes once.
        Assert.DoesNotContain("exception", Logged("tap GameBoard", "tap Pos2", "tap GameBoard"));
        Assert.True(On("Pos2") == "PieceForPlayer" + a && GameManager.instance.hand == 3 - a);
    }

    [Fact]
    public void FirstGameShowsTheRulesPagesInPlayAndMarksThemSeen()
    {
        Start("IntroScene");
        Do("click OK", "click Offline", "click Duo");
        int a = GameManager.instance.hand;
        // Without Tutorial_OK, the first rules page opens over the board and swallows the tap on
        // Pos2.
        Assert.True(Shows("picture AstuceImage1"));
        Do("tap Pos2");
        Assert.Equal(".", On("Pos2"));
        Do("click Next", "click Next", "click Next");
        Assert.True(Shows("picture astuce") && Shows("button ExitRules: Exit"));
        // Later pages open as play reaches them: aim after two more placements, then aim1 after
        // three more.
        Do("click ExitRules", "tap Pos2", "tap Pos4", "wait 1");
        Assert.True(Shows("picture aim"));
        Do("click ExitRules", "tap Pos3", "tap Pos5", "tap Pos1", "wait 1");
        Assert.True(Shows("picture aim1"));
        Do("click Next", "click ExitRules");
        Assert.DoesNotContain("picture", Screen);
        // Setting moving and ThreeRedPieceLift by hand brings up the flyCow page without playing
        // to that stage.
        UpdateUI.moving = 1;
        GameManager.instance.ThreeRedPieceLift = true;
        Do("wait 1");
        Assert.True(Shows("picture flyCow"));
        Do("click Next", "click ExitRules");
        // Closing the last page marks the tutorial seen.
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial_OK"));
    }

    [Fact]
    public void SpacePausesAndResumesAndEscapeSavesAndEnds()
    {
        StartDuo();
        Do("key Space");
        // Space pauses by setting Time.timeScale to 0, and a second Space sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        Do("key Space");
        Assert.Equal(1, Time.timeScale);
        Do("tap Pos2", "tap Pos4", "tap Pos3", "tap Pos6", "tap Pos9", "tap Pos11", "key Escape");
        Assert.True(Host.Quit);
        // After Reload, the score of 30 and 1 moocoin are read from what Escape left in
        // PlayerPrefs.
        PlayerPrefs.Reload();
        Assert.Equal(30, PlayerPrefs.GetFloat("score"));
        Assert.Equal(1, PlayerPrefs.GetFloat("moocoins"));
    }

    [Fact]
    public void ControlResolutionFitsTheBoardToTheScreen()
    {
        StartDuo();
        // Screen aspect over board aspect, 1.7778 / 2.0594 ≈ 0.8632, so the scale x is ≈ 0.5848
        // and z is ≈ 0.1209.
        float factor = (1920f / 1080f) / (1005f / 488f);
        Assert.Equal(0.6774919f * factor, GameObject.Find("Game").transform.localScale.x, 4);
        Assert.Equal(0.14f * factor, GameObject.Find("Game").transform.position.z, 4);
    }
}
