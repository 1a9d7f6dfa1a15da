/*
 * Runs on each of the second side's pieces and handles that side's clicks while GameManager.hand
 * is 2. A first click selects a piece and stores its position in verifyclick.intialpos; a second
 * click on a position places or moves it through move. move scores the play by the time since the
 * last one, detects mills, and then either arms a capture or hands the turn to side 1. A capture
 * happens on a later click, when verifyclick.testbouff or Player2MustCapture is set. Score, the
 * side's clock and the selection are static or held in verifyclick, so every piece's instance
 * shares them.
 */
using UnityEngine;

public class Player2 : MonoBehaviour
{
    /// <summary>
    /// Update reloads this from PlayerManager only when it is empty.
    /// </summary>
    public static string playerName = "Your";
    private bool _mouseState;
    public GameObject Target;
    public Camera cam;
    public Vector3 screenSpace;
    public Vector3 offset;
    public Vector3 startedPosition;
    public Transform startedParent;
    public bool mill;
    public bool prison;
    public bool iswastrio;
    public GameObject postrio1;
    public GameObject postrio2;
    public GameObject postrio3;
    public GameObject postrio4;
    /// <summary>
    /// Name of the board position where this piece last stood in a mill; Update compares it with
    /// the clicked target while iswastrio is set.
    /// </summary>
    public string postrio = string.Empty;
    private int nbtour;
    public int indice;
    private int indice1 = -1;
    private int indice2 = -1;
    public int nbdeplacement;
    private int pos;
    public AudioSource source;
    public AudioClip son;
    public AudioSource soncritiq;
    /// <summary>
    /// Seconds since this side's last move or capture, shared by all pieces; move buckets it into
    /// fast, low and late plays.
    /// </summary>
    public static float TimeFromLastPlay;
    /// <summary>
    /// Frame number of the last clock tick, so the shared clock advances only once per frame
    /// however many pieces run Update.
    /// </summary>
    static int clockFrame = -1;
    /// <summary>
    /// The side's total score, shared by every piece; it is copied to PlayerManager after each move
    /// and each frame.
    /// </summary>
    public static int score;
    public static float pointsThisLevel;
    private GameObject obj;
    /// <summary>
    /// Holds the other two positions of a mill while move records them on a piece; it is replaced
    /// by a fresh list after each position.
    /// </summary>
    private System.Collections.Generic.List<GameObject> duo = new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// Collects the reserve slots that are passed to GameManager.isEmpty to tell placing from
    /// moving.
    /// </summary>
    System.Collections.Generic.List<GameObject> gameobj = new System.Collections.Generic.List<GameObject>();
    public static Color MyColor;

    public static bool firstPlay;
    public static float TimeFromStart;

    /// <summary>
    /// Since these fields are static, every piece's Awake writes the same starting values: no
    /// score, the clock at zero, no selection and reserve counters at 0.
    /// </summary>
    void Awake()
    {
        TimeFromLastPlay = 0;
        score = 0;
        pointsThisLevel = 0;
        verifyclick.actualpos = 0;
        verifyclick.actualpos1 = 0;
        verifyclick.intialpos = -1;
    }
    // Use this for initialization
    void Start()
    {
        // Snaps the piece onto its slot and records that slot, so BackToInitialPosition can return
        // it there.
        transform.position = transform.parent.transform.position;
        startedParent = transform.parent;
    }

    /// <summary>
    /// Lifts the pause after temps seconds; callers set isPaused first, so Update ignores input in
    /// the meantime.
    /// </summary>
    System.Collections.IEnumerator stopgame(float temps)
    {
        yield return new WaitForSeconds(temps);
        scriptbutton.isPaused = false;

    }
    // Update is called once per frame
    void Update()
    {
        // No input is read while the game is paused, over (testover is 1) or showing
        // astuceDisplay; the clock below also stops then.
        if (scriptbutton.isPaused || scriptbutton.testover == 1 || GameManager.instance.astuceDisplay) return;

        if (playerName.Equals(string.Empty))
        {
            playerName = PlayerManager.instance.playerName;
        }
        if (GameManager.instance.hand == 2)
        {
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                Target = GetClickedObject(out hit);
                GameObject pion2 = GameObject.Find("PiecesForPlayer2");
                for (int i = 0; i < pion2.transform.childCount; i++) gameobj.Add(pion2.transform.GetChild(i).gameObject);
                // A click that hits no collider does nothing. && binds tighter than ||. Selecting
                // an own piece needs an empty reserve, but a pending capture lets any clicked
                // piece through.
                if (Target != null && (Target.name.Equals("PieceForPlayer2") && GameManager.instance.isEmpty(gameobj) || verifyclick.testbouff == 1 || GameManager.instance.Player2MustCapture))
                {
                    if (verifyclick.testbouff != 1) source.Play();
                    // Pieces sitting in the prisoner slot cannot be selected or captured.
                    if (!Target.transform.parent.name.Equals("CaseForPlayer2Prisoner"))
                    {
                        if (verifyclick.testbouff == 1 || GameManager.instance.Player2MustCapture)
                        {
                            // pionCapture lists the opponent's positions that may be taken. The
                            // capture only goes through when the clicked piece stands on one of
                            // them; those positions then get their normal material back.
                            System.Collections.Generic.List<GameObject> list_case = GameManager.instance.pionCapture("PieceForPlayer1");

                            if (list_case.Exists(x => x == Target.transform.parent.gameObject))
                            {
                                for (int j = 0; j < list_case.Count; j++)
                                {
                                    Material mat1 = Resources.Load("images (16)", typeof(Material)) as Material;
                                    list_case[j].transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = mat1;
                                }

                                soncritiq.Play();
                                GameManager.instance.capture(Target, "PrisonForPlayer2");
                                // A capture is worth the "capture" preference times the level, for
                                // example 10 × 3 = 30 points.
                                score += PlayerPrefs.GetInt("capture") * PlayerManager.instance.level;
                                TimeFromLastPlay = 0;
                                verifyclick.testbouff = -1;
                                GameManager.instance.Player2MustCapture = false;
                                UpdateUI.firstmill += 1;
                                // The capture ends this side's turn. The short pause keeps the
                                // same click from being handled again before control passes.
                                GameManager.instance.hand = 1;
                                GameManager.instance.capturing = 0;
                                scriptbutton.isPaused = true;
                                StartCoroutine(stopgame(0.1f));
                            }
                        }
                        else
                        {
                            // No piece is selected yet, so the clicked piece is only marked red.
                            if (verifyclick.intialpos == -1)
                            {
                                Material mat = Resources.Load("Rouge", typeof(Material)) as Material;
                                Target.GetComponent<Renderer>().sharedMaterial = mat;
                            }
                            else if (Target.transform.parent.name.Equals("DepRouge"))
                            {
                                // Clicking another own piece moves the selection: the old piece
                                // gets its normal material and the new one turns red. Values below
                                // 12 index reserve slots; higher ones index the board, so
                                // intialpos 15 means child 3 of "Game".
                                if (verifyclick.intialpos != Target.transform.parent.gameObject.GetComponent<Plane>().pos)
                                {
                                    if (verifyclick.intialpos < 12)
                                    {
                                        if (GameObject.Find("PiecesForPlayer2").transform.GetChild(verifyclick.intialpos).transform.childCount > 0)
                                        {
                                            obj = GameObject.Find("PiecesForPlayer2").transform.GetChild(verifyclick.intialpos).GetChild(0).gameObject;
                                        }

                                    }
                                    else
                                    {
                                        obj = GameObject.Find("Game").transform.GetChild(verifyclick.intialpos - 12).GetChild(0).gameObject;
                                    }
                                    Material mat2 = Resources.Load("images (17)", typeof(Material)) as Material;
                                    obj.GetComponent<Renderer>().sharedMaterial = mat2;
                                    mat2 = Resources.Load("Rouge", typeof(Material)) as Material;
                                    Target.GetComponent<Renderer>().sharedMaterial = mat2;
                                }

                            }
                            else
                            {
                                if (Target.transform.parent.gameObject.tag.Equals("Position") && verifyclick.intialpos != Target.transform.parent.gameObject.GetComponent<Plane>().pos)
                                {
                                    if (verifyclick.intialpos < 12)
                                    {
                                        if (GameObject.Find("PiecesForPlayer2").transform.GetChild(verifyclick.intialpos).transform.childCount > 0)
                                        {
                                            obj = GameObject.Find("PiecesForPlayer2").transform.GetChild(verifyclick.intialpos).GetChild(0).gameObject;
                                        }
                                    }
                                    else
                                    {
                                        obj = GameObject.Find("Game").transform.GetChild(verifyclick.intialpos - 12).GetChild(0).gameObject;
                                    }
                                    Material mat3 = Resources.Load("images (17)", typeof(Material)) as Material;
                                    obj.GetComponent<Renderer>().sharedMaterial = mat3;
                                    mat3 = Resources.Load("Rouge", typeof(Material)) as Material;
                                    Target.GetComponent<Renderer>().sharedMaterial = mat3;
                                }
                            }
                            // Remembers the selected piece's slot index for the next click on a
                            // position.
                            verifyclick.intialpos = Target.transform.parent.gameObject.GetComponent<Plane>().pos;
                        }
                    }
                }
                else if (Target != null && Target.tag.Equals("Position"))
                {
                    source.Play();
                    // A piece is already selected, so this click chooses where it goes.
                    if (verifyclick.intialpos != -1)
                    {
                        if (verifyclick.intialpos < 12)
                        {
                            obj = GameObject.Find("PiecesForPlayer2").transform.GetChild(verifyclick.intialpos).GetChild(0).gameObject;

                        }
                        else
                        {
                            obj = GameObject.Find("Game").transform.GetChild(verifyclick.intialpos - 12).GetChild(0).gameObject;
                        }

                        GameObject reserve = GameObject.Find("PiecesForPlayer2");
                        for (int i = 0; i < reserve.transform.childCount; i++) gameobj.Add(reserve.transform.GetChild(i).gameObject);
                        // While the reserve still has pieces, only reserve selections (index below
                        // 12) move, and any position is accepted. Once the reserve is empty, the
                        // target must be a neighbour of the piece's current position.
                        if (!GameManager.instance.isEmpty(gameobj))
                        {
                            if (verifyclick.intialpos < 12)
                            {
                                move(obj, Target);

                                Material mat5 = Resources.Load("images (17)", typeof(Material)) as Material;
                                Target.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = mat5;
                            }

                        }
                        else if (GameManager.instance.NeighboursOfPosition(obj.transform.parent.gameObject).Exists(x => x == Target))
                        {
                            // A piece that was in a mill may not go back to its old mill position.
                            // The move is allowed when the piece was not in a mill, has moved at
                            // least twice since, targets another position, or when
                            // getifisonlyfree, testvoisin or testvoisin1 allow it.
                            if (!obj.GetComponent<Player2>().iswastrio || obj.GetComponent<Player2>().nbdeplacement >= 2 ||
                                (obj.GetComponent<Player2>().iswastrio && Target.name.ToString() != obj.GetComponent<Player2>().postrio ||
                                GameManager.instance.getifisonlyfree(obj.transform.parent.name.ToString(), "PieceForPlayer2") == 1 ||
                                testvoisin(obj) == 0 ||
                                testvoisin1(obj) == 0)
                                )
                            {

                                // After two moves, the mill memory is dropped so the piece moves
                                // freely again.
                                if (obj.GetComponent<Player2>().iswastrio && obj.GetComponent<Player2>().nbdeplacement >= 2)
                                {
                                    obj.GetComponent<Player2>().iswastrio = false;
                                    obj.GetComponent<Player2>().postrio = string.Empty;
                                }
                                move(obj, Target);
                                GameManager.instance.setdeplacement("PieceForPlayer2");
                                Material mat5 = Resources.Load("images (17)", typeof(Material)) as Material;
                                Target.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = mat5;
                            }
                        }
                    }
                    else
                    {

                        // With nothing selected, clicking a position places the next reserve
                        // piece, taken in slot order by verifyclick.actualpos. From 0, the first
                        // slot's piece goes, then the counter becomes 1.
                        if (!GameManager.instance.isEmpty(gameobj))
                        {
                            obj = GameObject.Find("PiecesForPlayer2").transform.GetChild(verifyclick.actualpos).GetChild(0).gameObject;
                            move(obj, Target);
                            verifyclick.actualpos++;
                        }
                    }
                }
            }
        }

        // The side's clock since its last move; every cow runs this, so it counts once a frame.
        if (clockFrame != Time.frameCount)
        {
            clockFrame = Time.frameCount;
            TimeFromLastPlay += Time.deltaTime;
        }
        PlayerManager.instance.Player2_Score = score;
        // score / 25 is integer division, so 130 gives 5.
        pointsThisLevel = Mathf.Floor(score / 25);
        PlayerManager.instance.pointsThisLevel2 = pointsThisLevel;
    }

    /// <summary>
    /// Returns 1 only when both remembered mill partners postrio1 and postrio2 exist and both are
    /// still occupied; otherwise it returns 0.
    /// </summary>
    private int testvoisin(GameObject obj)
    {
        int res = 0;
        if (obj.GetComponent<Player2>().postrio1 != null && obj.GetComponent<Player2>().postrio2 != null && obj.GetComponent<Player2>().postrio1.transform.childCount > 0 && obj.GetComponent<Player2>().postrio2.transform.childCount > 0) res = 1;
        return res;
    }

    /// <summary>
    /// Returns 0 only when postrio3 and postrio4 both exist and at least one is empty; if either is
    /// null, it returns 1.
    /// </summary>
    private int testvoisin1(GameObject obj)
    {
        int res = 1;
        if (obj.GetComponent<Player2>().postrio3 != null && obj.GetComponent<Player2>().postrio4 != null)
        {
            if (obj.GetComponent<Player2>().postrio3.transform.childCount > 0 && obj.GetComponent<Player2>().postrio4.transform.childCount > 0) res = 1;
            else res = 0;
        }
        return res;
    }

    /// <summary>
    /// Carries out a placement or move. It clears the selection, records the start and end
    /// positions for Plane, reparents the piece and highlights it. It then adds time and mill
    /// points and decides between capture mode and passing the turn.
    /// </summary>
    void move(GameObject movedItem, GameObject nextPosition)
    {

        verifyclick.intialpos = -1;
        Plane.depart = movedItem.transform.parent.gameObject;
        Plane.arrivee = nextPosition.transform.gameObject;
        movedItem.transform.SetParent(nextPosition.transform);
        movedItem.transform.position = nextPosition.transform.position;
        HighlightOwnedGameObj.highlight = true;
        HighlightOwnedGameObj.objectToHightLight = movedItem;
        // The first move of the game stamps TimeFromStart once.
        if (!firstPlay)
        {
            firstPlay = true;
            TimeFromStart = Time.realtimeSinceStartup;
        }
        // Points depend on the time since the last play: under 10 s gives fastMove, under 60 s
        // gives lowMove, and later gives lateMove, each times the level. At 25 s, with lowMove 5
        // and level 2, that is +10.
        if (TimeFromLastPlay < 10f)
        {
            score += PlayerPrefs.GetInt("fastMove") * PlayerManager.instance.level;
            UpdateUI.fastMove2 = true;
        }
        else if (TimeFromLastPlay < 60f)
        {
            score += PlayerPrefs.GetInt("lowMove") * PlayerManager.instance.level;
            UpdateUI.lowMove2 = true;
        }
        else
        {

            score += PlayerPrefs.GetInt("lateMove") * PlayerManager.instance.level;
            UpdateUI.lateMove2 = true;
        }
        if (GameManager.instance.Mill(Plane.arrivee))
        {
            int trio = GameManager.instance.NBMill(Plane.arrivee);
            // Only mills beyond the first earn a bonus: with NBMill 3, trioBonus 5 and level 2,
            // the bonus is (3-1)×5×2 = 20.
            if (trio > 1)
            {
                score += (trio - 1) * PlayerPrefs.GetInt("trioBonus") * PlayerManager.instance.level;
                UpdateUI.nb2 = (trio - 1) * PlayerPrefs.GetInt("trioBonus") * PlayerManager.instance.level;
                UpdateUI.bonusTrio2 = true;
            }
        }

        PlayerManager.instance.Player2_Score = score;

        // Restarts the shared clock for the next play.
        TimeFromLastPlay = 0f;
        if (GameManager.instance.ManageMilWithFlag(2) == 1) // la joueur 2 a gagné le point
        {
            nbtour = 0;
            GameObject grille = GameObject.Find("Game");

            // Marks every own piece now in a mill on the 24 board positions: it sets iswastrio,
            // resets nbdeplacement and records where the mill was. Update later reads these fields
            // to limit moving back.
            for (int i = 0; i < 24; i++)
            {
                if (grille.transform.GetChild(i).transform.childCount > 0 && grille.transform.GetChild(i).transform.GetChild(0).name.Equals("PieceForPlayer2"))
                {
                    if (GameManager.instance.Mill(grille.transform.GetChild(i).gameObject))
                    {
                        // For the piece just placed on arrivee from a finished reserve with no
                        // moves yet, the old partners are copied into postrio3 and postrio4
                        // instead of recording postrio.
                        if (verifyclick.actualpos >= 12 && Plane.arrivee == grille.transform.GetChild(i).gameObject && grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().nbdeplacement == 0)
                        {
                            grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().postrio3 = grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().postrio1;
                            grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().postrio4 = grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().postrio2;
                        }
                        else
                        {
                            grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().postrio = grille.transform.GetChild(i).gameObject.name;
                        }
                        grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().iswastrio = true;
                        grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().nbdeplacement = 0;
                        // When this position is in GameManager.listrio2, the other two positions
                        // of that mill become this piece's postrio1 and postrio2.
                        if (GameManager.listrio2.Exists(x => x == grille.transform.GetChild(i).gameObject))
                        {
                            foreach (GameObject obj in GameManager.listrio2)
                            {
                                if (obj != grille.transform.GetChild(i).gameObject)
                                {
                                    duo.Add(obj);
                                }
                            }
                            grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().postrio1 = duo[0];
                            grille.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().postrio2 = duo[1];
                        }
                        duo = null;
                        duo = new System.Collections.Generic.List<GameObject>();
                    }
                }
            }
            // Capturable opponent pieces turn red. Setting testbouff to 1 and Player2MustCapture
            // sends the next click in Update down the capture branch, and listrio2 is emptied for
            // the next mill.
            System.Collections.Generic.List<GameObject> list_case = GameManager.instance.pionCapture("PieceForPlayer1");

            for (int j = 0; j < list_case.Count; j++)
            {
                Material mat = Resources.Load("Rouge", typeof(Material)) as Material;
                list_case[j].transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = mat;
            }

            GameManager.instance.capturing = 2;
            verifyclick.testbouff = 1;
            GameManager.instance.Player2MustCapture = true;
            GameManager.listrio2 = null;
            GameManager.listrio2 = new System.Collections.Generic.List<GameObject>();
        }

        else
        {
            // No mill was formed, so the turn passes to side 1.
            GameManager.instance.capturing = 0;
            GameManager.instance.hand = 1;
        }

        // When neither side can move and no capture is pending, SetTwoSpacesFree runs through
        // Invoking, with NBCM set only while it runs.
        if (GameManager.instance.NobodyCanMove() && verifyclick.testbouff != 1)
        {
            GameManager.instance.NBCM = true;
            Invoking();
            // Both sides now capture; the pause keeps this click from being read as the other
            // side's capture in the same frame.
            scriptbutton.isPaused = true;
            StartCoroutine(stopgame(0.1f));
        }
        else GameManager.instance.checkIfGameOver();
    }

    /// <summary>
    /// Calls SetTwoSpacesFree, then clears NBCM.
    /// </summary>
    public void Invoking()
    {
        GameManager.instance.SetTwoSpacesFree();
        GameManager.instance.NBCM = false;
    }

    /// <summary>
    /// Starts a drag only when the mouse was just pressed on the current Target. The mill flag
    /// blocks the drag when pieces on the board cannot move, when the piece is protected in a mill
    /// during a capture, or when an unplaced piece is chosen as a capture. The prison flag blocks
    /// it for a piece in side 1's prison. Only an unblocked drag stores the screen depth and grab
    /// offset.
    /// </summary>
    void OnBeginDrag()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mill = false;
            prison = false;
            startedPosition = transform.position;
            RaycastHit hit;
            if (Target == GetClickedObject(out hit))
            {
                if (!GameManager.instance.PlayerCanMoveOnTheBoard() && !GameManager.instance.Player1MustCapture && !GameManager.instance.Player2MustCapture)
                {
                    if (startedParent.tag == "Position")
                    {
                        mill = true;
                        GameManager.instance.playerCannotMoveOnTheBoard = true;
                    }
                }
                else if (GameManager.instance.Player1MustCapture || GameManager.instance.Player2MustCapture)
                {
                    if (GameManager.instance.Player1MustCapture) GameManager.instance.capturing = 1;
                    if (GameManager.instance.Player2MustCapture) GameManager.instance.capturing = 2;
                    // A piece in a mill cannot be taken unless all pieces of that name are in
                    // mills, so the piece goes back to its start.
                    if (!GameManager.instance.AllPiecesAreInMills(Target.name) && GameManager.instance.Mill(startedParent.gameObject))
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

                if (startedParent.tag == "Player1Prison")
                {
                    prison = true;
                    GameManager.instance.prison = true;
                }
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
    /// On release, the drag ends and the collider becomes a trigger; capturing resets to 0 even
    /// without a release.
    /// </summary>
    void OnEndDrag()
    {
        if (Input.GetMouseButtonUp(0))
        {
            _mouseState = false;
            GetComponent<BoxCollider>().isTrigger = true;
        }
        GameManager.instance.capturing = 0;
    }

    /// <summary>
    /// While dragging, Target follows the mouse with the grab offset and stays at height 0.45.
    /// </summary>
    void OnDrop()
    {
        if (_mouseState)
        {
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
            Target.transform.position = curPosition;
            Target.transform.position = new Vector3(curPosition.x, 0.45f, curPosition.z);
        }
    }

    /// <summary>
    /// Casts a ray from cam through the mouse and returns the first collider hit, or null. No
    /// maximum distance is passed, so scaling the direction by 10 does not limit its reach.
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
    /// Makes the collider solid again and returns the piece to its start when it lands on the main
    /// board, a cube, or a Plane whose badMovement is set.
    /// </summary>
    void ManageBadMovement(Collider other)
    {
        GetComponent<BoxCollider>().isTrigger = false;
        if (other.tag == "mainboard")
        {
            BackToInitialPosition();
        }
        else if (other.tag == "cube")
        {
            BackToInitialPosition();
        }
        else if (other.gameObject.GetComponent<Plane>().badMovement)
        {
            BackToInitialPosition();
        }
    }

    /// <summary>
    /// Restores both the position and the parent, so the piece also rejoins its old slot in the
    /// hierarchy.
    /// </summary>
    void BackToInitialPosition()
    {
        transform.position = startedPosition;
        transform.parent = startedParent;
    }


}
