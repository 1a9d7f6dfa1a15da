// Online play: this process's game (thandi, player 1) and a second game, a host process
// started beside it (sipho, player 2), play through the relay of the servers stand-in, started once
// for the class on a free loopback port.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class OnlineTests : Play, IClassFixture<Servers>, IDisposable
{
    /// <summary>The other game: the host program in MooRabarabaNetworkingScene, run by commands.</summary>
    class Other : IDisposable
    {
        readonly Process process;
        /// <summary>
        /// A PlayerPrefs file of its own keeps the other game's saves apart from this process's.
        /// </summary>
        readonly string prefs = Path.Combine(Path.GetTempPath(), "moorabaraba-other-" + Guid.NewGuid().ToString("N"));

        public Other(string server)
        {
            // Standard error is redirected and drained in the background by BeginErrorReadLine, so
            // the other game never stalls on a full error pipe.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
            start.ArgumentList.Add("MooRabarabaNetworkingScene");
            start.Environment["PHOTON_SERVER"] = server;
            start.Environment["PLAYERPREFS"] = prefs;
            process = Process.Start(start);
            process.BeginErrorReadLine();
        }

        /// <summary>
        /// Waits up to 5 s on each read, and is true once the process has exited.
        /// </summary>
        public bool Ended { get { return process.WaitForExit(5000); } }

        /// <summary>What the commands print; an unknown command marks where each one ends.</summary>
        public string Run(params string[] commands)
        {
            var said = new StringBuilder();
            foreach (string c in commands)
            {
                // Each command is followed by sync, which the host does not know; its "unknown
                // command sync" reply closes that command's output, and a null line, the process
                // gone, also ends the wait.
                process.StandardInput.WriteLine(c + "\nsync");
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null && line != "unknown command sync") said.AppendLine(line);
            }
            return said.ToString();
        }

        public string Screen { get { return Run("show"); } }

        public void Dispose()
        {
            // The game is asked to quit first; if it is still running after 5 s it is killed, and
            // then its PlayerPrefs file is deleted.
            if (!process.HasExited) process.StandardInput.WriteLine("quit");
            if (!Ended) process.Kill();
            File.Delete(prefs);
        }
    }

    /// <summary>
    /// before keeps PHOTON_SERVER as it was, read by the field initializer ahead of the
    /// constructor's change.
    /// </summary>
    readonly string server, before = Environment.GetEnvironmentVariable("PHOTON_SERVER");
    Other other;

    public OnlineTests(Servers servers)
    {
        server = servers.Relay;
        Environment.SetEnvironmentVariable("PHOTON_SERVER", server);
        // PhotonNetwork is static, so a connection or player name left over from an earlier test
        // is cleared first.
        PhotonNetwork.Disconnect();
        PhotonNetwork.playerName = "";
    }

    public new void Dispose()
    {
        // other is null when the test started no other game or has already disposed it.
        other?.Dispose();
        PhotonNetwork.Disconnect();
        System.Threading.Thread.Sleep(100);  // for the relay to see this player go
        Environment.SetEnvironmentVariable("PHOTON_SERVER", before);
        base.Dispose();
    }

    /// <summary>Runs both games until the condition holds.</summary>
    void Until(Func<bool> done, string what)
    {
        // Steps both games by 0.05 s of game time until done holds, and fails after 15 s of real
        // time, naming what was awaited.
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 15, "waited for " + what);
            System.Threading.Thread.Sleep(10);
            Host.Run("wait 0.05");
            if (other != null) other.Run("wait 0.05");
        }
    }

    static string Board(string screen)
    {
        // Only the trimmed lines for board places, cow racks, prisons, scores and the turn prompt
        // are compared; names and labels such as (you) differ between the games and are left out.
        return string.Join("\n", screen.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("board") || l.StartsWith("Pieces") || l.StartsWith("Prison") || l.StartsWith("text Score") || l.StartsWith("text Instruction")));
    }

    /// <summary>Waits until both games show the same board, scores and turn.</summary>
    void Sync() { Until(() => Board(Screen) == Board(other.Screen), "both games to agree"); }
    /// <summary>
    /// Me and They each run one command in one game, then wait until both games agree.
    /// </summary>
    void Me(string command) { Do(command); Sync(); }
    void They(string command) { other.Run(command); Sync(); }

    /// <summary>Both games in one room, each player named, each with its 12 cows, thandi to play.</summary>
    void Join()
    {
        Start("MooRabarabaNetworkingScene");
        other = new Other(server);
        // thandi joins first and becomes player 1; sipho joins only once the other game shows
        // thandi's cows, and becomes player 2.
        Do("type NameField thandi", "tap Lobby/0");
        Until(() => other.Screen.Contains("PiecesForPlayer1 P1 P1"), "thandi's cows in the other game");
        other.Run("type NameField sipho", "tap Lobby/0");
        Until(() => Shows("text Player2Name: sipho") && Shows("text Instruction: thandi Turn") && other.Screen.Contains("text Instruction: thandi Turn"), "the match to begin");
    }

    /// <summary>
    /// Cows are the objects tagged cube, told apart by the side number in their name.
    /// </summary>
    static GameObject[] Cows(int side) { return GameObject.FindGameObjectsWithTag("cube").Where(c => c.name == "PieceForPlayer" + side).ToArray(); }

    /// <summary>
    /// The object placed under a slot, which is its first child.
    /// </summary>
    static GameObject On(string place) { return Find(place).transform.GetChild(0).gameObject; }

    static void Put(GameObject cow, string place)
    {
        // SetParent keeps the world position, so the cow is then moved onto the slot itself.
        cow.transform.SetParent(Find(place).transform);
        cow.transform.position = Find(place).transform.position;
    }

    [Fact]
    public void BothJoinOneRoomAndEachGetsItsTwelveCowsAndSeesBothNames()
    {
        Join();
        string twelve = string.Concat(Enumerable.Repeat(" P1", 12));
        foreach (string screen in new[] { Screen, other.Screen })
        {
            Assert.Contains("PiecesForPlayer1" + twelve + "\n", screen);
            Assert.Contains("PiecesForPlayer2" + twelve.Replace('1', '2') + "\n", screen);
            Assert.Contains("text Player1Name: thandi\n", screen);
            Assert.Contains("text Player2Name: sipho\n", screen);
        }
        Assert.True(Shows("label thandi(you)") && Shows("label sipho(other)"));
        // The other game names its own player first.
        Assert.Contains("label sipho(you)\nlabel thandi(other)", other.Screen);
        // Each side's cows are owned by that player's view id: 1 for thandi, 2 for sipho.
        Assert.All(Cows(1), c => Assert.Equal(1, c.GetComponent<PhotonView>().ownerId));
        Assert.All(Cows(2), c => Assert.Equal(2, c.GetComponent<PhotonView>().ownerId));
    }

    [Fact]
    public void TurnsAlternateAMillCapturesAMillCowIsRefusedAndShiftTapTakesOwnership()
    {
        Join();
        // sipho taps out of turn, and the other game leaves Pos5 empty.
        They("tap Pos5");
        Assert.Contains("Pos5=. ", other.Screen);
        // thandi places on 1, 2, 22 and 23, and sipho on 13, 14, 20 and 15; sipho's fourth cow
        // closes 13-14-15.
        foreach (string[] turn in new[] { new[] { "1", "13" }, new[] { "2", "14" }, new[] { "22", "20" }, new[] { "23", "15" } })
        {
            Me("tap Pos" + turn[0]);
            Assert.True(Shows("text Instruction: sipho Turn"));
            They("tap Pos" + turn[1]);
        }
        Assert.Contains("text Instruction: sipho capture a piece", other.Screen);
        // sipho captures thandi's cow on Pos23; it goes to sipho's prison and scores 10.
        They("tap Pos23");
        Assert.True(Shows("PrisonForPlayer2 P1 . . . . . . . . . . .") && Shows("text Score2: 10"));
        // Pos3 closes thandi's 1-2-3; tapping Pos13, which is in sipho's mill, is refused and the
        // cow stays, so Pos20 is taken instead.
        Me("tap Pos3");
        Assert.True(Shows("text Instruction: thandi capture a piece"));
        Me("tap Pos13");
        Assert.Contains("Pos13=P2 Pos14=P2 Pos15=P2", Screen);
        Me("tap Pos20");
        Assert.True(Shows("PrisonForPlayer1 P2 . . . . . . . . . . .") && Shows("text Score1: 10") && Shows("text Instruction: sipho Turn"));
        // This game saves thandi's score under Score.
        Assert.Equal(10, PlayerPrefs.GetInt("Score"));
        GameObject cow = On("Pos1");
        // A shift-tap in the other game asks for ownership of thandi's cow on Pos1, and that cow's
        // view ownerId turns to 2.
        They("tap Pos1 shift");
        Until(() => cow.GetComponent<PhotonView>().ownerId == 2, "the cow to change hands");
    }

    [Fact]
    public void AWholeMatchEndsOnTheFinalScreenInBothGamesThenReStartAndExit()
    {
        Join();
        // When thandi's placement is in mills, she then taps the place at the same index in taken,
        // so Pos3 takes Pos13 and Pos7 takes Pos18; sipho places again on emptied places, so
        // theirs repeats.
        int[] mine = { 1, 2, 3, 4, 7, 10, 22, 5, 8, 6, 9, 12 }, theirs = { 13, 16, 13, 18, 18, 20, 20, 24, 24, 24, 24, 14 };
        int[] mills = { 3, 7, 22, 8, 6, 9 }, taken = { 13, 18, 20, 24, 24, 24 };
        for (int i = 0; i < 12; i++)
        {
            Me("tap Pos" + mine[i]);
            int mill = Array.IndexOf(mills, mine[i]);
            if (mill >= 0) Me("tap Pos" + taken[mill]);
            They("tap Pos" + theirs[i]);
        }
        Assert.Contains("Pos11=. Pos12=P1 Pos13=P2 Pos14=P2 Pos15=. Pos16=P2", Screen);
        // thandi's cow runs between Pos4 and Pos11, making a mill at each step; sipho moves aside.
        foreach (string[] turn in new[] { new[] { "4", "11", "24", "20", "23" }, new[] { "11", "4", "23", "14", "21" }, new[] { "4", "11", "21", "16", "17" } })
        {
            Me("tap Pos" + turn[0]); Me("tap Pos" + turn[1]); Me("tap Pos" + turn[2]);
            They("tap Pos" + turn[3]); They("tap Pos" + turn[4]);
        }
        // The last tap uses Do, not Me, because the screens leave the board; Until then waits for
        // both final screens.
        Me("tap Pos11"); Me("tap Pos4"); Do("tap Pos13");
        // Both final screens print a double space after congratulations.
        Until(() => other.Screen.Contains("text Credits: congratulations  thandi you Won!!!!") && Shows("text Credits: congratulations  thandi you Won!!!!"), "both final screens");
        foreach (string screen in new[] { Screen, other.Screen })
        {
            Assert.StartsWith("scene MyNetworkFinalScene", screen);
            foreach (string line in new[] { "text Player1Name: thandi", "text Player2Name: sipho", "text Score1: 250", "text Score2: 0", "text Bonus1: + 120", "text BestScore: 250", "picture Player1WinImage" })
                Assert.Contains(line + "\n", screen);
        }
        // The final 250 is also saved under Score.
        Assert.Equal(250, PlayerPrefs.GetInt("Score"));
        Do("click ReStart", "wait 1");
        Assert.StartsWith("scene IntroScene", Screen);
        // ReStart leaves the room and goes back to the intro, and the other game's Exit ends its
        // process.
        Assert.False(PhotonNetwork.inRoom);
        other.Run("click Exit");
        Assert.True(other.Ended);
    }

    [Fact]
    public void WhenTheOtherGameLeavesThisOneWaitsWithItsCowsBackOnTheirSlots()
    {
        Join();
        Me("tap Pos1");
        They("tap Pos13");
        Me("tap Pos2");
        // Disposing quits the other game, and other is cleared so that Until and Dispose skip it.
        other.Dispose();
        other = null;
        Until(() => Shows("label waiting for another player..."), "the other game to leave");
        // With sipho gone, this game clears the board, puts thandi's twelve cows back on their
        // rack, leaves sipho's rack empty and stops play.
        Assert.Contains("board Pos1=. Pos2=. Pos3=.", Screen);
        Assert.True(Shows("PiecesForPlayer1" + string.Concat(Enumerable.Repeat(" P1", 12))));
        Assert.True(Shows("PiecesForPlayer2 . . . . . . . . . . . ."));
        Assert.False(OnClickRequestOwnership.playersCanPlay);
    }

    [Fact]
    public void ASpecificPersonOpensTheConnexionSceneWhoseJoinShowsTheRoomPanel()
    {
        Start("IntroScene");
        Do("click OK", "click Online", "click JoinSpecific", "wait 1");
        Assert.StartsWith("scene NetworkConnexionScene", Screen);
        // The room panel only opens after JoinRoom.
        Assert.False(Shows("text RoomPanelTitle: Rooms"));
        Do("click JoinRoom");
        Assert.True(Shows("text RoomPanelTitle: Rooms"));
    }

    [Fact]
    public void ControlResolutionFitsTheGameToTheScreenEveryFrame()
    {
        Start("MooRabarabaNetworkingScene");
        Transform game = Find("Game").transform;
        // At 1920×1080 the scale x is 0.6774919 × 1.7778 / 2.0594 ≈ 0.5848.
        Assert.Equal(0.6774919f * (1920f / 1080) / (1005f / 488), game.localScale.x, 4);
        try
        {
            // A screen with the board's own aspect, 1005×488, brings the factor to 1, so the next
            // frame gives the base scale and position.
            UnityEngine.Screen.width = 1005;
            UnityEngine.Screen.height = 488;
            Do("wait 0.05");
            Assert.True(game.localScale == new Vector3(0.6774919f, 1f, 0.6724843f) && game.position == new Vector3(0.15f, -0.02f, 0.14f));
        }
        finally
        {
            // Screen size is static and shared with later tests, so it is put back even when an
            // assertion fails.
            UnityEngine.Screen.width = 1920;
            UnityEngine.Screen.height = 1080;
        }
    }

    [Fact]
    public void GiveHandRpcPassesTheTurnUnlessTheSenderMustCapture()
    {
        Join();
        MyNetworkGameManager manager = MyNetworkGameManager.instance;
        OnClickRequestOwnership cow = Cows(1)[0].GetComponent<OnClickRequestOwnership>();
        // thandi, who joined first, has masterHand 1, and sipho has otherHand 2.
        Assert.Equal((1, 2), (manager.masterHand, manager.otherHand));
        // GiveHandRpc(n) passes the turn from side n to the other side: 1 gives 2, and 2 gives 1.
        cow.GiveHandRpc(1);
        Assert.Equal(2, manager.hand);
        cow.GiveHandRpc(2);
        Assert.Equal(1, manager.hand);
        manager.Player1MustCapture = true;
        // While player 1 must capture, a pass from 1 keeps the turn at 1.
        cow.GiveHandRpc(1);
        Assert.Equal(1, manager.hand);
        manager.Player1MustCapture = false;
        manager.Player2MustCapture = true;
        // With player 2 to capture, a pass from 1 sets the turn to 2 and a pass from 2 keeps it
        // there; 3, which is no side, changes nothing.
        cow.GiveHandRpc(1);
        cow.GiveHandRpc(2);
        Assert.Equal(2, manager.hand);
        cow.GiveHandRpc(3);
        Assert.Equal(2, manager.hand);
    }

    [Fact]
    public void ManageMilGivesACaptureOnlyToTheSideWhoseHandMadeTheMillAndPaintsTheCowsOutsideMills()
    {
        Join();
        MyNetworkGameManager manager = MyNetworkGameManager.instance;
        GameObject[] mine = Cows(1), theirs = Cows(2);
        for (int i = 0; i < 5; i++) Put(mine[i], "Pos" + new[] { 1, 2, 3, 4, 7 }[i]);
        for (int i = 0; i < 4; i++) Put(theirs[i], "Pos" + new[] { 13, 14, 15, 20 }[i]);
        OnClickRequestOwnership rules = mine[0].GetComponent<OnClickRequestOwnership>();
        MyNetworkPlane.arrivee = Find("Pos3");
        // thandi's cows are on 1, 2, 3, 4 and 7, with arrivee at Pos3; the call with 2 first sets
        // no capture, nor does 4, 10 with Pos10 empty, and only the third call gives player 1 a
        // capture.
        rules.ManageMil(2, 1, 2, 3);
        rules.ManageMil(1, 1, 4, 10);
        Assert.False(manager.Player1MustCapture || manager.Player2MustCapture);
        rules.ManageMil(1, 1, 2, 3);
        Assert.True(manager.Player1MustCapture);
        // No score is added for this mill.
        Assert.Equal(0, manager.Player1Score);
        Material red = Resources.Load<Material>("Rouge");
        // sipho's cows on 13, 14 and 15 form a mill and keep their material; only the cow on Pos20
        // is painted Rouge.
        Assert.Equal(new[] { false, false, false, true }, theirs.Take(4).Select(c => c.GetComponent<Renderer>().sharedMaterial == red));
        // Pos1 closes two mills at once: each of the two checks adds 5, a bonus of 10.
        MyNetworkPlane.arrivee = Find("Pos1");
        rules.ManageMil(1, 1, 4, 7);
        rules.ManageMil(1, 1, 2, 3);
        Assert.Equal(10, manager.Player1Score);
    }

    [Fact]
    public void MoveableRefusesPrisonersCowsStillToPlaceOnTheBoardMillCowsAndBlockedCows()
    {
        Join();
        MyNetworkGameManager manager = MyNetworkGameManager.instance;
        GameObject[] mine = Cows(1), theirs = Cows(2);
        OnClickRequestOwnership rules = mine[0].GetComponent<OnClickRequestOwnership>();
        // A cow still on its rack may move; one placed on Pos1 may not while cows remain to be
        // placed.
        Assert.True(rules.moveable(mine[0]));
        Put(mine[0], "Pos1");
        Assert.False(rules.moveable(mine[0]));
        Assert.True(manager.playerCannotMoveOnTheBoard);
        Put(mine[1], "PrisonForPlayer2/0");
        // A cow in a prison is refused.
        Assert.False(rules.moveable(mine[1]));
        Assert.True(manager.prison);

        // During player 2's capture, a cow still on the rack gives badCapture, one in the 13-14-15
        // mill gives mill, and the loose one on Pos20 may be taken.
        manager.Player2MustCapture = true;
        for (int i = 2; i < 5; i++) Put(mine[i], "Pos" + (i + 11));
        Put(mine[5], "Pos20");
        Assert.False(rules.moveable(mine[6]));
        Assert.True(manager.badCapture);
        Assert.False(rules.moveable(mine[2]));
        Assert.True(manager.mill);
        Assert.True(rules.moveable(mine[5]));
        // With every cow left on the board in a mill, any of them may be taken.
        Put(mine[0], "PrisonForPlayer2/1");
        Put(mine[5], "PrisonForPlayer2/2");
        Assert.True(rules.moveable(mine[2]));
        manager.Player2MustCapture = false;

        // With every cow placed and all of sipho's in prison, thandi's lone cow on Pos1 may move
        // until sipho's cows fill Pos2, Pos4 and Pos10.
        for (int i = 6; i < 12; i++) Put(mine[i], "PrisonForPlayer2/" + (i - 3));
        for (int i = 0; i < 12; i++) Put(theirs[i], "PrisonForPlayer1/" + i);
        Put(mine[0], "Pos1");
        Assert.True(rules.moveable(mine[0]));
        for (int i = 0; i < 3; i++) Put(theirs[i], "Pos" + new[] { 2, 4, 10 }[i]);
        Assert.False(rules.moveable(mine[0]));
    }

    [Fact]
    public void ASideDownToThreeCowsLosesWhenItsClockRunsOutAndTheOtherGetsItsBonusOnce()
    {
        Join();
        GameObject[] mine = Cows(1), theirs = Cows(2);
        // thandi keeps three cows on Pos1 to Pos3 and sipho keeps five on Pos13 to Pos17; the rest
        // go to prisons.
        for (int i = 0; i < 12; i++) Put(mine[i], i < 3 ? "Pos" + (i + 1) : "PrisonForPlayer2/" + i);
        for (int i = 0; i < 12; i++) Put(theirs[i], i < 5 ? "Pos" + (i + 13) : "PrisonForPlayer1/" + i);
        // At 119 s the match still runs; by 121 s the final screen shows sipho's win with a bonus
        // of 50.
        Do("wait 119");
        Assert.StartsWith("scene MooRabarabaNetworkingScene", Screen);
        Do("wait 2");
        Assert.StartsWith("scene MyNetworkFinalScene", Screen);
        Assert.True(Shows("text Score2: 50") && Shows("text Bonus2: 50 +") && Shows("text Credits: congratulations  sipho you Won!!!!"));
        Assert.True(Shows("text BestScore: 50") && PlayerPrefs.GetInt("Score") == 50);
    }
}
