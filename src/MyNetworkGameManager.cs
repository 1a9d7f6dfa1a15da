using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game manager of the online board. The board's rules are GameManager's (neighbours, mills,
/// pieces left, nobody can move), read through the points' MyNetworkPlane, which is a Plane. A turn
/// is held by a Photon player ID: masterHand plays the PieceForPlayer1 cows, otherHand the
/// PieceForPlayer2 cows. The match begins once two players are in the room and each side has its
/// 12 cows on its starting slots.
/// </summary>
public class MyNetworkGameManager : GameManager
{
    public int masterHand;
    public int otherHand;
    public string player1Name = "";
    public string player2Name = "";
    public int Player1Score;
    public int Player2Score;
    public int highScore;
    public float TimeInSeconds;
    public bool isGameOver1;
    public bool isGameOver2;
    public bool notMoveable;
    public bool NBCM1;
    public bool PlayersAreNotConnected = true;

    /// <summary>
    /// What MyNetworkFinalScene shows, kept across the scene change.
    /// </summary>
    public static int bonus1AtEnd;
    public static int bonus2AtEnd;
    public static int highScoreAtEnd;
    public static int player1scoreAtEnd;
    public static int player2scoreAtEnd;
    public static string player1nameAtEnd;
    public static string player2nameAtEnd;

    private static MyNetworkGameManager _networkInstance;
    public static new MyNetworkGameManager instance
    {
        get
        {
            if (_networkInstance == null)
            {
                _networkInstance = FindObjectOfType<MyNetworkGameManager>();
            }
            return _networkInstance;
        }
    }

    void Start()
    {
        PositionsTemp = new List<GameObject>(GameObject.FindGameObjectsWithTag("Position"));
        TimeRemainingForV = maxTime;
        TimeRemainingForR = maxTime;
    }

    void Update()
    {
        PutNewPiecesOnTheirSlots();
        if (PlayersAreNotConnected)
        {
            if (PhotonNetwork.playerList.Length == 2 && PiecesReady("PieceForPlayer1") == 12 && PiecesReady("PieceForPlayer2") == 12)
            {
                masterHand = OwnerOf("PieceForPlayer1");
                otherHand = OwnerOf("PieceForPlayer2");
                hand = masterHand;
                PlayersAreNotConnected = false;
                OnClickRequestOwnership.playersCanPlay = true;
            }
            return;
        }
        player1Name = NameOf(masterHand);
        player2Name = NameOf(otherHand);
        TimeInSeconds += Time.deltaTime;
        // As on the offline board, a side down to three cows plays against its clock.
        if (PlayerCanMoveOnTheBoard() && !Player1MustCapture && !Player2MustCapture)
        {
            if (NbPiecesRestantes("PieceForPlayer1") == 3)
                TimeRemainingForV -= Time.deltaTime;
            if (NbPiecesRestantes("PieceForPlayer2") == 3)
                TimeRemainingForR -= Time.deltaTime;
            isGameOver1 = TimeRemainingForV <= 0;
            isGameOver2 = TimeRemainingForR <= 0;
        }
    }

    /// <summary>
    /// A cow made by PhotonNetwork.Instantiate stands on a starting slot without belonging to it;
    /// once Rename has named it, it goes to the nearest free slot of its side.
    /// </summary>
    void PutNewPiecesOnTheirSlots()
    {
        foreach (GameObject cow in GameObject.FindGameObjectsWithTag("cube"))
        {
            if (cow.transform.parent || (cow.name != "PieceForPlayer1" && cow.name != "PieceForPlayer2"))
                continue;
            Transform free = null;
            foreach (Transform slot in GameObject.Find(cow.name == "PieceForPlayer1" ? "PiecesForPlayer1" : "PiecesForPlayer2").transform)
            {
                if (slot.gameObject.activeSelf && slot.childCount == 0 && (free == null || Vector3.Distance(slot.position, cow.transform.position) < Vector3.Distance(free.position, cow.transform.position)))
                    free = slot;
            }
            if (free != null)
            {
                cow.transform.SetParent(free);
                cow.transform.position = free.position;
            }
        }
    }

    int PiecesReady(string side)
    {
        return System.Array.FindAll(GameObject.FindGameObjectsWithTag("cube"), o => o.name == side && o.transform.parent).Length;
    }

    int OwnerOf(string side)
    {
        return System.Array.Find(GameObject.FindGameObjectsWithTag("cube"), o => o.name == side).GetComponent<PhotonView>().ownerId;
    }

    string NameOf(int id)
    {
        PhotonPlayer player = System.Array.Find(PhotonNetwork.playerList, p => p.ID == id);
        return player != null ? player.name : "";
    }

    /// <summary>
    /// The points whose cow of that side may be captured: GameManager's pionCapture.
    /// </summary>
    public List<GameObject> shootablePieces(string name)
    {
        return pionCapture(name);
    }

    /// <summary>
    /// GameManager's test on the online board: hand is a player ID here, and the result stays on
    /// this manager. gameOver1 and gameOver3 mean player 1 lost, gameOver2 and gameOver4 player 2.
    /// </summary>
    public new void checkIfGameOver()
    {
        if (PlayerCanMoveOnTheBoard() && !Player1MustCapture && !Player2MustCapture)
        {
            if (AllPiecesAreBlocked("PieceForPlayer1") && hand == masterHand)
            {
                gameOver1 = true;
            }
            else if (AllPiecesAreBlocked("PieceForPlayer2") && hand == otherHand)
            {
                gameOver2 = true;
            }
            if (NbPiecesRestantes("PieceForPlayer1") < 3)
            {
                gameOver3 = true;
            }
            else if (NbPiecesRestantes("PieceForPlayer2") < 3)
            {
                gameOver4 = true;
            }
        }
    }
}
