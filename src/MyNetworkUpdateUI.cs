using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online match's texts: both names and scores, whose turn it is or who must capture, and for
/// two seconds the warning a refused click raised on MyNetworkGameManager.
/// </summary>
public class MyNetworkUpdateUI : MonoBehaviour
{
    /// <summary>
    /// Raised by DemoOwnershipGui when the connection to Photon is gone.
    /// </summary>
    public static bool badConnexion;

    [SerializeField]
    private Text Player1Label;
    [SerializeField]
    private Text Player2Label;
    [SerializeField]
    private Text ScoreText1;
    [SerializeField]
    private Text ScoreText2;
    [SerializeField]
    private Text InstructionText;

    private string warning;
    private float warningUntil;

    void Update()
    {
        MyNetworkGameManager manager = MyNetworkGameManager.instance;
        if (PhotonNetwork.inRoom)
            badConnexion = false;
        Player1Label.text = manager.player1Name;
        Player2Label.text = manager.player2Name;
        ScoreText1.text = manager.Player1Score.ToString();
        ScoreText2.text = manager.Player2Score.ToString();

        string raised = manager.mill ? "A Mill Cannot be Broken By Capture" : manager.prison ? "This Piece is prisoner"
            : manager.badCapture ? "This piece cannot be captured" : manager.playerCannotMoveOnTheBoard ? "You Cannot Move Yet on The Board"
            : manager.notMoveable ? "This piece cannot move" : null;
        if (raised != null)
        {
            warning = raised;
            warningUntil = Time.time + 2;
            manager.mill = manager.prison = manager.badCapture = manager.playerCannotMoveOnTheBoard = manager.notMoveable = false;
        }

        string player = manager.hand == manager.masterHand ? manager.player1Name : manager.player2Name;
        if (badConnexion)
            InstructionText.text = "Bad connexion";
        else if (!OnClickRequestOwnership.playersCanPlay)
            InstructionText.text = "";
        else if (Time.time < warningUntil)
            InstructionText.text = warning;
        else if (manager.Player1MustCapture || manager.Player2MustCapture)
            InstructionText.text = player + " capture a piece";
        else
            InstructionText.text = player + " Turn";
    }
}
