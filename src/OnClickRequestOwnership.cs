/*
 * Drives one board piece in a two-player networked game where three same-named pieces on a fixed
 * line of positions form a mill that earns a capture. A click on the local client either asks for
 * a capture, requests Photon ownership of the piece, or selects one of the player's own pieces.
 * Selection, moves, captures and turn changes are sent as buffered RPCs, so every client applies
 * the same change to the shared MyNetworkGameManager.instance state and to the static fields here
 * and on MyNetworkPlane. Once MyNetworkPlane.Target holds a destination, the owning client's
 * Update sends MoveRpc and then GiveHandRpc. MoveRpc checks each line through the arrival position
 * for a mill, and CaptureRpc sends a marked piece to a prison, updates scores and the stored high
 * score, and on game over fills the end-of-game statics and loads the final scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Unity adds a PhotonView when this component is added; photonView is used below for every RPC,
/// for the ownership request and for the viewID lookups that identify pieces across clients.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class OnClickRequestOwnership : Photon.MonoBehaviour
{
    /// <summary>
    /// Set to 1 once this instance has handled isGameOver1 in Update, so that end-of-game path runs
    /// at most once per piece.
    /// </summary>
    private int t;
    /// <summary>
    /// Same guard as t, for the isGameOver2 path in Update.
    /// </summary>
    private int t1;

    /// <summary>
    /// Static gate shared by all pieces: while it is false, OnClick, ColorRpc, CaptureRpc and
    /// Update all return at once.
    /// </summary>
    public static bool playersCanPlay;
    /// <summary>
    /// Static: the piece this client last selected for a move. Update reads its viewID to build
    /// MoveRpc and then clears it.
    /// </summary>
    public static GameObject Target;
    public int id;
    /// <summary>
    /// Static; MoveRpc writes the local player's ID here on every client that applies a move, so
    /// each client stores its own ID rather than the mover's.
    /// </summary>
    public static int PlayerWhoHasPlay;

    /// <summary>
    /// Positions returned by shootablePieces; the piece on each one is recoloured to mark it as
    /// capturable.
    /// </summary>
    List<GameObject> ListeDesPionsShootable;
    GameObject PiecesForPlayer1;
    GameObject PiecesForPlayer2;
    /// <summary>
    /// Both audio sources are looked up by object name right before each Play call, so any value
    /// set in the inspector is replaced.
    /// </summary>
    public AudioSource source;
    public AudioSource soncritiq;
    public bool playersAreConnected;
    [SerializeField]
    private Text infoText;

    /// <summary>
    /// Base score unit. A capture adds it once, a move that completes more than one mill adds half
    /// of it per mill, and game over adds it times the scoring side's remaining pieces (10 and 7
    /// pieces left give 70).
    /// </summary>
    public int PointsToAdd = 10;
    /// <summary>
    /// Static request consumed by the first owned piece that runs Update. It moves the first piece
    /// in the current side's piece holder to MyNetworkPlane.Target.
    /// </summary>
    public static bool moveAtBegining = false;


    // Use this for initialization
    void Start()
    {
        PiecesForPlayer1 = GameObject.Find("PiecesForPlayer2");
        PiecesForPlayer2 = GameObject.Find("PiecesForPlayer1");
    }

	/// <summary>
	/// Handles a click on the local client only. Every board change is sent as an
	/// AllBufferedViaServer RPC, so all clients, including this one, apply it in the order the
	/// server delivers it, and players who join later replay it.
	/// </summary>
	public void OnClick()
    {
        if (!playersCanPlay) return;
        Debug.Log("VOICI LE PLAYER ID   " + PhotonNetwork.player.ID);
        Debug.Log("VOICI LE OWNER ID   " + photonView.ownerId);

        // We are going to requestOwnership or Capture.
        if (MyNetworkGameManager.instance.Player1MustCapture || MyNetworkGameManager.instance.Player2MustCapture)
        {
            // ManageMil paints Rouge and Vert on enemy pieces that may be captured. Resources.Load
            // returns the same asset each time, so comparing sharedMaterial by reference below
            // identifies the marked pieces.
            Material rouge = Resources.Load("Rouge", typeof(Material)) as Material;
            Material vert = Resources.Load("Vert", typeof(Material)) as Material;
            // Only the player whose ID equals hand may capture, and only a piece that is already
            // marked. Clicks on unmarked pieces do nothing.
            if (PhotonNetwork.player.ID == MyNetworkGameManager.instance.hand)
            {
                if (GetComponent<Renderer>().sharedMaterial == rouge || GetComponent<Renderer>().sharedMaterial == vert)
                {
                    soncritiq = GameObject.Find("GameManager").GetComponent<AudioSource>();
                    soncritiq.Play();
                    Debug.Log(name);
                    // The capture itself happens in CaptureRpc on every client. This client only
                    // plays the sound and sends the request.
                    photonView.RPC("CaptureRpc", PhotonTargets.AllBufferedViaServer);
                }
            }
        }
        else if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            Debug.Log("this piece is not mine");
            photonView.RequestOwnership();
        }

        // We just select for MOVE
        else if(!MyNetworkGameManager.instance.Player1MustCapture && !MyNetworkGameManager.instance.Player2MustCapture && photonView.ownerId == PhotonNetwork.player.ID)
        {
            Debug.Log("VOICI LE PLAYER ID   " + PhotonNetwork.player.ID);
            // Selection needs ownership of the view, the turn, and a true PlayerCanMoveOnTheBoard.
            // Otherwise the click is ignored.
            if (PhotonNetwork.player.ID == MyNetworkGameManager.instance.hand)
            {
                Debug.Log("Not requesting ownership. Already mine.");
                if (MyNetworkGameManager.instance.PlayerCanMoveOnTheBoard())
                {
                    // Recorded locally only; Update sends this piece's viewID in MoveRpc once
                    // MyNetworkPlane.Target is set.
                    Target = gameObject;
                    Debug.Log(gameObject.name);
                    source = GameObject.Find("script").GetComponent<AudioSource>();
                    source.Play();
                    // Broadcast so that every client shows the same highlighted selection.
                    photonView.RPC("ColorRpc", PhotonTargets.AllBufferedViaServer);
                }
            }
        }
    }

    /// <summary>
    /// Runs on every client. It clears the previous selection highlight, then highlights this piece
    /// if moveable accepts it, or raises notMoveable if it does not.
    /// </summary>
    [PunRPC]
    public void ColorRpc()
    {
        if (!playersCanPlay) return;
        // moveable also sets manager flags such as prison, mill or playerCannotMoveOnTheBoard
        // while it decides, so this log call can set them before the check below.
        Debug.Log("MOVEABLE DE CETTE PIECE   " + moveable(gameObject));
        GameObject[] objects = GameObject.FindGameObjectsWithTag("cube");
        for (int i = 0; i < objects.Length; i++)
        {
            // eat_mat marks the current selection. This restores the first other marked piece to
            // its player's starting material, chosen by its name, and then stops, so only one old
            // highlight is cleared per call. Every cube-tagged object needs a Renderer here.
            if (objects[i] != gameObject && objects[i].GetComponent<Renderer>().sharedMaterial == (Resources.Load("eat_mat", typeof(Material)) as Material))
            {
                if (objects[i].name == "PieceForPlayer1")
                {

                    Material origMat = Resources.Load("Player1InitialMat", typeof(Material)) as Material;
                    objects[i].GetComponent<Renderer>().sharedMaterial = origMat;
                }
                else if (objects[i].name == "PieceForPlayer2")
                {
                    Material origMat =  Resources.Load("Player2InitialMat", typeof(Material)) as Material;
                    objects[i].GetComponent<Renderer>().sharedMaterial = origMat;
                }

                break;
            }
        }

        // If the piece can move it takes eat_mat. Otherwise notMoveable is raised, and this file
        // never sets that flag back to false.
        if(moveable(gameObject))
        {
            Material mat = Resources.Load("eat_mat", typeof(Material)) as Material;
            gameObject.GetComponent<Renderer>().sharedMaterial = mat;
        }


        else
        {
            MyNetworkGameManager.instance.notMoveable = true;
            Debug.Log("THIS PIECE IS NOT MOVEABLE");
        }


    }

    /// <summary>
    /// Scans every cube-tagged object and returns those whose sharedMaterial is mat by reference.
    /// The list is empty when nothing matches.
    /// </summary>
    public List<GameObject> FindPieceWithMaterial(Material mat)
    {
        List<GameObject> list = new List<GameObject>();
        GameObject[] objects = GameObject.FindGameObjectsWithTag("cube");

        for (int i = 0; i < objects.Length; i++)
        {
            if (objects[i].GetComponent<Renderer>().sharedMaterial == mat)
            {
                list.Add(objects[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Swaps oldMat for newMat on every matching piece. CaptureRpc uses it to clear all capture
    /// marks at once after a single capture.
    /// </summary>
    public void ResetMaterial(Material oldMat, Material newMat)
    {
        foreach (GameObject o in FindPieceWithMaterial(oldMat))
        {
            o.GetComponent<Renderer>().sharedMaterial = newMat;
        }
    }

    /// <summary>
    /// Runs on every client after a capture click. Player 2's pending capture is checked first, so
    /// if both flags were set, player 2's would be handled. On success the piece goes to the
    /// capturing side's prison, marks are cleared, scores and the high score update, game over is
    /// checked and the turn passes to the other hand. A piece that moveable rejects only raises
    /// notMoveable.
    /// </summary>
    [PunRPC]
    public void CaptureRpc()
    {
        if (!playersCanPlay) return;
        // While an active object named Instantiate Quad exists, captures are ignored on this
        // client. GameObject.Find only returns active objects.
        if (GameObject.Find("Instantiate Quad") && GameObject.Find("Instantiate Quad").activeSelf) return;
        if (MyNetworkGameManager.instance.Player2MustCapture)
        {
            if (moveable(gameObject))
            {
                // The highlight goes on the position the piece is leaving, so it is read before
                // the piece is reparented below.
                HighlightOwnedGameObj.objectToHightLight = transform.parent.gameObject;
                HighlightOwnedGameObj.highlight = true;
                // The piece becomes a child of the first free prison slot. moveable later refuses
                // it through that slot's tag, so the slots must be tagged Player1Prison or
                // Player2Prison.
                GameObject TargetPosition = FirstFreePositionIn(GameObject.Find("PrisonForPlayer2"));
                gameObject.transform.position = TargetPosition.transform.position;
                gameObject.transform.SetParent(TargetPosition.transform);
                MyNetworkGameManager.instance.Player2MustCapture = false;
                // Vert marks player 1's pieces that player 2 may take, so every piece still marked
                // goes back to Player1InitialMat.
                Material vert = Resources.Load("Vert", typeof(Material)) as Material;
                Material origMat = Resources.Load("Player1InitialMat", typeof(Material)) as Material;
                ResetMaterial(vert, origMat);

                // One capture is worth PointsToAdd to player 2, and the high score is saved right
                // after.
                UpdateScore(2, PointsToAdd);
                SaveHighScore();
                MyNetworkGameManager.instance.checkIfGameOver();
                // gameOver1 or gameOver3 gives player 2 PointsToAdd per remaining PieceForPlayer2,
                // e.g. 10 x 5 = 50. The static fields carry the results across the scene load.
                if(MyNetworkGameManager.instance.gameOver1 || MyNetworkGameManager.instance.gameOver3)
                {
                    UpdateScore(2, PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2"));
                    SaveHighScore();
                    MyNetworkGameManager.bonus2AtEnd = PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2");
                    // Read after SaveHighScore so the final scene gets the updated stored best.
                    MyNetworkGameManager.highScoreAtEnd = PlayerPrefs.GetInt("Score");
                    MyNetworkGameManager.player1scoreAtEnd = MyNetworkGameManager.instance.Player1Score;
                    MyNetworkGameManager.player2scoreAtEnd = MyNetworkGameManager.instance.Player2Score;
                    MyNetworkGameManager.player1nameAtEnd = MyNetworkGameManager.instance.player1Name;
                    MyNetworkGameManager.player2nameAtEnd = MyNetworkGameManager.instance.player2Name;
                    Application.LoadLevel("MyNetworkFinalScene");
                }
                
                Debug.Log("NOMBRE DE PIECES ROUGES RESTANTES:   " + MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2"));
                Debug.Log("NOMBRE DE PIECES VERTES RESTANTES:   " + MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1"));
                // MoveRpc sets NBCM1 when nobody can move. In that state, if this capture leaves
                // exactly 12 player 2 pieces and 11 player 1 pieces, player 1 gets a capture
                // straight back. Player 2's shootable pieces are marked Rouge and NBCM1 is
                // cleared, so this happens only once.
                if (MyNetworkGameManager.instance.NBCM1 && MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2") == 12 && MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1") == 11)
                {
                    MyNetworkGameManager.instance.Player1MustCapture = true;
                    ListeDesPionsShootable = MyNetworkGameManager.instance.shootablePieces("PieceForPlayer2");
                    foreach (GameObject o in ListeDesPionsShootable)
                    {
                        Material Mat = Resources.Load("Rouge", typeof(Material)) as Material;
                        o.GetComponent<MyNetworkPlane>().item.GetComponent<Renderer>().sharedMaterial = Mat;
                    }
                    MyNetworkGameManager.instance.NBCM1 = false;
                }
                // The turn goes to masterHand, the side that ManageMil pairs with PieceForPlayer1.
                MyNetworkGameManager.instance.hand = MyNetworkGameManager.instance.masterHand;
            }
            else
            {
                // The clicked piece stays where it is, and the manager is told it could not be
                // taken.
                MyNetworkGameManager.instance.notMoveable = true;
            }
        }
        else if (MyNetworkGameManager.instance.Player1MustCapture)
        {
            // Mirror of player 2's branch: PrisonForPlayer1 receives the piece, Rouge marks are
            // reset to Player2InitialMat, player 1 scores, and the turn goes to otherHand.
            if (moveable(gameObject))
            {
                GameObject TargetPosition = FirstFreePositionIn(GameObject.Find("PrisonForPlayer1"));
                gameObject.transform.position = TargetPosition.transform.position;
                gameObject.transform.SetParent(TargetPosition.transform);
                MyNetworkGameManager.instance.Player1MustCapture = false;
                Material rouge = Resources.Load("Rouge", typeof(Material)) as Material;
                Material origMat = Resources.Load("Player2InitialMat", typeof(Material)) as Material;
                ResetMaterial(rouge, origMat);

                Debug.Log("NOMBRE DE PIECES ROUGES RESTANTES:   " + MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2"));
                Debug.Log("NOMBRE DE PIECES VERTES RESTANTES:   " + MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1"));
                UpdateScore(1, PointsToAdd);
                SaveHighScore();
                MyNetworkGameManager.instance.checkIfGameOver();
                // gameOver2 or gameOver4 gives player 1 the remaining-pieces bonus and ends the
                // game.
                if (MyNetworkGameManager.instance.gameOver2 || MyNetworkGameManager.instance.gameOver4)
                {
                    UpdateScore(1, PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1"));
                    SaveHighScore();
                    MyNetworkGameManager.bonus1AtEnd = PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1");
                    MyNetworkGameManager.highScoreAtEnd = PlayerPrefs.GetInt("Score");
                    MyNetworkGameManager.player1scoreAtEnd = MyNetworkGameManager.instance.Player1Score;
                    MyNetworkGameManager.player2scoreAtEnd = MyNetworkGameManager.instance.Player2Score;
                    MyNetworkGameManager.player1nameAtEnd = MyNetworkGameManager.instance.player1Name;
                    MyNetworkGameManager.player2nameAtEnd = MyNetworkGameManager.instance.player2Name;
                    Application.LoadLevel("MyNetworkFinalScene");
                }
                // The same one-time return capture as in player 2's branch, with the counts
                // swapped: 12 player 1 pieces against 11 player 2 pieces gives player 2 a capture.
                if (MyNetworkGameManager.instance.NBCM1 && MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1") == 12 && MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2") == 11)
                {
                    MyNetworkGameManager.instance.Player2MustCapture = true;
                    ListeDesPionsShootable = MyNetworkGameManager.instance.shootablePieces("PieceForPlayer1");
                    foreach (GameObject o in ListeDesPionsShootable)
                    {
                        Material Mat = Resources.Load("Vert", typeof(Material)) as Material;
                        o.GetComponent<MyNetworkPlane>().item.GetComponent<Renderer>().sharedMaterial = Mat;
                    }
                    MyNetworkGameManager.instance.NBCM1 = false;
                }
                MyNetworkGameManager.instance.hand = MyNetworkGameManager.instance.otherHand;
            }
            else
            {
                MyNetworkGameManager.instance.notMoveable = true;
            }
        }


    }

    /// <summary>
    /// Stores the larger of the saved best and both current scores under the PlayerPrefs key Score,
    /// then copies it into highScore. GetInt returns 0 when the key is absent. Example: saved 80
    /// with scores 50 and 90 stores 90; with scores 50 and 70 it stores 80 again. PlayerPrefs live
    /// on the local device, so each client keeps its own best.
    /// </summary>
    public void SaveHighScore()
    {
        MyNetworkGameManager.instance.highScore = PlayerPrefs.GetInt("Score");
        if (Max(MyNetworkGameManager.instance.Player1Score, MyNetworkGameManager.instance.Player2Score) > MyNetworkGameManager.instance.highScore)
        {
            PlayerPrefs.SetInt("Score", Max(MyNetworkGameManager.instance.Player1Score, MyNetworkGameManager.instance.Player2Score));
        }
        else
        {
            PlayerPrefs.SetInt("Score", MyNetworkGameManager.instance.highScore);
        }
        MyNetworkGameManager.instance.highScore = PlayerPrefs.GetInt("Score");

    }

    /// <summary>
    /// Returns Sc1 only when it is strictly larger. On a tie it returns Sc2, which holds the same
    /// value.
    /// </summary>
    public int Max(int Sc1, int Sc2)
    {
        if (Sc1 > Sc2)
            return Sc1;
        else
            return Sc2;
    }

    /// <summary>
    /// Checks the first twelve children of PlayerPrison in order and returns the first whose
    /// MyNetworkPlane has no item, or null when all twelve hold one. The prison needs at least
    /// twelve children, each with a MyNetworkPlane.
    /// </summary>
    GameObject FirstFreePositionIn(GameObject PlayerPrison)
    {
        GameObject TargetObject = null;
        for (int i = 0; i < 12; i++)
        {
            if (! PlayerPrison.transform.GetChild(i).GetComponent<MyNetworkPlane>().item)
            {
                TargetObject = PlayerPrison.transform.GetChild(i).gameObject;
                break;
            }
        }
        return TargetObject; 
    }

    /// <summary>
    /// Linear search of the cube-tagged objects for the one whose PhotonView has this viewID.
    /// Returns null if none matches. Every cube-tagged object must carry this component.
    /// </summary>
    GameObject GetTargetWithID(int id)
    {
        GameObject Target = null;



        GameObject[] possibleTargets = GameObject.FindGameObjectsWithTag("cube");

        foreach (GameObject o in possibleTargets)
        {

            if (o.GetComponent<OnClickRequestOwnership>().photonView.viewID == id)
            {
                Target = o;
                break;
            }
        }

        return Target;
    }



    /// <summary>
    /// Runs on every client. Both arguments are PhotonView viewIDs, which are the same on all
    /// clients, so each client finds the same piece and destination locally. If moveable accepts
    /// the piece, it is placed on the destination and restored to its base material, and every line
    /// of three through the destination is checked for a mill.
    /// </summary>
    [PunRPC]
    public void MoveRpc(int targetId, int nextPosition)
    {

        GameObject arrivee = null;
        GameObject TargetObject = null;
        // Every cube-tagged object must carry OnClickRequestOwnership, and every Position-tagged
        // object must carry MyNetworkPlane; otherwise GetComponent returns null inside these
        // loops.
        GameObject[] possibleTargets = GameObject.FindGameObjectsWithTag("cube");

        foreach(GameObject o in possibleTargets)
        {

            if(o.GetComponent<OnClickRequestOwnership>().photonView.viewID == targetId)
            {
                TargetObject = (o.GetComponent<OnClickRequestOwnership>()).gameObject;
                break;
            }
        }

        GameObject[] totalPos = GameObject.FindGameObjectsWithTag("Position");

        foreach (GameObject o in totalPos)
        {

            if (o.GetComponent<MyNetworkPlane>().photonView.viewID == nextPosition)
            {
                arrivee = (o.GetComponent<MyNetworkPlane>().gameObject);
                break;
            }

        }
        


        // moveable returns false for a null piece, so an unknown targetId only raises notMoveable.
        if (moveable(TargetObject))
        {
            // depart is read before the reparent below. Both statics are used afterwards by the
            // starting-plane check and by ManageMil through NBMill.
            MyNetworkPlane.depart = TargetObject.transform.parent.gameObject;
            MyNetworkPlane.arrivee = arrivee.transform.gameObject;
            // moveable and the mill checks read a piece's location from its parent, so the
            // reparent is what moves it in the game logic. Setting the position then snaps it into
            // place on screen.
            TargetObject.transform.SetParent(arrivee.transform);
            TargetObject.transform.position = arrivee.transform.position;
            source = GameObject.Find("script").GetComponent<AudioSource>();
            source.Play();
            HighlightOwnedGameObj.objectToHightLight = TargetObject;
            HighlightOwnedGameObj.highlight = true;
            PlayerWhoHasPlay = PhotonNetwork.player.ID;
            // Removes the eat_mat selection highlight by restoring the base material that matches
            // the piece's name.
            if (TargetObject.name == "PieceForPlayer1")
            {

                Material origMat = Resources.Load("Player1InitialMat", typeof(Material)) as Material;
                TargetObject.GetComponent<Renderer>().sharedMaterial = origMat;
            }
            else if (TargetObject.name == "PieceForPlayer2")
            {
                Material origMat =Resources.Load("Player2InitialMat", typeof(Material)) as Material;
                TargetObject.GetComponent<Renderer>().sharedMaterial = origMat;
            }
            // A starting slot is hidden once its piece has left it.
            if(MyNetworkPlane.depart.tag == "StartingPlane")
            {
                MyNetworkPlane.depart.SetActive(false);
            }

            // Twenty fixed lines of three Pos objects follow. Each one is checked only when the
            // destination lies on it, so mills elsewhere are not counted again, and a destination
            // on two completed lines calls ManageMil twice. hand still names the mover here,
            // because Update sends GiveHandRpc after this RPC.
            if(MyNetworkPlane.arrivee == GameObject.Find("Pos1") || MyNetworkPlane.arrivee == GameObject.Find("Pos2") || MyNetworkPlane.arrivee == GameObject.Find("Pos3"))
            {

                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos1").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos2").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos3").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos1") || MyNetworkPlane.arrivee == GameObject.Find("Pos4") || MyNetworkPlane.arrivee == GameObject.Find("Pos7"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos1").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos4").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos7").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos1") || MyNetworkPlane.arrivee == GameObject.Find("Pos10") || MyNetworkPlane.arrivee == GameObject.Find("Pos22"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos1").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos10").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos22").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos2") || MyNetworkPlane.arrivee == GameObject.Find("Pos5") || MyNetworkPlane.arrivee == GameObject.Find("Pos8"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos2").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos5").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos8").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos3") || MyNetworkPlane.arrivee == GameObject.Find("Pos6") || MyNetworkPlane.arrivee == GameObject.Find("Pos9"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos3").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos6").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos9").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos3") || MyNetworkPlane.arrivee == GameObject.Find("Pos15") || MyNetworkPlane.arrivee == GameObject.Find("Pos24"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos3").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos15").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos24").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos4") || MyNetworkPlane.arrivee == GameObject.Find("Pos5") || MyNetworkPlane.arrivee == GameObject.Find("Pos6"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos4").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos5").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos6").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos4") || MyNetworkPlane.arrivee == GameObject.Find("Pos11") || MyNetworkPlane.arrivee == GameObject.Find("Pos19"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos4").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos11").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos19").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos6") || MyNetworkPlane.arrivee == GameObject.Find("Pos14") || MyNetworkPlane.arrivee == GameObject.Find("Pos21"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos6").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos14").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos21").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos7") || MyNetworkPlane.arrivee == GameObject.Find("Pos8") || MyNetworkPlane.arrivee == GameObject.Find("Pos9"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos7").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos8").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos9").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos7") || MyNetworkPlane.arrivee == GameObject.Find("Pos12") || MyNetworkPlane.arrivee == GameObject.Find("Pos16"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos7").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos12").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos16").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos9") || MyNetworkPlane.arrivee == GameObject.Find("Pos13") || MyNetworkPlane.arrivee == GameObject.Find("Pos18"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos9").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos13").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos18").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos10") || MyNetworkPlane.arrivee == GameObject.Find("Pos11") || MyNetworkPlane.arrivee == GameObject.Find("Pos12"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos10").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos11").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos12").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos13") || MyNetworkPlane.arrivee == GameObject.Find("Pos14") || MyNetworkPlane.arrivee == GameObject.Find("Pos15"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos13").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos14").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos15").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos16") || MyNetworkPlane.arrivee == GameObject.Find("Pos17") || MyNetworkPlane.arrivee == GameObject.Find("Pos18"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos16").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos17").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos18").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos16") || MyNetworkPlane.arrivee == GameObject.Find("Pos19") || MyNetworkPlane.arrivee == GameObject.Find("Pos22"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos16").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos19").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos22").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos17") || MyNetworkPlane.arrivee == GameObject.Find("Pos20") || MyNetworkPlane.arrivee == GameObject.Find("Pos23"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos17").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos20").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos23").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos18") || MyNetworkPlane.arrivee == GameObject.Find("Pos21") || MyNetworkPlane.arrivee == GameObject.Find("Pos24"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos18").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos21").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos24").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos19") || MyNetworkPlane.arrivee == GameObject.Find("Pos20") || MyNetworkPlane.arrivee == GameObject.Find("Pos21"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos19").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos20").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos21").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            if (MyNetworkPlane.arrivee == GameObject.Find("Pos22") || MyNetworkPlane.arrivee == GameObject.Find("Pos23") || MyNetworkPlane.arrivee == GameObject.Find("Pos24"))
            {
                ManageMil(MyNetworkGameManager.instance.hand, GameObject.Find("Pos22").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos23").GetComponent<MyNetworkPlane>().photonView.viewID, GameObject.Find("Pos24").GetComponent<MyNetworkPlane>().photonView.viewID);
            }

            Debug.Log("ARRIVEE    " + MyNetworkPlane.arrivee);
            Debug.Log("INFOS CAPTURE   PLAYER 1 MUST CAPTURE   " + MyNetworkGameManager.instance.Player1MustCapture);
            Debug.Log("INFOS CAPTURE   PLAYER 2 MUST CAPTURE   " + MyNetworkGameManager.instance.Player2MustCapture);
            // When nobody can move and no capture is pending, NBCM and NBCM1 are raised and
            // Invoking runs three seconds later. Invoke finds the method by its name string, so
            // renaming Invoking breaks this without a compile error.
            if (MyNetworkGameManager.instance.NobodyCanMove() && !MyNetworkGameManager.instance.Player2MustCapture && !MyNetworkGameManager.instance.Player1MustCapture)
            {
                MyNetworkGameManager.instance.NBCM = true;
                MyNetworkGameManager.instance.NBCM1 = true;
                Invoke("Invoking", 3);
            }
        }
        else
        {
            MyNetworkGameManager.instance.notMoveable = true;
        }

    }

    /// <summary>
    /// Called through Invoke after the delay. It asks the manager to free two spaces and lowers
    /// NBCM, while NBCM1 stays set for the return-capture check in CaptureRpc.
    /// </summary>
    public void Invoking()
    {
        MyNetworkGameManager.instance.SetTwoSpacesFree();
        MyNetworkGameManager.instance.NBCM = false;
    }

    /// <summary>
    /// Passes the turn after a move; playerHand is the sender's player ID. If that side has just
    /// earned a capture (Player1MustCapture for masterHand, Player2MustCapture for otherHand), it
    /// keeps the hand so it can capture; otherwise the other hand gets it. An ID that matches
    /// neither hand leaves hand unchanged. It depends on MoveRpc having set the capture flags
    /// first.
    /// </summary>
    [PunRPC]
    public void GiveHandRpc(int playerHand)
    {
        if(playerHand ==MyNetworkGameManager.instance.masterHand)
        {
            if(!MyNetworkGameManager.instance.Player1MustCapture)
            MyNetworkGameManager.instance.hand = MyNetworkGameManager.instance.otherHand;

            else
                MyNetworkGameManager.instance.hand = MyNetworkGameManager.instance.masterHand;
        }

        else if (playerHand == MyNetworkGameManager.instance.otherHand)
        {
            if (!MyNetworkGameManager.instance.Player2MustCapture)
                MyNetworkGameManager.instance.hand = MyNetworkGameManager.instance.masterHand;

            else
                MyNetworkGameManager.instance.hand = MyNetworkGameManager.instance.otherHand;
        }
    }



    /// <summary>
    /// Decides whether target may be acted on now and records the reason for a refusal in a manager
    /// flag. A null piece, a piece with no parent or a prisoner is always refused. During a pending
    /// capture, a piece in a mill is protected unless AllPiecesAreInMills is true for its name, and
    /// a piece still on a starting plane cannot be taken. Otherwise, when the player cannot move on
    /// the board, only pieces off Position squares qualify; when the player can, the piece needs at
    /// least one empty neighbouring position.
    /// </summary>
    public bool moveable (GameObject target)
    {
        if (!target)
            return false;

        if (!target.transform.parent)
            return false;

        if (target.transform.parent.tag == "Player2Prison" || target.transform.parent.tag == "Player1Prison")
        {
            Debug.Log("cette pièce est Prisonnière");
            MyNetworkGameManager.instance.prison = true;
            return false;
        }

        if (MyNetworkGameManager.instance.Player1MustCapture || MyNetworkGameManager.instance.Player2MustCapture)
        {
            if (!MyNetworkGameManager.instance.AllPiecesAreInMills(target.name))
            {
                if (MyNetworkGameManager.instance.Mill(target.transform.parent.gameObject))
                {
                    Debug.Log("cette pièce ne peut être capturée");
                    MyNetworkGameManager.instance.mill = true;
                    return false;

                }
            }

            // Checked after the mill rule, so badCapture is raised only when the mill test did not
            // refuse the piece first.
            if (target.transform.parent.tag == "StartingPlane")
            {
                MyNetworkGameManager.instance.badCapture = true;
                return false;
            }

            return true;
        }

        else
        {
            // In this state only pieces whose parent is not tagged Position are allowed, such as
            // pieces still on starting planes.
            if (!MyNetworkGameManager.instance.PlayerCanMoveOnTheBoard())
            {
                if (target.transform.parent.tag == "Position")
                {
                    MyNetworkGameManager.instance.playerCannotMoveOnTheBoard = true;
                    return false;
                }

                else
                    return true;
            }
            // Exists is false for an empty neighbour list. Example: three neighbours that all hold
            // items give false; a single empty neighbour gives true.
            if (MyNetworkGameManager.instance.NeighboursOfPosition(target.transform.parent.gameObject).Exists(x => !x.GetComponent<MyNetworkPlane>().item))
                return true;

            else
                return false;
        }
    }


    /// <summary>
    /// Same viewID search as GetTargetWithID, but over the Position-tagged objects. Returns null if
    /// none matches.
    /// </summary>
    GameObject GetPositionWithPos(int pos)
    {
        GameObject Target = null;



        GameObject[] possibleTargets = GameObject.FindGameObjectsWithTag("Position");

        foreach (GameObject o in possibleTargets)
        {

            if (o.GetComponent<MyNetworkPlane>().photonView.viewID == pos)
            {
                Target = o;
                break;
            }
        }

        return Target;
    }

    /// <summary>
    /// Checks one line of three positions, given as viewIDs, after a move by player, which is a
    /// hand value. Only when all three hold pieces with the same name, and that name belongs to the
    /// moving side (PieceForPlayer1 with masterHand, PieceForPlayer2 with otherHand), does it raise
    /// that side's capture flag and mark the opponent's shootable pieces. An incomplete line
    /// changes nothing.
    /// </summary>
    public void ManageMil(int player, int i1, int i2, int i3)
    {

        GameObject P1;
        GameObject P2;
        GameObject P3;


        GameObject PositionToCheck1 = GetPositionWithPos(i1);
        GameObject PositionToCheck2 = GetPositionWithPos(i2);
        GameObject PositionToCheck3 = GetPositionWithPos(i3);

        P1 = PositionToCheck1.GetComponent<MyNetworkPlane>().item;
        P2 = PositionToCheck2.GetComponent<MyNetworkPlane>().item;
        P3 = PositionToCheck3.GetComponent<MyNetworkPlane>().item;

        // Unity's bool conversion of an Object also treats a destroyed piece as missing.
        if (P1 && P2 && P3)
        {
            Debug.Log("PREMIERE CONDITION RESPECTEE");
            // Pieces are matched by GameObject name, so each side's pieces must keep the exact
            // names PieceForPlayer1 and PieceForPlayer2.
            if (PositionToCheck1.GetComponent<MyNetworkPlane>().item.name == PositionToCheck3.GetComponent<MyNetworkPlane>().item.name & PositionToCheck1.GetComponent<MyNetworkPlane>().item.name == PositionToCheck2.GetComponent<MyNetworkPlane>().item.name && PositionToCheck2.GetComponent<MyNetworkPlane>().item.name == PositionToCheck3.GetComponent<MyNetworkPlane>().item.name)
            {

         

                Debug.Log("DEUXIEME CONDITION RESPECTEE CONDITION RESPECTEE");
                Debug.Log(PositionToCheck1.name + "  " + PositionToCheck2.name + "  " + PositionToCheck3.name);
                Debug.Log("VOICI LE PLAYER CONCERNE PAR LE TRIO   " + player);



                if (player == MyNetworkGameManager.instance.masterHand && PositionToCheck1.GetComponent<MyNetworkPlane>().item.name == "PieceForPlayer1")
                {
                    MyNetworkGameManager.instance.Player1MustCapture = true;
                    // The bonus applies only when the arrival square completes more than one mill.
                    // This runs once for each of those mills, each adding PointsToAdd / 2, so two
                    // mills give 10 / 2 * 2 = 10. Integer division drops halves, so a PointsToAdd
                    // of 15 gives 7 per mill.
                    if (MyNetworkGameManager.instance.NBMill(MyNetworkPlane.arrivee) > 1)
                    {
                        Debug.Log("NOMBRE DE TRIOS FORMES  " + MyNetworkGameManager.instance.NBMill(MyNetworkPlane.arrivee));
                        UpdateScore(1, PointsToAdd / 2);
                        SaveHighScore();
                    }

                    // shootablePieces returns positions, and the piece on each one is painted
                    // Rouge. OnClick accepts Rouge as a capture target, and CaptureRpc resets it
                    // afterwards.
                    ListeDesPionsShootable = MyNetworkGameManager.instance.shootablePieces("PieceForPlayer2");
                    foreach (GameObject o in ListeDesPionsShootable)
                    {
                        Material Mat = Resources.Load("Rouge", typeof(Material)) as Material;
                        o.GetComponent<MyNetworkPlane>().item.GetComponent<Renderer>().sharedMaterial = Mat;
                    }

                    Debug.Log("PLAYER 1 DOIT CAPTURER UNE PIECE ROUGE");
                }


                else if (player == MyNetworkGameManager.instance.otherHand && PositionToCheck1.GetComponent<MyNetworkPlane>().item.name == "PieceForPlayer2")
                {
                    // Mirror for otherHand: player 1's shootable pieces are painted Vert.
                    MyNetworkGameManager.instance.Player2MustCapture = true;
                    if (MyNetworkGameManager.instance.NBMill(MyNetworkPlane.arrivee) > 1)
                    {
                        Debug.Log("NOMBRE DE TRIOS FORMES  " + MyNetworkGameManager.instance.NBMill(MyNetworkPlane.arrivee));
                        UpdateScore(2, PointsToAdd / 2);
                        SaveHighScore();
                    }
                    ListeDesPionsShootable = MyNetworkGameManager.instance.shootablePieces("PieceForPlayer1");
                    foreach (GameObject o in ListeDesPionsShootable)
                    {

                        Material Mat = Resources.Load("Vert", typeof(Material)) as Material;
                        o.GetComponent<MyNetworkPlane>().item.GetComponent<Renderer>().sharedMaterial = Mat;
                    }

                    Debug.Log("PLAYER 2 DOIT CAPTURER UNE PIECE VERTE");
                }

            }


        }

    }


    /// <summary>
    /// Adds Points to player 1's or player 2's score. Any other player number is ignored.
    /// </summary>
    public void UpdateScore(int player, int Points)
    {
        if (player == 1)
            MyNetworkGameManager.instance.Player1Score += Points;

        else if (player == 2)
            MyNetworkGameManager.instance.Player2Score += Points;
    }

    /// <summary>
    /// Returns the piece held by the first of PlayerPieces' first twelve children whose
    /// MyNetworkPlane has an item, or null when none does. The holder needs at least twelve such
    /// children.
    /// </summary>
    GameObject FindACowToMoveFrom(GameObject PlayerPieces)
    {
        GameObject TargetObject = null;
        for (int i = 0; i < 12; i++)
        {
            if (PlayerPieces.transform.GetChild(i).GetComponent<MyNetworkPlane>().item)
            {
                TargetObject = PlayerPieces.transform.GetChild(i).GetComponent<MyNetworkPlane>().item;
                break;
            }
        }
        return TargetObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Update runs on every piece on every client. Each piece first handles pending end-of-game
        // flags, and only pieces owned by this client go on to send moves.
        if (!playersCanPlay) return;

        if (transform.parent)
        {
            transform.SetParent(transform.parent);
        }

   

        // Every piece checks isGameOver1. The first one to see it gives player 2 the
        // remaining-pieces bonus, stores the results and loads the final scene.
        if (t == 0)
        {
            if(MyNetworkGameManager.instance.isGameOver1)
            {
                UpdateScore(2, PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2"));
                SaveHighScore();
                MyNetworkGameManager.bonus2AtEnd = PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2");
                MyNetworkGameManager.highScoreAtEnd = PlayerPrefs.GetInt("Score");
                MyNetworkGameManager.player1scoreAtEnd = MyNetworkGameManager.instance.Player1Score;
                MyNetworkGameManager.player2scoreAtEnd = MyNetworkGameManager.instance.Player2Score;
                MyNetworkGameManager.player1nameAtEnd = MyNetworkGameManager.instance.player1Name;
                MyNetworkGameManager.player2nameAtEnd = MyNetworkGameManager.instance.player2Name;
                Application.LoadLevel("MyNetworkFinalScene");

                t++;
                // Cleared, so that the other pieces' Updates in this frame do not pay the bonus again.
                MyNetworkGameManager.instance.isGameOver1 = false;
            }
        }

        // Same for isGameOver2, with the bonus going to player 1.
        if (t1 == 0)
        {
            if(MyNetworkGameManager.instance.isGameOver2)
            {

                UpdateScore(1, PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1"));
                SaveHighScore();
                MyNetworkGameManager.bonus1AtEnd = PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1");
                MyNetworkGameManager.highScoreAtEnd = PlayerPrefs.GetInt("Score");
                MyNetworkGameManager.player1scoreAtEnd = MyNetworkGameManager.instance.Player1Score;
                MyNetworkGameManager.player2scoreAtEnd = MyNetworkGameManager.instance.Player2Score;
                MyNetworkGameManager.player1nameAtEnd = MyNetworkGameManager.instance.player1Name;
                MyNetworkGameManager.player2nameAtEnd = MyNetworkGameManager.instance.player2Name;
                Application.LoadLevel("MyNetworkFinalScene");
                t1++;
                MyNetworkGameManager.instance.isGameOver2 = false;
            }
        }

        // While Intro.restart is set, each piece's Update disconnects from Photon and loads
        // IntroScene.
        if (Intro.restart)
        {
            PhotonNetwork.Disconnect();
            Application.LoadLevel("IntroScene");
        }


        // Moves are sent only by the client that owns this piece's view, so each client does not
        // send its own copy of the RPC.
        if (!photonView.isMine)
        {
            return;
        }


        // The first owned piece to get here consumes moveAtBegining, and the flag is cleared
        // whether or not a move was sent.
        if (moveAtBegining)
        {
            // -1 means no piece was found in the holder of the side whose turn it is:
            // PiecesForPlayer1 for masterHand, PiecesForPlayer2 otherwise.
            int NotDeletableElement = -1;
            if (MyNetworkGameManager.instance.hand == MyNetworkGameManager.instance.masterHand)
            {
                if (FindACowToMoveFrom(GameObject.Find("PiecesForPlayer1")))
                    NotDeletableElement = FindACowToMoveFrom(GameObject.Find("PiecesForPlayer1")).GetComponent<OnClickRequestOwnership>().photonView.viewID;
            }
            else
            {
                if (FindACowToMoveFrom(GameObject.Find("PiecesForPlayer2")))
                    NotDeletableElement = FindACowToMoveFrom(GameObject.Find("PiecesForPlayer2")).GetComponent<OnClickRequestOwnership>().photonView.viewID;
            }

            if (MyNetworkPlane.Target)
            {
                int nextPosition = MyNetworkPlane.Target.GetComponent<MyNetworkPlane>().photonView.viewID;

                // The move is sent only when both a piece and a destination exist. GiveHandRpc
                // follows it, so the turn changes after MoveRpc on every client.
                if (NotDeletableElement != -1)
                {
                    photonView.RPC("MoveRpc", PhotonTargets.AllBufferedViaServer, NotDeletableElement, nextPosition);
                    MyNetworkPlane.Target = null;
                    Target = null;
                    photonView.RPC("GiveHandRpc", PhotonTargets.AllBufferedViaServer, PhotonNetwork.player.ID);
                }

            }
            moveAtBegining = false;
        }

        else if (MyNetworkPlane.Target)
        {
            Debug.Log(Target.name);
            int id = Target.GetComponent<OnClickRequestOwnership>().photonView.viewID;
            int nextPosition = MyNetworkPlane.Target.GetComponent<MyNetworkPlane>().photonView.viewID;
            photonView.RPC("MoveRpc", PhotonTargets.AllBufferedViaServer, id, nextPosition);
            MyNetworkPlane.Target = null;
            Target = null;
            photonView.RPC("GiveHandRpc", PhotonTargets.AllBufferedViaServer, PhotonNetwork.player.ID);
            // With ViaServer targets, the sender's own MoveRpc also arrives through the server, so
            // this check runs on this client before the move above has been applied here.
            MyNetworkGameManager.instance.checkIfGameOver();
            // gameOver2 or gameOver4 pays player 1, and gameOver1 or gameOver3 pays player 2. Both
            // are checked, on this client only.
            if (MyNetworkGameManager.instance.gameOver2 || MyNetworkGameManager.instance.gameOver4)
            {
                UpdateScore(1, PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1"));
                SaveHighScore();
                MyNetworkGameManager.bonus1AtEnd = PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer1");
                MyNetworkGameManager.highScoreAtEnd = PlayerPrefs.GetInt("Score");
                MyNetworkGameManager.player1scoreAtEnd = MyNetworkGameManager.instance.Player1Score;
                MyNetworkGameManager.player2scoreAtEnd = MyNetworkGameManager.instance.Player2Score;
                MyNetworkGameManager.player1nameAtEnd = MyNetworkGameManager.instance.player1Name;
                MyNetworkGameManager.player2nameAtEnd = MyNetworkGameManager.instance.player2Name;
                Application.LoadLevel("MyNetworkFinalScene");
            }

            if (MyNetworkGameManager.instance.gameOver1 || MyNetworkGameManager.instance.gameOver3)
            {
                UpdateScore(2, PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2"));
                SaveHighScore();
                MyNetworkGameManager.bonus2AtEnd = PointsToAdd * MyNetworkGameManager.instance.NbPiecesRestantes("PieceForPlayer2");
                MyNetworkGameManager.highScoreAtEnd = PlayerPrefs.GetInt("Score");
                MyNetworkGameManager.player1scoreAtEnd = MyNetworkGameManager.instance.Player1Score;
                MyNetworkGameManager.player2scoreAtEnd = MyNetworkGameManager.instance.Player2Score;
                MyNetworkGameManager.player1nameAtEnd = MyNetworkGameManager.instance.player1Name;
                MyNetworkGameManager.player2nameAtEnd = MyNetworkGameManager.instance.player2Name;
                Application.LoadLevel("MyNetworkFinalScene");
            }

        }

    }

}
