// The online scenes, built in code: MooRabarabaNetworkingScene (the online board, its lobby quad,
// the match texts, and the Photon parts that connect and turn clicks into OnClick), the prefabs
// Player1Piece and Player2Piece that PhotonNetwork.Instantiate makes, MyNetworkFinalScene and
// NetworkConnexionScene. The board's points are those of MooRabaraba_Scene01 (Scenes.Points);
// scene views have fixed view IDs: Pos1..Pos24 are 1..24.
using UnityEngine;
using static Kit;

static partial class Scenes
{
    static void NetworkingScene()
    {
        MainCamera();
        GameObject photon = Obj("Photon");
        photon.Add<ConnectAndJoinRandom>();
        photon.Add<InputToEvent>();
        photon.Add<DemoOwnershipGui>();
        Obj("GameManager").Sound().gameObject.Add<MyNetworkGameManager>();
        Obj("script").Sound();

        Transform game = Obj("Game").transform;
        game.gameObject.Add<MyNetworkControlResolution>();
        for (int i = 0; i < 24; i++)
        {
            GameObject point = Slot("Pos" + (i + 1), game, "Position", Points[i].x * 1.5f, Points[i].y * 1.5f);
            point.Add<PhotonView>().viewID = i + 1;
            point.Add<BoxCollider>().size = new Vector3(0.8f, 0.1f, 0.8f);
        }
        Slots("PiecesForPlayer1", "StartingPlane", -4);
        Slots("PiecesForPlayer2", "StartingPlane", 4);
        Slots("PrisonForPlayer1", "Player1Prison", -6);
        Slots("PrisonForPlayer2", "Player2Prison", 6);

        Transform lobby = Obj("Lobby").transform;
        GameObject quad = Obj("Instantiate Quad", lobby, new Vector3(0, 0, 4));
        quad.Add<BoxCollider>().size = new Vector3(3, 0.1f, 1);
        quad.Add<InstantiateCube>()
            .Set("player1Prefab", Piece("Player1Piece", "Player1InitialMat"))
            .Set("player2Prefab", Piece("Player2Piece", "Player2InitialMat"))
            .Set("inputField", Field("NameField", lobby))
            .Set("readyText", Label("ReadyText", lobby, "Type your name, then tap the quad when ready").gameObject);

        Transform canvas = Obj("Canvas").transform;
        canvas.gameObject.Add<MyNetworkUpdateUI>()
            .Set("Player1Label", Label("Player1Name", canvas, ""))
            .Set("Player2Label", Label("Player2Name", canvas, ""))
            .Set("ScoreText1", Label("Score1", canvas, ""))
            .Set("ScoreText2", Label("Score2", canvas, ""))
            .Set("InstructionText", Label("Instruction", canvas, ""));
    }

    static GameObject Slot(string name, Transform parent, string tag, float x, float z)
    {
        GameObject slot = Obj(name, parent, true, tag);
        slot.transform.localPosition = new Vector3(x, 0, z);
        slot.Add<MyNetworkPlane>();
        return slot;
    }

    /// <summary>Twelve slots in two columns, the nearer one to the board first.</summary>
    static void Slots(string name, string tag, float x)
    {
        Transform holder = Obj(name).transform;
        for (int i = 0; i < 12; i++) Slot("Slot", holder, tag, x + (i / 6) * 0.6f * System.Math.Sign(x), 3 - (i % 6) * 1.1f);
    }

    static GameObject Piece(string name, string material)
    {
        GameObject piece = Engine.MakeAsset(Obj(name, null, true, "cube"));
        piece.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        piece.Add<PhotonView>();
        piece.Add<OnClickRequestOwnership>();
        piece.Add<Rename>();
        piece.Add<MaterialPerOwner>();
        piece.Add<MeshRenderer>().sharedMaterial = Resources.Load<Material>(material);
        piece.Add<BoxCollider>();
        Resources.Register(name, piece);
        return piece;
    }

    static void NetworkFinal()
    {
        Transform canvas = Obj("Canvas").transform;
        GameObject final = Obj("MyNetworkFinal");
        final.Add<PhotonView>().viewID = 1;
        MyNetworkFinalScript script = final.Add<MyNetworkFinalScript>();
        script.Set("player1WinImage", Picture("Player1WinImage", canvas, false))
              .Set("player2winImage", Picture("Player2WinImage", canvas, false))
              .Set("Player1Label", Label("Player1Name", canvas, ""))
              .Set("Player2Label", Label("Player2Name", canvas, ""))
              .Set("scoreText1", Label("Score1", canvas, ""))
              .Set("scoreText2", Label("Score2", canvas, ""))
              .Set("BonusText1", Label("Bonus1", canvas, ""))
              .Set("BonusText2", Label("Bonus2", canvas, ""))
              .Set("BestScoreText", Label("BestScore", canvas, ""))
              .Set("CreditsText", Label("Credits", canvas, ""))
              .Set("ReplayButton", Btn("ReStart", canvas, "ReStart", script.ReStart))
              .Set("ExitButton", Btn("Exit", canvas, "Exit", script.Exit));
    }

    static void NetworkConnexion()
    {
        Transform canvas = Obj("Canvas").transform;
        GameObject panel = Obj("RoomPanel", canvas, false);
        Label("RoomPanelTitle", panel.transform, "Rooms");
        DropDownMenu menu = Obj("DropDownMenu").Add<DropDownMenu>().Set("menuPanel", panel.transform);
        Btn("JoinRoom", canvas, "Join", menu.JoinRoomButton);
    }
}
