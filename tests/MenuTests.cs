/*
 * Drives the IntroScene menu: the country panel, switching between the offline and online button
 * sets, the rules pages in order, and the loading screen that Single shows before WelcomeScene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void PhoneNumberPanelListsCountriesAndOkShowsTheTopButtons()
    {
        Start("IntroScene");
        // Until OK is clicked only the country panel shows, and the top buttons stay hidden.
        Assert.Contains("dropdown Country: Select your country (52 choices)", Screen);
        Assert.DoesNotContain("button Offline", Screen);
        // Choice 42 in the list is South Africa, and its calling code appears beside it.
        Do("select Country 42");
        Assert.True(Shows("dropdown Country: South Africa (52 choices)"));
        Assert.True(Shows("text Code: +27"));
        Do("click OK");
        Assert.DoesNotContain("Country", Screen);
        Assert.True(Shows("button Offline: Offline") && Shows("button Online: Online") && Shows("button Tutorial: Tutorial"));
    }

    [Fact]
    public void MenuSwitchesBetweenOfflineOnlineAndBackAndExitEnds()
    {
        Start("IntroScene");
        Quaternion before = Find("Canvas/Player1WinImage").transform.rotation;
        // One frame later the win image has turned, so the intro animates it from frame to frame.
        Host.Frames(1);
        Assert.NotEqual(before.eulerAngles, Find("Canvas/Player1WinImage").transform.rotation.eulerAngles);
        Do("click OK", "click Offline");
        Assert.True(Shows("button Single: Single") && Shows("button Duo: Duo") && Shows("button Back: Back"));
        Assert.DoesNotContain("button Offline", Screen);
        Do("click Back");
        Assert.DoesNotContain("button Single", Screen);
        Do("click Online");
        Assert.True(Shows("button JoinAnyone: Join anyone") && Shows("button JoinSpecific: A specific person"));
        Do("click Exit");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void RulesPagesWalkInOrderToTheLastWhereOnlyExitRemains()
    {
        PlayerPrefs.SetInt("Tutorial_OK", 1);
        PlayerPrefs.Save();
        Start("IntroScene");
        Do("click OK", "click Tutorial");
        Assert.True(Shows("picture AstuceImage1") && Shows("picture AstuceImage2"));
        Assert.DoesNotContain("button Offline", Screen);
        string[] order = { "gamePhasesImage", "placingCowsImage", "astuce", "aim", "aim1", "aim2", "moveCow1", "moveCow2",
                           "moveCow3", "moveCow4", "moveCow5", "constraint2", "flyCow", "finishingGame" };
        foreach (string page in order)
        {
            Do("click Next");
            Assert.True(Shows("picture " + page), page);
            // Exactly one rules picture shows at a time; the intro's win images stay on screen and
            // are left out of the count.
            Assert.Single(Lines, l => l.StartsWith("picture") && !l.Contains("WinImage"));
        }
        Assert.DoesNotContain("button Next", Screen);
        Do("click ExitRules");
        Assert.True(Shows("button Offline: Offline") && Shows("text GameTitle: MOO RABARABA"));
        Assert.DoesNotContain("finishingGame", Screen);
    }

    [Fact]
    public void SingleShowsTheLoadingScreenThenTheWelcomeScreen()
    {
        Start("IntroScene");
        Do("click OK", "click Offline", "click Single");
        Assert.True(Shows("text LoadingCaption: Wait while loading......"));
        // While loading, progress reads 1 to 89 %: one or two digits, the first from 1 to 8.
        Assert.Matches("text LevelText: Loading Progress [1-8][0-9]? %", Screen);
        Do("wait 1");
        Assert.StartsWith("scene WelcomeScene", Screen);
        // Single has set machinepaying, and Goback returns to the country panel.
        Assert.True(PlayerManager.machinepaying);
        Do("click Goback");
        Assert.Contains("dropdown Country: Select your country (52 choices)", Screen);
    }
}
