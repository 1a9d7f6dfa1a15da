/*
 * Drives one of player 1's pieces on a nine-men's-morris style board, which the code calls a
 * "cow". Each Update, while it is player 1's turn, a click is turned into one of three actions. A
 * pending capture takes an opponent piece. A click on one of player 1's own pieces selects it. A
 * click on an empty position places the next reserve piece or moves the selected piece. move()
 * then reparents the piece, scores the move and checks for a new mill, which either starts a
 * capture or passes the turn to player 2. Selection and phase live in verifyclick and GameManager
 * statics, and score and the move clock are static fields shared by every instance.
 */
using ExitGames.Client.Photon;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player1 : MonoBehaviour
{

    /// <summary>
    /// Name of the board position where this piece last stood inside a mill; moving back onto that
    /// position is refused under the conditions checked in Update.
    /// </summary>
    public string postrio = "";
    private bool _mouseState;
    public GameObject Target;
    public Camera cam;
    public Vector3 screenSpace;
    public Vector3 offset;
    public Vector3 startedPosition;
    public Transform startedParent;
    /// <summary>
    /// Set by OnBeginDrag when a drag must not start; prison does the same for pieces sitting in
    /// player 2's prison.
    /// </summary>
    public bool mill;
    /// <summary>
    /// iswastrio marks a piece that was part of a mill, and nbdeplacement is reset to 0 when that
    /// happens; at 2 or more the mill record is dropped on the next move.
    /// </summary>
    public bool iswastrio;
    public int nbdeplacement;
    /// <summary>
    /// postrio1 and postrio2 are the two other positions of the mill this piece formed; postrio3
    /// and postrio4 keep an earlier pair when a fresh mill is formed by a piece that has not moved
    /// since.
    /// </summary>
    public GameObject postrio1;
    public GameObject postrio2;
    public GameObject postrio3;
    public GameObject postrio4;
    int indice1;
    int indice2;
    public int indice;
    public bool prison;
    /// <summary>
    /// Scratch list for the two mill partners; move() replaces it with a new list after each use.
    /// </summary>
    List<GameObject> duo = new List<GameObject>();

    public AudioSource source;
    public AudioClip son;

    public AudioSource soncritiq;

    /// <summary>
    /// Seconds since player 1's last scored move, shared by all pieces of the side; move() resets
    /// it and it picks the fast, low or late move bonus.
    /// </summary>
    public static float TimeFromLastPlay = 0;
    /// <summary>
    /// Frame stamp so only the first Player1 instance to run Update in a frame advances the clock.
    /// </summary>
    static int clockFrame = -1;
    public static int score = 0;

    /// <summary>
    /// Whole 25-point steps of score, pushed to PlayerManager each frame.
    /// </summary>
    public static float pointsThisLevel = 0;


    public static string playerName = "";

    /// <summary>
    /// Reserve slots of PiecesForPlayer1; the click handlers append to it and nothing here clears
    /// it.
    /// </summary>
    List<GameObject> gameobj = new List<GameObject>();

    /// <summary>
    /// Piece last looked up from verifyclick.intialpos1, shared between the selection and move
    /// branches.
    /// </summary>
    GameObject obj;

    /// <summary>
    /// Becomes true on the first move of any player-1 piece; TimeFromStart then holds
    /// realtimeSinceStartup from that moment.
    /// </summary>
    public static bool firstPlay = false;

    public static float TimeFromStart;

    public static Color MyColor;


    /// <summary>
    /// Every piece runs this, so the shared statics are reset once per instance to the same
    /// starting values; verifyclick.intialpos1 = -1 means no piece is selected.
    /// </summary>
    private void Awake()
    {
        TimeFromLastPlay = 0;
        score = 0;
        pointsThisLevel = 0;
        playerName = PlayerManager.instance.playerName;

        verifyclick.actualpos = 0;
        verifyclick.actualpos1 = 0;

        verifyclick.intialpos1 = -1;

    }
    void Start()
    {
        // Snaps the piece onto its parent slot and remembers that slot for BackToInitialPosition.
        transform.position = transform.parent.transform.position;
        startedParent = transform.parent;

    }

    /// <summary>
    /// Lifts the pause set after a capture or a no-move reset once temps seconds have passed, so
    /// the click that caused it is not handled again.
    /// </summary>
    IEnumerator stopgame(float temps)
    {
        yield return new WaitForSeconds(temps);
        scriptbutton.isPaused = false;
    }


    void Update()
    {

        // No input or clock while paused, after the game is over (testover == 1) or while a hint
        // is shown.
        if (scriptbutton.isPaused || scriptbutton.testover == 1 || GameManager.instance.astuceDisplay)
        {
            return;
        }

        if (GameManager.instance.hand == 1 && Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Target = GetClickedObject(out hit);

            // Reserve slots are re-read on every click, so isEmpty sees whether player 1 still has
            // pieces to place.
            GameObject game = GameObject.Find("PiecesForPlayer1");
            for (int i = 0; i < game.transform.childCount; i++)
            {
                gameobj.Add(game.transform.GetChild(i).gameObject);
            }

            // A click that hits no collider does nothing. The && binds tighter than ||, so a
            // pending capture (testbouff == 1 or Player1MustCapture) enters this branch whatever
            // was clicked; otherwise it needs one of our pieces and isEmpty(gameobj) to hold.
            if (Target != null && (Target.name.Equals("PieceForPlayer1") && GameManager.instance.isEmpty(gameobj) || verifyclick.testbouff == 1 || GameManager.instance.Player1MustCapture))
            {
                // During a pending capture the selection sound is skipped; the capture plays
                // soncritiq instead.
                if (verifyclick.testbouff != 1)
                {
                    source.Play();
                }

                // Pieces already held as prisoners can be neither selected nor captured.
                if (!Target.transform.parent.name.Equals("CaseForPlayer1Prisoner"))
                {
                    if (verifyclick.testbouff == 1 || GameManager.instance.Player1MustCapture)
                    {
                        // Only a player-2 piece listed by pionCapture can be taken; a click
                        // elsewhere leaves the capture pending.
                        List<GameObject> obj = GameManager.instance.pionCapture("PieceForPlayer2");
                        if (obj.Exists(x => x == Target.transform.parent.gameObject))
                        {
                            for (int i = 0; i < obj.Count; i++)
                            {
                                // Every candidate loses its capture highlight, not only the piece
                                // that was taken.
                                Material material = Resources.Load("images (17)", typeof(Material)) as Material;
                                obj[i].transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = material;
                            }

                            soncritiq.Play();
                            GameManager.instance.capture(Target, "PrisonForPlayer1");

                            if (!GameManager.instance.machinepaying)
                            {
                                // Only a human move scores, at capture × level; for example
                                // capture 10 at level 2 gives 20 points.
                                score += PlayerPrefs.GetInt("capture") * PlayerManager.instance.level;

                                TimeFromLastPlay = 0f;
                            }

                            // Turn passes to player 2, and the capture flags are cleared on both
                            // GameManager and verifyclick (testbouff = -1).
                            GameManager.instance.hand = 2;
                            GameManager.instance.Player1MustCapture = false;
                            UpdateUI.firstmill += 1;

                            GameManager.instance.capturing = 0;
                            verifyclick.testbouff = -1;
                            scriptbutton.isPaused = true;
                            StartCoroutine(stopgame(0.1f));
                        }
                    }

                    else
                    {
                        // With no previous selection, the clicked piece is simply highlighted
                        // green.
                        if (verifyclick.intialpos1 == -1)
                        {
                            Material material = Resources.Load("Vert", typeof(Material)) as Material;
                            Target.GetComponent<Renderer>().sharedMaterial = material;
                        }

                        else
                        {
                            if (Target.transform.parent.name.Equals("DepVert"))
                            {
                                // Plane.pos encodes the slot: 0–11 are reserve slots in
                                // PiecesForPlayer1, and 12 and up are board positions, child pos −
                                // 12 of Game; for example pos 15 is board child 3.
                                if (verifyclick.intialpos1 != Target.transform.parent.gameObject.GetComponent<Plane>().pos)
                                {
                                    if (verifyclick.intialpos1 < 12)
                                    {
                                        // An empty reserve slot leaves obj as the piece found on
                                        // an earlier click.
                                        if (GameObject.Find("PiecesForPlayer1").transform.GetChild(verifyclick.intialpos1).transform.childCount > 0)
                                        {
                                            obj = GameObject.Find("PiecesForPlayer1").transform.GetChild(verifyclick.intialpos1).GetChild(0).gameObject;
                                        }
                                    }
                                    else
                                    {
                                        obj = GameObject.Find("Game").transform.GetChild(verifyclick.intialpos1 - 12).GetChild(0).gameObject;
                                    }

                                    // Clicking a different piece restores the old selection's
                                    // normal material before the new one turns green.
                                    Material material = Resources.Load("images (16)", typeof(Material)) as Material;
                                    obj.GetComponent<Renderer>().sharedMaterial = material;
                                    material = Resources.Load("Vert", typeof(Material)) as Material;
                                    Target.GetComponent<Renderer>().sharedMaterial = material;


                                }
                            }

                            else if (Target.transform.parent.gameObject.tag.Equals("Position"))
                            {

                                // Same as the DepVert case, for pieces already standing on a board
                                // position.
                                if (verifyclick.intialpos1 != Target.transform.parent.gameObject.GetComponent<Plane>().pos)
                                {
                                    if (verifyclick.intialpos1 < 12)
                                    {
                                        if (GameObject.Find("PiecesForPlayer1").transform.GetChild(verifyclick.intialpos1).transform.childCount > 0)
                                        {
                                            obj = GameObject.Find("PiecesForPlayer1").transform.GetChild(verifyclick.intialpos1).GetChild(0).gameObject;
                                        }
                                    }
                                    else
                                    {
                                        obj = GameObject.Find("Game").transform.GetChild(verifyclick.intialpos1 - 12).GetChild(0).gameObject;
                                    }

                                    Material material = Resources.Load("images (16)", typeof(Material)) as Material;
                                    obj.GetComponent<Renderer>().sharedMaterial = material;
                                    material = Resources.Load("Vert", typeof(Material)) as Material;
                                    Target.GetComponent<Renderer>().sharedMaterial = material;

                                }
                            }
                        }

                        // The clicked piece's slot becomes the selection that a later click on an
                        // empty position acts on.
                        verifyclick.intialpos1 = Target.transform.parent.gameObject.GetComponent<Plane>().pos;
                    }

                }
            }
            else if (Target != null && Target.tag.Equals("Position"))
            {
                source.Play();
                // With a selection, the selected piece is moved; without one, the next reserve
                // piece is placed.
                if (verifyclick.intialpos1 != -1)
                {
                    if (verifyclick.intialpos1 < 12)
                    {
                        obj = GameObject.Find("PiecesForPlayer1").transform.GetChild(verifyclick.intialpos1).GetChild(0).gameObject;
                    }
                    else
                    {
                        obj = GameObject.Find("Game").transform.GetChild(verifyclick.intialpos1 - 12).GetChild(0).gameObject;
                    }
                    GameObject reserve = GameObject.Find("PiecesForPlayer1");
                    for (int i = 0; i < reserve.transform.childCount; i++)
                    {
                        gameobj.Add(reserve.transform.GetChild(i).gameObject);
                    }

                    // Placement phase: while reserve pieces remain, only a piece taken from the
                    // reserve (pos < 12) may go, and it may go to any clicked position.
                    if (!GameManager.instance.isEmpty(gameobj))
                    {
                        if (verifyclick.intialpos1 < 12)
                        {
                            move(obj, Target);
                            Material material = Resources.Load("images (16)", typeof(Material)) as Material;
                            Target.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = material;
                        }
                    }

                    else if (GameManager.instance.NeighboursOfPosition(obj.transform.parent.gameObject).Exists(x => x == Target))
                    {
                        // Moving phase: the target must neighbour the piece's square. A move onto
                        // postrio is refused only while all of these hold: iswastrio,
                        // nbdeplacement < 2, getifisonlyfree != 1, testvoisin == 1 and testvoisin1
                        // == 1.
                        if (!obj.GetComponent<Player1>().iswastrio || obj.GetComponent<Player1>().nbdeplacement >= 2 || (obj.GetComponent<Player1>().iswastrio && Target.name.ToString() != obj.GetComponent<Player1>().postrio || GameManager.instance.getifisonlyfree(obj.transform.parent.name.ToString(), "PieceForPlayer1") == 1 || testvoisin(obj) == 0 || testvoisin1(obj) == 0))
                        {
                            // After two moves the mill record is cleared so the piece may return
                            // freely.
                            if (obj.GetComponent<Player1>().iswastrio && obj.GetComponent<Player1>().nbdeplacement >= 2)
                            {
                                obj.GetComponent<Player1>().iswastrio = false;
                                obj.GetComponent<Player1>().postrio = "";
                            }

                            move(obj, Target);
                            GameManager.instance.setdeplacement1("PieceForPlayer1");
                            Material material = Resources.Load("images (16)", typeof(Material)) as Material;
                            Target.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = material;
                        }
                    }



                }

                else if (!GameManager.instance.isEmpty(gameobj))
                {
                    // With nothing selected, reserve slots are used in order, and actualpos1
                    // counts how many have been placed.
                    obj = GameObject.Find("PiecesForPlayer1").transform.GetChild(verifyclick.actualpos1).GetChild(0).gameObject;

                    move(obj, Target);
                    verifyclick.actualpos1++;


                }


            }
        }

        // The side's clock since its last move; every cow runs this, so it counts once a frame.
        if (clockFrame != Time.frameCount)
        {
            clockFrame = Time.frameCount;
            TimeFromLastPlay += Time.deltaTime;
        }

        PlayerManager.instance.Player1_Score = score;



        // score is an int, so score / 25 is already whole; for example 60 / 25 = 2, giving 2.
        pointsThisLevel = Mathf.Floor(score / 25);

        PlayerManager.instance.pointsThisLevel1 = pointsThisLevel;



    }

    /// <summary>
    /// Returns 1 only when both recorded mill partners exist and are both occupied, meaning the old
    /// mill could re-form; otherwise it returns 0.
    /// </summary>
    private int testvoisin(GameObject obj)
    {
        int test = 0;
        if (obj.GetComponent<Player1>().postrio1 != null)
        {
            if (obj.GetComponent<Player1>().postrio2 != null)
            {
                if (obj.GetComponent<Player1>().postrio1.transform.childCount > 0 && obj.GetComponent<Player1>().postrio2.transform.childCount > 0)
                {
                    test = 1;
                }
            }

        }

        return test;
    }


    /// <summary>
    /// Returns 0 only when both older partners postrio3 and postrio4 are set and at least one is
    /// empty; unset partners give 1.
    /// </summary>
    private int testvoisin1(GameObject obj)
    {
        int test = 1;
        if ((obj.GetComponent<Player1>().postrio3 != null))
        {
            if ((obj.GetComponent<Player1>().postrio4 != null))
            {
                if (obj.GetComponent<Player1>().postrio3.transform.childCount > 0 && obj.GetComponent<Player1>().postrio4.transform.childCount > 0)
                {
                    test = 1;
                }
                else
                {
                    test = 0;
                }
            }

        }

        return test;
    }

    /// <summary>
    /// Applies a placement or move that Update has already validated, then settles the turn. The
    /// order is: clear the selection, reparent, score, run mill bookkeeping, then either start a
    /// capture or hand over the turn, and finally check for a blocked board or game over.
    /// </summary>
    private void move(GameObject movedItem, GameObject nextPosition)
    {
        verifyclick.intialpos1 = -1;

        // Plane.depart and Plane.arrivee record this move for code outside this class; arrivee is
        // also the square used in the mill checks below.
        Plane.depart = movedItem.transform.parent.gameObject;
        Plane.arrivee = nextPosition.transform.gameObject;

        movedItem.transform.SetParent(nextPosition.transform);

        movedItem.transform.position = nextPosition.transform.position;

        HighlightOwnedGameObj.highlight = true;
        HighlightOwnedGameObj.objectToHightLight = movedItem;


        if (!firstPlay)
        {
            firstPlay = true;
            TimeFromStart = Time.realtimeSinceStartup;
        }

        if (!GameManager.instance.machinepaying)
        {
            // Speed tiers by seconds since the last move: under 10 gives fastMove, under 60 gives
            // lowMove, anything else gives lateMove, each × level.
            if (TimeFromLastPlay < 10f)
            {
                score += PlayerPrefs.GetInt("fastMove") * PlayerManager.instance.level;

                UpdateUI.fastMove1 = true;
            }

            else if (TimeFromLastPlay < 60f)
            {
                score += PlayerPrefs.GetInt("lowMove") * PlayerManager.instance.level;

                UpdateUI.lowMove1 = true;
            }

            else
            {
                score += PlayerPrefs.GetInt("lateMove") * PlayerManager.instance.level;

                UpdateUI.lateMove1 = true;
            }


            if (GameManager.instance.Mill(Plane.arrivee))
            {
                int n = GameManager.instance.NBMill(Plane.arrivee);

                // Bonus only when the move closes more than one mill; for example n = 2, trioBonus
                // 5, level 3 gives (2 − 1) × 5 × 3 = 15.
                if (n > 1)
                {
                    score += (n - 1) * PlayerPrefs.GetInt("trioBonus") * PlayerManager.instance.level;

                    UpdateUI.nb1 = (n - 1) * PlayerPrefs.GetInt("trioBonus") * PlayerManager.instance.level;
                    UpdateUI.bonusTrio1 = true;
                }
            }

            PlayerManager.instance.Player1_Score = score;
            TimeFromLastPlay = 0f;
        }

        // A result of 1 means player 1 formed a mill, so the turn stays with player 1 until a
        // capture is made.
        if (GameManager.instance.ManageMilWithFlag(1) == 1)
        {
            GameObject grille = GameObject.Find("Game");
            // Every player-1 piece found standing in a mill among the 24 board positions has its
            // mill record refreshed.
            for (int i = 0; i < 24; i++)
            {
                if (grille.transform.GetChild(i).transform.childCount > 0)
                {
                    if (grille.transform.GetChild(i).transform.GetChild(0).name.Equals("PieceForPlayer1"))
                    {
                        if (GameManager.instance.Mill(grille.transform.GetChild(i).gameObject))
                        {
                            // Once all 12 reserve pieces are placed, an unmoved piece on the
                            // arrival square keeps its earlier partners in postrio3/postrio4
                            // before postrio1/postrio2 are overwritten below; otherwise postrio
                            // takes this square's name.
                            if (verifyclick.actualpos1 >= 12 && Plane.arrivee == grille.transform.GetChild(i).gameObject && grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().nbdeplacement == 0)
                            {
                                grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().postrio3 = grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().postrio1;
                                grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().postrio4 = grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().postrio2;
                            }
                            else
                            {
                                grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().postrio = grille.transform.GetChild(i).gameObject.name;

                            }

                            grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().iswastrio = true;

                            grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().nbdeplacement = 0;
                            // GameManager.listrio1 holds the squares of the new mill; the first
                            // two entries other than this square become the partners.
                            if (GameManager.listrio1.Exists(x => x == grille.transform.GetChild(i).gameObject))
                            {
                                foreach (GameObject temp in GameManager.listrio1)
                                {
                                    if (temp != grille.transform.GetChild(i).gameObject)
                                    {
                                        duo.Add(temp);
                                    }
                                }


                                grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().postrio1 = duo[0];
                                grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().postrio2 = duo[1];
                            }

                            duo = null;
                            duo = new List<GameObject>();

                        }
                    }


                }

            }
            // Capturable player-2 pieces turn green, and the flags route player 1's next click
            // into the capture branch of Update.
            List<GameObject> obj = GameManager.instance.pionCapture("PieceForPlayer2");
            for (int i = 0; i < obj.Count; i++)
            {
                Material material = Resources.Load("Vert", typeof(Material)) as Material;
                obj[i].transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = material;
            }
            GameManager.instance.capturing = 1;
            verifyclick.testbouff = 1;
            GameManager.instance.Player1MustCapture = true;

            // The mill list is emptied so the next mill starts from nothing.
            GameManager.listrio1 = null;
            GameManager.listrio1 = new List<GameObject>();


        }
        else
        {
            // No mill: the turn passes to player 2 with no capture.
            GameManager.instance.capturing = 0;
            GameManager.instance.hand = 2;
        }

        // If neither side can move and no capture is pending, two spaces are freed and input
        // pauses briefly; otherwise the game-over check runs.
        if (GameManager.instance.NobodyCanMove() && verifyclick.testbouff != 1)
        {
            GameManager.instance.NBCM = true;
            Invoking();
            // Both sides now capture; the pause keeps this click from being read as the other
            // side's capture in the same frame.
            scriptbutton.isPaused = true;
            StartCoroutine(stopgame(0.1f));
        }
        else
        {
            GameManager.instance.checkIfGameOver();
        }

    }


    /// <summary>
    /// NBCM is raised by the caller and lowered here once SetTwoSpacesFree has run.
    /// </summary>
    public void Invoking()
    {

        GameManager.instance.SetTwoSpacesFree();
        GameManager.instance.NBCM = false;
    }


    /// <summary>
    /// Acts only on the frame the button goes down, and only if the piece under the cursor is still
    /// Target.
    /// </summary>
    void OnBeginDrag()
    {
        if (Input.GetMouseButtonDown(0))
        {


            mill = false;
            prison = false;

            // Drag start position; BackToInitialPosition returns the piece here together with
            // startedParent.
            startedPosition = transform.position;
            RaycastHit hit;
            if (Target == GetClickedObject(out hit))
            {
                // With no legal board move and no capture pending, a piece on a position is
                // blocked and GameManager is told that the player cannot move.
                if (GameManager.instance.PlayerCanMoveOnTheBoard() == false && GameManager.instance.Player1MustCapture == false && GameManager.instance.Player2MustCapture == false)
                {
                    if (startedParent.tag == "Position")
                    {
                        mill = true;
                        GameManager.instance.playerCannotMoveOnTheBoard = true;
                    }
                }
                else if (GameManager.instance.Player1MustCapture || GameManager.instance.Player2MustCapture)
                {
                    // During a capture, a piece standing in a mill is sent back unless all of that
                    // side's pieces are in mills; a reserve piece flags a bad capture.
                    if (!(GameManager.instance.AllPiecesAreInMills(Target.name)) && GameManager.instance.Mill(startedParent.gameObject))
                    {
                        mill = true;
                        GameManager.instance.mill = true;
                        BackToInitialPosition();
                    }

                    else if (startedParent.tag == "StartingPlane")
                    {
                        mill = true;
                        GameManager.instance.badCapture = true;
                    }
                }
                if (startedParent.tag == "Player2Prison")
                {
                    prison = true;
                    GameManager.instance.prison = true;
                }

                // Only an unblocked piece starts dragging; offset keeps the grab point under the
                // cursor at the piece's screen depth.
                if (!mill && !prison)
                {
                    _mouseState = true;
                    screenSpace = Camera.main.WorldToScreenPoint(Target.transform.position);
                    offset = Target.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
                }
            }
        }
    }

    /// <summary>
    /// Releasing the button ends the drag and makes the collider a trigger, so the drop can be
    /// checked by ManageBadMovement.
    /// </summary>
    void OnEndDrag()
    {
        if (Input.GetMouseButtonUp(0))
        {
            _mouseState = false;
            GetComponent<BoxCollider>().isTrigger = true;
        }
    }

    /// <summary>
    /// While dragging, the piece follows the cursor in world space.
    /// </summary>
    void OnDrop()
    {
        if (_mouseState)
        {
            //Keep track of the mouse position
            var curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);

            //Convert the screen mouse position to world point and adjust with offset
            var curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;

            //Update the position of the GameObject with the new value
            Target.transform.position = curPosition;

            // Height is pinned at 0.45, so the piece slides over the board instead of following
            // the cursor's depth.
            Target.transform.position = new Vector3(curPosition.x, 0.45f, curPosition.z);
        }

    }


    /// <summary>
    /// Raycast from cam through the mouse; returns null when no collider is hit, and the out hit is
    /// then left unfilled.
    /// </summary>
    private GameObject GetClickedObject(out RaycastHit hit)
    {
        GameObject target = null;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
        {
            target = hit.collider.gameObject;
        }

        return target;
    }
    /// <summary>
    /// Turns the trigger back off and undoes the drop when it lands on the main board, on a cube,
    /// or on a Plane flagged badMovement.
    /// </summary>
    void ManageBadMovement(Collider other)
    {
        GetComponent<BoxCollider>().isTrigger = false;

        if (other.tag == "mainboard")
            BackToInitialPosition();

        else if (other.tag == "cube")
            BackToInitialPosition();
        else if (other.gameObject.GetComponent<Plane>().badMovement)
            BackToInitialPosition();
    }

    /// <summary>
    /// Restores both position and parent, so the piece ends up back in its original slot in the
    /// hierarchy as well as on screen.
    /// </summary>
    void BackToInitialPosition()
    {
        transform.position = startedPosition;
        transform.parent = startedParent;
    }


}
