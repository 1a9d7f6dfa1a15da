// The Facebook features and the Moocoins backend, against the servers stand-in started
// once for the class on a free loopback port; each test has its own Facebook store and players.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class FacebookTests : Play, IClassFixture<Servers>, IDisposable
{
    static readonly string[] Settings = { "http_proxy", "FB_USER", "FB_DATA", "FB_FRIENDS" };
    /// <summary>
    /// Field initializers run ahead of the constructor's SetEnvironmentVariable calls, so before
    /// holds each setting as it was before this test.
    /// </summary>
    readonly string[] before = Array.ConvertAll(Settings, Environment.GetEnvironmentVariable);
    /// <summary>
    /// A fresh temporary path for each test, for the Facebook store the game reads through FB_DATA;
    /// Dispose deletes it.
    /// </summary>
    readonly string facebook = Path.Combine(Path.GetTempPath(), "moorabaraba-fb-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Eight random hex characters go in front of every player id, to keep one test's players apart
    /// from another's on the backend that the class fixture shares.
    /// </summary>
    readonly string id = Guid.NewGuid().ToString("N").Substring(0, 8);

    public FacebookTests(Servers servers)
    {
        // Points the game's HTTP calls at the Servers fixture, and its Facebook data at this
        // test's own store.
        Environment.SetEnvironmentVariable("http_proxy", servers.Proxy);
        Environment.SetEnvironmentVariable("FB_DATA", facebook);
    }

    /// <summary>
    /// Declared with new and reached through IDisposable, which this class lists again, so xUnit
    /// calls it; it restores the variables and removes the store before Play's own Dispose runs.
    /// </summary>
    public new void Dispose()
    {
        for (int i = 0; i < Settings.Length; i++) Environment.SetEnvironmentVariable(Settings[i], before[i]);
        File.Delete(facebook);
        base.Dispose();
    }

    /// <summary>Signed in to Facebook as the player, with what the sign-in step leaves in PlayerPrefs.</summary>
    void SignIn(string player, string first, string last, float highScore = 0, float score = 0, float coins = 0)
    {
        // FB_USER takes the form id|First Last; PlayerPrefs are wiped first, so no value from an
        // earlier player or test is left behind.
        Environment.SetEnvironmentVariable("FB_USER", id + player + "|" + first + " " + last);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("iduser", id + player);
        PlayerPrefs.SetString("token", "t" + player);
        PlayerPrefs.SetString("first_name", first);
        PlayerPrefs.SetString("last_name", last);
        PlayerPrefs.SetFloat("HighScore", highScore);
        PlayerPrefs.SetFloat("score", score);
        PlayerPrefs.SetFloat("moocoins", coins);
        PlayerPrefs.Save();
    }

    void Welcome(string player, string first, string last, float highScore = 0, float score = 0, float coins = 0)
    {
        SignIn(player, first, last, highScore, score, coins);
        Start("WelcomeScene");
        Do("wait 1");
    }

    /// <summary>Asks the backend through http_proxy, as the game does, the token in its header.</summary>
    static string Post(string endpoint, string json)
    {
        using (var client = new HttpClient())
        {
            // Every request carries the fixed token t; the body is returned whatever the status
            // code, and .Result blocks until it arrives.
            client.DefaultRequestHeaders.Add("token", "t");
            return client.PostAsync("http://backend.example/Moocoins/" + endpoint, new StringContent(json)).Result.Content.ReadAsStringAsync().Result;
        }
    }

    [Fact]
    public void SignedInOnlineGreetsRegistersSavesChecksTheInvitationAndReconcilesTheHighScore()
    {
        // A player x has already invited this test's t, so the welcome finds t invited and sets
        // getiswasInvited to 1.
        Post("Invited/create", "{\"player\":{\"idplayer\":\"x\",\"id_player_invited\":\"" + id + "t\",\"projet\":\"Moorabaraba\"}}");
        Welcome("t", "Thandi", "Mokoena", highScore: 40, score: 12, coins: 5);
        Assert.True(Shows("text FBUserName: Hi Thandi") && Shows("button Share: Share") && Shows("button Moocoins: Moocoins"));
        Assert.Contains("\"existant\"", Post("player/verify", "{\"player\":{\"idplayer\":\"" + id + "t\"}}"));
        Assert.Contains("\"score\":\"12\",\"moocoins\":\"5\"", Post("party/getparty", "{\"player\":{\"idplayer\":\"" + id + "t\",\"projet\":\"Moorabaraba\"}}"));
        Assert.Equal(1, PlayerPrefs.GetInt("getiswasInvited"));
        // The high score of 40 from PlayerPrefs reaches the Facebook store file.
        Assert.Contains("\"40\"", File.ReadAllText(facebook));
        // With no proxy the backend is out of reach, and a new WelcomeScene shows Share and
        // Leaderboard disabled.
        Environment.SetEnvironmentVariable("http_proxy", null);
        Start("WelcomeScene");
        Assert.True(Shows("button Share: Share (cannot be pressed)") && Shows("button Leaderboard: Leaderboard (cannot be pressed)"));
    }

    [Fact]
    public void StartUpRunsWhileTheConnectionCheckWaitsForAnAnswer()
    {
        var silent = new TcpListener(IPAddress.Loopback, 0);  // takes the request and answers nothing until it stops
        silent.Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://" + silent.LocalEndpoint);
        SignIn("t", "Thandi", "Mokoena");
        // The timer stops the silent listener after 2 s; more than 100 frames shows the scene kept
        // running while the request hung, and Share stays disabled.
        using (new System.Threading.Timer(_ => silent.Stop(), null, 2000, -1))
            Start("WelcomeScene");
        Assert.True(Engine.frameCount > 100 && Shows("button Share: Share (cannot be pressed)"));
    }

    [Fact]
    public void LeaderboardShowsOneRowPerStoredScoreAndBackClearsIt()
    {
        // Each welcome adds that player's high score to the shared store, so the board has two
        // rows.
        Welcome("s", "Sipho", "Dube", highScore: 25);
        Welcome("t", "Thandi", "Mokoena", highScore: 40);
        Do("click Leaderboard");
        Assert.True(Shows("text Name: Thandi Mokoena") && Shows("text Score: score : 40"));
        Assert.True(Shows("text Name: Sipho Dube") && Shows("text Score: score : 25"));
        // A second click on Leaderboard, and Back followed by Leaderboard, still leave two rows,
        // not four.
        Do("click Leaderboard");
        Assert.Equal(2, Lines.Count(l => l.StartsWith("text Name:")));
        Do("click LeaderboardBack", "click Leaderboard");
        Assert.Equal(2, Lines.Count(l => l.StartsWith("text Name:")));
    }

    [Fact]
    public void ShareAnswersAndEachInvitedFriendIsRecorded()
    {
        // FB_FRIENDS separates friends with commas, each written as id|Name; after Invite the
        // backend lists t as the inviter of both.
        Environment.SetEnvironmentVariable("FB_FRIENDS", id + "a|Ayanda Nkosi," + id + "b|Bongani Zulu");
        Welcome("t", "Thandi", "Mokoena");
        Do("click Share", "click Invite", "wait 1");
        foreach (string friend in new[] { "a", "b" })
            Assert.Contains(id + "t", Post("Invited/getPlayer", "{\"player\":{\"id_player_invited\":\"" + id + friend + "\"}}"));
    }

    [Fact]
    public void MoocoinsFetchesTheTotalAndShowsTheBestScoreThenBackToWelcome()
    {
        // Saves a game for t with score 30 and 7 moocoins on the backend before the welcome, for
        // the Moocoins screen to fetch.
        Post("party/save", "{\"player\":{\"idplayer\":\"" + id + "t\",\"projet\":\"Moorabaraba\",\"score\":\"30\",\"moocoins\":\"7\"}}");
        Welcome("t", "Thandi", "Mokoena");
        Do("click Moocoins", "wait 2");
        Assert.True(Shows("text BestScore: MY BEST SCORE: 30") && Shows("text TotalCoins: TOTAL MOOCOINS: 7"));
        Do("click BackMenu", "wait 2");
        Assert.StartsWith("scene WelcomeScene", Screen);
    }

    [Fact]
    public void MoocoinsScreenAsksRepliesListsRequestsGamesAndInvitationCoins()
    {
        // l has invited b, and b's welcome registers b; then two TRANSFERT rows with idplayer b
        // and iddebiteur l, of 3 and 4 moocoins, which l's screen later lists as asks from
        // Bongani.
        Post("Invited/create", "{\"player\":{\"idplayer\":\"" + id + "l\",\"id_player_invited\":\"" + id + "b\",\"projet\":\"Moorabaraba\"}}");
        Welcome("b", "Bongani", "Zulu", highScore: 25);
        Welcome("l", "Lerato", "Khumalo", highScore: 40, score: 12, coins: 5);
        foreach (string coins in new[] { "3", "4" })
            Post("Transaction/savetransfert", "{\"player\":{\"idplayer\":\"" + id + "b\",\"iddebiteur\":\"" + id + "l\",\"operation\":\"TRANSFERT\",\"moocoins\":\"" + coins + "\"}}");
        // l is still the player signed in from the last Welcome.
        Start("moocoins");
        Do("click Board");
        // The board lists other players only, not the signed-in Lerato.
        Assert.True(Shows("text Name: Bongani Zulu") && !Screen.Contains("Lerato"));
        Do("click Ask", "click SendAsk");
        Assert.True(Shows("text EndMessage: you need to enter coins!!!!"));
        // An empty amount is refused with a message; 10 is then sent as l's own request.
        Do("type Coins 10", "click SendAsk", "click Back", "click WaitForReply");
        Assert.True(Shows("text Coins: ASKING FOR 3 MOOCOINS") && Shows("text Coins: ASKING FOR 4 MOOCOINS") && Shows("text Name: Bongani Zulu"));
        // Accept takes the 3 row, listed first, and Refuse then takes the 4 row, as b's Done and
        // Refused lists show at the end.
        Do("click Accept", "click Refuse", "click BackReply", "click Waiting");
        Assert.True(Shows("text Title: Transfert request waiting") && Shows("text Name: Bongani Zulu") && Shows("text Coins: 10"));
        Do("click BackRequest", "click GetParty");
        // GetParty shows the score 12 and 5 coins that l's welcome saved; Invitation shows Bongani
        // with 50 coins.
        Assert.True(Shows("text Score: 12") && Shows("text Coins: 5") && !Shows("text Coins: 10"));
        Do("click BackParty", "click Invitation");
        Assert.True(Shows("text Name: Bongani Zulu") && Shows("text Coins: 50") && !Shows("text Score: 12"));
        SignIn("b", "Bongani", "Zulu");
        Start("moocoins");
        Do("click Done");
        Assert.True(Shows("text Coins: 3") && !Shows("text Coins: 4"));
        Do("click BackRequest", "click Refused");
        Assert.True(Shows("text Title: Transfert request refuse") && Shows("text Coins: 4") && !Shows("text Coins: 3"));
    }

    [Fact]
    public void LeavingAGameSavesScoreAndMoocoinsOnTheBackendOrKeepsThemWhenOffline()
    {
        // Offline first, then through the Servers fixture.
        string[] proxies = { null, Environment.GetEnvironmentVariable("http_proxy") };
        foreach (string proxy in proxies)
        {
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            SignIn("t", "Thandi", "Mokoena", coins: 3);
            PlayerPrefs.SetInt("lastpartysave", 1);
            PlayerPrefs.Save();
            Start("MooRabaraba_Scene01");
            Do("key Escape");
            Assert.True(Host.Quit);
            // Offline, the 3 moocoins stay in PlayerPrefs; online they are sent and reset to 0.
            Assert.Equal(proxy == null ? 3 : 0, PlayerPrefs.GetFloat("moocoins"));
        }
        foreach (string proxy in proxies)  // offline the save is kept here, then sent at the next start
        {
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            Start("WelcomeScene");
            // Sets the statics exitgame reads without playing a game; the backend later holds them
            // as score 20 and 6 moocoins.
            FBholder.Player_mark = 6;
            FBholder.actualscore = 20;
            Find("FBholder").GetComponent<FBholder>().exitgame();
            Do("wait 1");
            Assert.True(Host.Quit);
            Assert.Equal(proxy == null ? 6 : 0, PlayerPrefs.GetFloat("moocoins"));
        }
        // The backend holds the online Escape save (score 0, 3 moocoins) and the online exitgame
        // save (20, 6).
        string games = Post("party/getparty", "{\"player\":{\"idplayer\":\"" + id + "t\",\"projet\":\"Moorabaraba\"}}");
        Assert.Contains("\"score\":\"0\",\"moocoins\":\"3\"", games);
        Assert.Contains("\"score\":\"20\",\"moocoins\":\"6\"", games);
    }
}
