// The game scenes, built in code: MooRabaraba_Scene01 (the board, both reserves and prisons, the
// HUD, the rules pages) and finalScene. Only the objects, names, tags, child order, components and
// inspector values the scripts use; materials come by name from Resources, pictures are blank.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    /// <summary>Board points Pos1..Pos24 on three squares joined by lines and diagonals.</summary>
    public static readonly Vector2[] Points =
    {
        new Vector2(-3, 3), new Vector2(0, 3), new Vector2(3, 3),
        new Vector2(-2, 2), new Vector2(0, 2), new Vector2(2, 2),
        new Vector2(-1, 1), new Vector2(0, 1), new Vector2(1, 1),
        new Vector2(-3, 0), new Vector2(-2, 0), new Vector2(-1, 0), new Vector2(1, 0), new Vector2(2, 0), new Vector2(3, 0),
        new Vector2(-1, -1), new Vector2(0, -1), new Vector2(1, -1),
        new Vector2(-2, -2), new Vector2(0, -2), new Vector2(2, -2),
        new Vector2(-3, -3), new Vector2(0, -3), new Vector2(3, -3),
    };

    static Camera BoardCamera()
    {
        GameObject go = Obj("Main Camera", null, true, "MainCamera");
        Camera cam = go.Add<Camera>();
        cam.orthographicSize = 5;
        go.transform.position = new Vector3(0, 10, 0);
        go.transform.rotation = Quaternion.Euler(90, 0, 0);
        return cam;
    }

    /// <summary>A flat clickable spot with a Plane.</summary>
    static GameObject Spot(string name, Transform parent, Vector3 position, string tag)
    {
        GameObject go = Obj(name, parent, position);
        go.tag = tag;
        go.Add<Plane>();
        BoxCollider box = go.Add<BoxCollider>();
        box.size = new Vector3(0.8f, 0.02f, 0.8f);
        return go;
    }

    /// <summary>Twelve slots in a column, each holding a cow of that player when given.</summary>
    static GameObject Holder(string name, string slot, string tag, float x, int player, Camera cam)
    {
        GameObject holder = Obj(name, null, new Vector3(x, 0, 0));
        for (int i = 0; i < 12; i++)
        {
            GameObject s = Spot(slot, holder.transform, new Vector3(x, 0, 3.3f - i * 0.6f), tag);
            if (player > 0) Cow(player, s.transform, cam);
        }
        return holder;
    }

    static void Cow(int player, Transform slot, Camera cam)
    {
        GameObject cow = Obj("PieceForPlayer" + player, slot, slot.position);
        cow.Add<MeshRenderer>().sharedMaterial = Resources.Load<Material>(player == 1 ? "images (16)" : "images (17)");
        BoxCollider box = cow.Add<BoxCollider>();
        box.size = new Vector3(0.5f, 1f, 0.5f);
        AudioSource source = cow.Sound(), critical = cow.Sound();
        if (player == 1) cow.Add<Player1>().Set("cam", cam).Set("source", source).Set("soncritiq", critical);
        else cow.Add<Player2>().Set("cam", cam).Set("source", source).Set("soncritiq", critical);
    }

    static void Game()
    {
        Camera cam = BoardCamera();
        Obj("PlayerManager").Add<PlayerManager>();
        GameObject managerObj = Obj("GameManager");
        managerObj.Sound();
        GameManager manager = managerObj.Add<GameManager>();
        Obj("MachinePlayer").Add<MachinePlayer>();
        Obj("ControlResolution").Add<ControlResolution>();
        Obj("Highlight").Add<HighlightOwnedGameObj>();
        Obj("GameBoard", null, true, "mainboard");
        Obj("roundboard");

        GameObject game = Obj("Game");
        for (int i = 0; i < 24; i++) Spot("Pos" + (i + 1), game.transform, new Vector3(Points[i].x, 0, Points[i].y), "Position");
        GameObject p1 = Holder("PiecesForPlayer1", "DepVert", "StartingPlane", -6, 1, cam);
        GameObject p2 = Holder("PiecesForPlayer2", "DepRouge", "StartingPlane", 6, 2, cam);
        Holder("PrisonForPlayer1", "CaseForPlayer1Prisoner", "Player1Prison", -7.5f, 0, cam);
        Holder("PrisonForPlayer2", "CaseForPlayer2Prisoner", "Player2Prison", 7.5f, 0, cam);
        foreach (Transform slot in p1.transform) manager.PiecesForPlayer1.Add(slot.GetChild(0).gameObject);
        foreach (Transform slot in p2.transform) manager.PiecesForPlayer2.Add(slot.GetChild(0).gameObject);

        Transform canvas = Obj("Canvas").transform;
        UpdateUI ui = Obj("UpdateUI").Add<UpdateUI>();
        Transform fly1 = Obj("PanelForButton1", canvas).transform, fly2 = Obj("PanelForButton2", canvas).transform;
        Btn("FlyPlayer1", fly1, "Fly", () => GameManager.instance.FlyPieces("PieceForPlayer1"));
        Btn("FlyPlayer2", fly2, "Fly", () => GameManager.instance.FlyPieces("PieceForPlayer2"));
        ui.Set("PanelForButton1", fly1).Set("PanelForButton2", fly2)
          .Set("timerLabelGreen", Label("TimerPlayer1", canvas, ""))
          .Set("timerLabelRed", Label("TimerPlayer2", canvas, ""))
          .Set("InstructionText", Label("Instruction", canvas, ""))
          .Set("LevelText", Label("Level", canvas, "", false))
          .Set("PrincipalTimer", Label("Timer", canvas, ""))
          .Set("ScoreText1", Label("Score1", canvas, "")).Set("ScoreText2", Label("Score2", canvas, ""))
          .Set("PointsText1", Label("Points1", canvas, "")).Set("PointsText2", Label("Points2", canvas, ""))
          .Set("BonusText1", Label("Bonus1", canvas, "", false)).Set("BonusText2", Label("Bonus2", canvas, "", false));
        ui.sc1 = Label("Score1Caption", canvas, "SCORE").gameObject;
        ui.sc2 = Label("Score2Caption", canvas, "SCORE").gameObject;
        ui.pt1 = Label("Points1Caption", canvas, "POINTS").gameObject;
        ui.pt2 = Label("Points2Caption", canvas, "POINTS").gameObject;
        ui.t1 = Label("Time1Caption", canvas, "TIME").gameObject;
        ui.t2 = Label("Time2Caption", canvas, "TIME").gameObject;
        ui.fly1 = Label("Fly1Caption", canvas, "FLY").gameObject;
        ui.computer = Label("Computer", canvas, "COMPUTER", false).gameObject;
        Btn("NextLevel", canvas, "Next level", () => PlayerManager.instance.ChangeLevel());
        Btn("Menu", canvas, "Menu", () => { PlayerManager.instance.menu = true; PlayerManager.instance.saveGame(); });
        Transform rules = RulesPanel(canvas, ui, ui.NextAstuce, ui.ExitAstuce, true);
        rules.Find("AstuceImage1").gameObject.SetActive(true);
        rules.Find("AstuceImage2").gameObject.SetActive(true);
        rules.Find("Next").gameObject.SetActive(true);
    }

    static void Final()
    {
        MainCamera();
        // A disabled GameManager observes the exitgamecall notification that Replay and Exit post.
        Obj("GameManager").Add<GameManager>().enabled = false;
        Transform canvas = Obj("Canvas").transform;
        FinalScript final = Obj("FinalScript").Add<FinalScript>();
        final.Set("scoreText1", Label("Points1", canvas, "")).Set("scoreText2", Label("Points2", canvas, ""))
             .Set("PointsText1", Label("Score1", canvas, "")).Set("PointsText2", Label("Score2", canvas, ""))
             .Set("CreditsText", Label("Credits", canvas, ""))
             .Set("GoBackButton", Btn("GoBack", canvas, "Menu", final.GaBack))
             .Set("ReplayButton", Btn("Replay", canvas, "Replay", final.Replay))
             .Set("ExitButton", Btn("Exit", canvas, "Exit", final.Exit));
    }
}
