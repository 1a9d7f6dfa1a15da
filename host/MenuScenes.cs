// The menu scenes, built in code: IntroScene (main menu, phone-number panel, rules pages) and
// WelcomeScene (player name, Facebook features). Only the objects, tags, components and inspector
// values the scripts use; pictures are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
    {
        ["IntroScene"] = Intro,
        ["WelcomeScene"] = Welcome,
        ["MooRabarabaNetworkingScene"] = NetworkingScene,
        ["MyNetworkFinalScene"] = NetworkFinal,
        ["NetworkConnexionScene"] = NetworkConnexion,
        ["moocoins"] = Moocoins,
        ["MooRabaraba_Scene01"] = Game,
        ["finalScene"] = Final,
    };

    public static readonly string[] RulesPages =
    {
        "AstuceImage1", "AstuceImage2", "gamePhasesImage", "placingCowsImage", "astuce", "aim", "aim1", "aim2",
        "constraint1", "constraint2", "moveCow1", "moveCow2", "moveCow3", "moveCow4", "moveCow5", "flyCow", "finishingGame",
    };

    static void MainCamera()
    {
        GameObject cam = Obj("Main Camera", null, true, "MainCamera");
        cam.Add<Camera>();
        cam.transform.position = new Vector3(0, 10, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
    }

    /// <summary>The loading overlay: its parts start shown and Loader.Start hides them.</summary>
    static GameObject LoaderObj(Transform parent)
    {
        GameObject go = Obj("Loader", parent);
        GameObject background = Picture("Background", go.transform);
        go.Add<Loader>()
          .Set("background", background)
          .Set("logo", Picture("Logo", go.transform))
          .Set("levelText", Label("LevelText", go.transform, "", true, "text").gameObject)
          .Set("loadingBar", Picture("LoadingBar", go.transform, true, "progressBar"))
          .Set("loadinglevelText", Label("LoadingCaption", background.transform, "").gameObject);
        return go;
    }

    /// <summary>The rules pages on their panel, with Next and Exit, all hidden.</summary>
    static Transform RulesPanel(Transform parent, MonoBehaviour owner, Action next, Action exit, bool active)
    {
        Transform panel = Obj("PanelForAstuce", parent, active).transform;
        foreach (string page in RulesPages) owner.Set(page, Picture(page, panel, false));
        owner.Set("nextAstuceButton", Btn("Next", panel, "Next", () => next(), false).gameObject);
        owner.Set("exitAstuceButton", Btn("ExitRules", panel, "Exit", () => exit(), false).gameObject);
        owner.Set("PanelForAstuce", panel);
        return panel;
    }

    static void Intro()
    {
        MainCamera();
        GameObject introObj = Obj("Intro");
        Intro intro = introObj.Add<Intro>();
        intro.source = introObj.Sound();
        Transform canvas = Obj("Canvas").transform;
        intro.Set("player1WinImage", Obj("Player1WinImage", canvas, new Vector3(-3, 0, 0)))
             .Set("player2winImage", Obj("Player2WinImage", canvas, new Vector3(3, 0, 0)))
             .Set("gameTitle", Label("GameTitle", canvas, "MOO RABARABA").gameObject)
             .Set("boffline", Btn("Offline", canvas, "Offline", intro.offline, false).gameObject)
             .Set("bonline", Btn("Online", canvas, "Online", intro.onlineMenu, false).gameObject)
             .Set("tutorialButton", Btn("Tutorial", canvas, "Tutorial", intro.Tutorial, false).gameObject)
             .Set("exitButton", Btn("Exit", canvas, "Exit", intro.Exit).gameObject)
             .Set("SingleButton", Btn("Single", canvas, "Single", intro.StartSingle, false).gameObject)
             .Set("DuoButton", Btn("Duo", canvas, "Duo", intro.StartCouple, false).gameObject)
             .Set("bback", Btn("Back", canvas, "Back", intro.back, false).gameObject)
             .Set("online1", Btn("JoinAnyone", canvas, "Join anyone", intro.joinAnyone, false).gameObject)
             .Set("online2", Btn("JoinSpecific", canvas, "A specific person", intro.joinAspecificPerson, false).gameObject);
        ((GameObject)Get(intro, "player1WinImage")).Add<Image>();
        ((GameObject)Get(intro, "player2winImage")).Add<Image>();
        RulesPanel(canvas, intro, intro.NextAstuce, intro.ExitAstuce, false);

        GameObject phone = Obj("PhoneNumberPanel", canvas);
        intro.phoneNumberPanel = phone;
        GameObject country = Obj("Country", phone.transform);
        country.Add<Image>();
        Dropdown dropdown = country.Add<Dropdown>();
        dropdown.captionText = Label("Label", country.transform, "Select your country");
        phone.Add<CountriesFonctions>()
             .Set("dropDownCountry", dropdown)
             .Set("dropDownCountryLabel", dropdown.captionText)
             .Set("textCode", Label("Code", phone.transform, ""))
             .Set("dropDownCountryInitialString", "Select your country")
             .Set("fileName", "countries.json");
        Btn("OK", phone.transform, "OK", intro.OKButton);
        intro.loader = LoaderObj(canvas);
    }

    static object Get(Component c, string field)
    {
        return c.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(c);
    }

    static void Welcome()
    {
        MainCamera();
        GameObject welcomeObj = Obj("Welcome");
        Welcome welcome = welcomeObj.Add<Welcome>();
        welcome.source = welcomeObj.Sound();
        Transform canvas = Obj("Canvas").transform;
        Button go = Btn("play", canvas, "Go", welcome.StartGame);
        InputField name = Field("PlayerName", canvas, false);
        name.onValueChanged.AddListener(text => welcome.NameTextChange());
        welcome.Set("WelcomeText", Label("WelcomeText", canvas, "WELCOME"))
               .Set("NotButton", Btn("NewPlayer", canvas, "New player", welcome.newPlayer))
               .Set("GoButton", go)
               .Set("ExitButton", Btn("Exit", canvas, "Exit", welcome.Exit))
               .Set("LabelText", Label("LabelText", canvas, "ENTER YOUR NAME", false))
               .Set("PlayerNameText", name)
               .Set("ValidButton", Btn("Valid", canvas, "Valid", welcome.ValidPlayer, false));
        welcome.play = go;
        Btn("Cancel", canvas, "Cancel", welcome.CancelCreating);
        Btn("Goback", canvas, "Menu", welcome.Goback);

        FBholder fb = Obj("FBholder").Add<FBholder>();
        GameObject panel = Obj("LeaderboardPanel", canvas, false);
        Obj("content", panel.transform);
        Btn("LeaderboardBack", panel.transform, "Back", welcome.back);
        welcome.panel = panel;
        fb.FBUserName = Label("FBUserName", canvas, "").gameObject;
        fb.FBUserAvatar = Picture("FBUserAvatar", canvas);
        fb.FBshare = Btn("Share", canvas, "Share", fb.ShareWithfriends).gameObject;
        fb.FBinvited = Btn("Invite", canvas, "Invite friends", fb.Invitefriends).gameObject;
        fb.moocoins = Btn("Moocoins", canvas, "Moocoins", fb.startmoocoins).gameObject;
        fb.fbleaderbord = Btn("Leaderboard", canvas, "Leaderboard", fb.leaderboard).gameObject;
        fb.playbutton = go.gameObject;
        fb.panel = panel;
        fb.leaderboardelement = LeaderboardRow();
        welcome.loader = fb.loader = LoaderObj(canvas);
    }

    static GameObject LeaderboardRow()
    {
        GameObject row = Engine.MakeAsset(Obj("LeaderboardRow"));
        elementlearder e = row.Add<elementlearder>();
        e.image1 = Picture("Picture", row.transform).GetComponent<Image>();
        e.name = Label("Name", row.transform, "");
        e.score = Label("Score", row.transform, "");
        e.image2 = Picture("Badge", row.transform).GetComponent<Image>();
        return row;
    }
}
