/*
 * Tests the welcome scene through Play's helpers: Start opens a scene, Do sends scripted clicks,
 * keys, typing and waits in order, and Shows, Screen and Lines read what is on screen. Host
 * records what the game said and whether it quit, and PlayerPrefs carries names between scenes and
 * runs. The tests cover name entry, Cancel greetings, the three ways to start, names kept across
 * runs, leaving the form before quitting, and buttons that cannot be pressed while signed out.
 */
using UnityEngine;
using Xunit;

public class WelcomeTests : Play
{
    [Fact]
    public void NewPlayerNameIsUpperCasedAndGreetedAndABlankNameIsRefused()
    {
        Start("WelcomeScene");
        Do("click NewPlayer");
        Assert.True(Shows("field PlayerName: ") && Shows("button Valid: Valid"));
        // A name of only spaces must leave the form open with Valid still shown, so a blank name
        // is refused.
        Do("type PlayerName   ", "click Valid");
        Assert.True(Shows("button Valid: Valid"));
        // Logged returns the output of these steps, so the Space key can be checked for raising no
        // exception while the name field has focus.
        string log = Logged("type PlayerName thandi", "key Space");
        // The typed "thandi" is shown as "THANDI", uppercased as it is entered.
        Assert.True(Shows("field PlayerName: THANDI") && !log.Contains("exception"), "a space typed in the name starts no game: " + log);
        Do("click Valid");
        Assert.True(Shows("text WelcomeText: WELCOME THANDI"));
        Assert.DoesNotContain("field PlayerName", Screen);
        Assert.Equal("THANDI", Find("Welcome").GetComponent<Welcome>().playerName);
    }

    [Fact]
    public void CancelGreetsTheLastPlayerOrPlayerTwo()
    {
        Start("WelcomeScene");
        Do("click Cancel");
        Assert.True(Shows("text WelcomeText: WELCOME PLAYER 2"));
        // With no saved lastPlayer, Cancel greets PLAYER 2; once "Sipho" is saved, a fresh start
        // greets WELCOME BACK SIPHO, uppercased.
        PlayerPrefs.SetString("lastPlayer", "Sipho");
        PlayerPrefs.Save();
        Start("WelcomeScene");
        Do("click Cancel");
        Assert.True(Shows("text WelcomeText: WELCOME BACK SIPHO"));
    }

    [Fact]
    public void GoSpaceAndEnterLoadTheGameScene()
    {
        foreach (string go in new[] { "click play", "key Space", "key KeypadEnter" })
        {
            // Each input gets a fresh scene, so no state from an earlier iteration carries over.
            Start("WelcomeScene");
            Do("click Cancel", go);
            Assert.True(Shows("button play: Loading..."), go);
            Do("wait 1");
            Assert.Equal("Player 2", PlayerManager.newPlayer2);
            // Either outcome counts as the load of the game scene having started.
            Assert.True(Host.Said.Contains("Scene 'MooRabaraba_Scene01' is not built here.") || Engine.LoadedScene == "MooRabaraba_Scene01", go);
            // Clearing Said keeps one iteration's message from satisfying the next iteration's
            // check.
            Host.Said.Clear();
        }
    }

    /// <summary>A run from a fresh file with a typed name, left with Escape; the next run's Go with
    /// no name, then another typed name, each game saved through Menu.</summary>
    [Fact]
    public void TheChosenNameIsPlayedAndSavedAndGoWithNoNamePlaysTheLastPlayer()
    {
        PlayerPrefs.SetInt("Tutorial_OK", 1);
        PlayerPrefs.Save();
        Start("IntroScene");
        Do("click OK", "click Offline", "click Single", "wait 1", "click NewPlayer", "type PlayerName thandi", "click Valid", "click play", "wait 1");
        Assert.Equal("THANDI", PlayerManager.instance.playerName);
        Do("key Escape");
        Assert.True(Host.Quit);
        // Reloading before the read shows that lastPlayer outlived the quit.
        PlayerPrefs.Reload();
        Assert.Equal("THANDI", PlayerPrefs.GetString("lastPlayer"));
        Start("IntroScene");
        // No name is typed here, so Go plays the last player, THANDI.
        Do("click OK", "click Offline", "click Single", "wait 1", "click play", "wait 1");
        Assert.Equal("THANDI", PlayerManager.instance.playerName);
        Do("click Menu", "click NewPlayer", "type PlayerName sipho", "click Valid", "click play", "wait 1");
        Assert.Equal("SIPHO", PlayerManager.instance.playerName);
        Do("click Menu", "click play", "wait 1");
        Assert.Equal("SIPHO", PlayerManager.instance.playerName);
        // Each player's name is a key of its own, so both saved games are present.
        Assert.True(PlayerPrefs.HasKey("THANDI") && PlayerPrefs.HasKey("SIPHO"));
    }

    [Fact]
    public void ExitOrEscapeLeavesTheFormFirstThenEndsAndGobackReturnsToTheMenu()
    {
        foreach (string exit in new[] { "click Exit", "key Escape" })
        {
            Start("WelcomeScene");
            // The first exit only closes the form; the second one quits.
            Do("click NewPlayer", exit);
            Assert.False(Host.Quit, exit);
            Assert.DoesNotContain("field PlayerName", Screen);
            Do(exit);
            Assert.True(Host.Quit, exit);
        }
        Start("WelcomeScene");
        Do("click Goback");
        Assert.StartsWith("scene IntroScene", Screen);
    }

    [Fact]
    public void SignedOutTheFacebookButtonsCannotBePressed()
    {
        Start("WelcomeScene");
        foreach (string b in new[] { "Share", "Invite", "Moocoins", "Leaderboard" })
            Assert.Contains(Lines, l => l.StartsWith("button " + b + ": ") && l.EndsWith("(cannot be pressed)"));
        // A click on a button that cannot be pressed returns this message instead of acting.
        Assert.Equal("button Share cannot be pressed", Host.Run("click Share"));
    }
}
