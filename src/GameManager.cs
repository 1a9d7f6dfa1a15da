/*
 * Runs one board game of twelve pieces a side on a 24-point board. It picks who starts, tracks
 * whose turn it is, detects completed lines of three and the capture state they trigger, lists the
 * pieces a side may lose, and decides when a game ends: by blockade, by a side falling under three
 * pieces, or by a countdown that runs while a side is down to three. Pieces are child objects:
 * unplaced ones sit in the 12 slots of the PiecesForPlayer1 and PiecesForPlayer2 holders, placed
 * ones under the first 24 children of the Game object, and each point's Plane component exposes
 * its piece through item. A turn ends through GiveHand, which sets hand to 0, and the next Update
 * turns that into the other player's hand. Other scripts reach everything through the static
 * instance, and some shared state lives in statics such as listrio1, listrio2 and testback;
 * leaving the game runs through the exitgamecall notification, which may first post pending values
 * to a web service.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public bool astuceDisplay;
    private int variable;
    /// <summary>
    /// Whose turn it is: 1 or 2 for a player, or 0 for the handover pause after GiveHand until the
    /// next Update picks the next player. Awake starts it at 1 or 2.
    /// </summary>
    public int hand;
    /// <summary>
    /// The player who last gave up the turn. Update reads it while hand is 0: drapeau 1 passes the
    /// turn to 2, and drapeau 2 passes it to 1.
    /// </summary>
    public int drapeau;
    public List<GameObject> Positions;
    /// <summary>
    /// After Start this refers to the same list object as Positions, not a copy, so a change
    /// through either name shows in both. Every lookup of a board point by name searches this list.
    /// </summary>
    public List<GameObject> PositionsTemp;
    /// <summary>
    /// Set by ManageMil when the last move closes a line for that side, and both at once by
    /// SetTwoSpacesFree. While either is set, Update's clocks and checkIfGameOver skip their work.
    /// </summary>
    public bool Player1MustCapture;
    public bool Player2MustCapture;
    public List<GameObject> PiecesForPlayer1;
    public List<GameObject> PiecesForPlayer2;
    private List<GameObject> L;
    public List<GameObject> PiecesForPlayer1Temp;
    public List<GameObject> PiecesForPlayer2Temp;
    /// <summary>
    /// Start loads both countdowns from this value, counted in scaled seconds because Update
    /// subtracts Time.deltaTime.
    /// </summary>
    public float maxTime = 120.0f;
    public float maxTimeRemaining = 180.0f;
    /// <summary>
    /// Backing field of TimeRemainingForV, the clock of the PieceForPlayer1 side; _timeRemaining1
    /// backs TimeRemainingForR for the PieceForPlayer2 side.
    /// </summary>
    public float _timeRemaining;
    public float _timeRemaining1;
    /// <summary>
    /// Raised by Update once the matching side is down to three pieces in the movement phase;
    /// nothing in this class lowers them again.
    /// </summary>
    public bool ThreeGreenPieceLift;
    public bool ThreeRedPieceLift;
    /// <summary>
    /// Snapshots taken by Update while the other side is at three pieces: nbrr holds the
    /// PieceForPlayer2 count and nbrv the PieceForPlayer1 count.
    /// </summary>
    public int nbrr;
    public int nbrv;
    /// <summary>
    /// Set to 2 by ManageMil when player 2 closes a line, and reset to 0 by GiveHand.
    /// </summary>
    public int capturing;
    /// <summary>
    /// Copied from PlayerManager in Awake. When true, a finished game saves only level slot 2.
    /// </summary>
    public bool machinepaying;
    public bool isGameOver;
    /// <summary>
    /// Singleton backing field, claimed by the first Awake or filled lazily by the instance getter.
    /// </summary>
    private static GameManager _instance;
    public static int sizehallo = 2;
    /// <summary>
    /// Point triples of the lines closed by player 1 (listrio1) and player 2 (listrio2), three
    /// entries per line. Being static they outlive this object, and nothing in this class clears
    /// them.
    /// </summary>
    public static List<GameObject> listrio1 = new List<GameObject>();
    public static List<GameObject> listrio2 = new List<GameObject>();
    public bool CaptureAPiece1;
    public bool CaptureAPiece2;
    public bool NBCM;
    public bool mill;
    public bool prison;
    public bool badMovementForCapture;
    public bool badCapture;
    public bool badMovementAtBegining;
    public bool playerCannotMoveOnTheBoard;
    public bool playerCanFly;
    public bool gameOver1;
    public bool gameOver2;
    public bool gameOver3;
    public bool gameOver4;

    private Transform gtransform;
    private Transform g1transform;
    private GameObject g;
    private GameObject g1;
    /// <summary>
    /// Chooses where an exit goes: 1 and 2 each load a named scene, 3 calls
    /// PlayerManager.ChangeLevel, 0 quits, and any other value does nothing. Each branch other than
    /// quitting resets it to 0 before leaving.
    /// </summary>
    public static int testback = 0;
    /// <summary>
    /// Falls back to a scene search when no Awake has claimed the slot yet, and stays null if the
    /// scene has no GameManager.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Plain pass-through to _timeRemaining with no clamping, so the value drops below zero once
    /// Update runs it out.
    /// </summary>
    public float TimeRemainingForV
    {
        set
        {
            _timeRemaining = value;
        }
        get
        {
            return _timeRemaining;
        }
    }
    public float TimeRemainingForR
    {
        set
        {
            _timeRemaining1 = value;
        }
        get
        {
            return _timeRemaining1;
        }
    }
    /// <summary>
    /// Registers for the exit notification, picks the starting player and claims the singleton
    /// slot.
    /// </summary>
    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "exitgamecall");
        // Integer Random.Range excludes its upper bound, so this draws 0 or 1 and each player
        // starts half the time.
        if (Random.Range(0, 2) == 0)
        {
            hand = 2;
        }
        else
        {
            hand = 1;
        }
        isGameOver = false;
        if (_instance == null)
        {
            _instance = this;
        }
        else if (this != _instance)
        {
            // Destroy takes effect only at the end of the frame, so the rest of this Awake still
            // runs on the duplicate and still writes the static values below.
            Destroy(gameObject);
        }
        machinepaying = PlayerManager.machinepaying;
        // A new game starts running, as Replay starts one, whichever way it was reached.
        scriptbutton.testover = 0;
        // Restores normal time scale whatever an earlier scene left, since the countdowns in
        // Update subtract scaled deltaTime.
        Time.timeScale = 1;
    }

    // Use this for initialization
    void Start ()
    {
        // Both board objects must exist under these names: GameObject.Find returns null otherwise,
        // and the transform reads just below would throw.
        g = GameObject.Find("GameBoard");
        g1 = GameObject.Find("roundboard");
        gtransform = g.transform;
        g1transform = g1.transform;
        isGameOver = false;
        // A new game ends with its own end flags, not an earlier game's.
        PlayerManager.instance.gameOver1 = PlayerManager.instance.gameOver2 = false;
        PlayerManager.instance.gameOver3 = PlayerManager.instance.gameOver4 = false;
        // These are aliases, not copies: the Temp fields refer to the same list objects as the
        // Inspector lists.
        PiecesForPlayer1Temp = PiecesForPlayer1;
        PiecesForPlayer2Temp = PiecesForPlayer2;
        TimeRemainingForV = maxTime;
        TimeRemainingForR = maxTime;
        // Positions gains every object tagged Position. The neighbour and line tables later find
        // the 24 points in this list by their names, Pos1 to Pos24.
        GameObject[] p = GameObject.FindGameObjectsWithTag("Position");
        foreach (GameObject t in p)
        {
            Positions.Add(t);
        }
        PositionsTemp = Positions;

        GameObject player2 = GameObject.Find("PiecesForPlayer2");
        GameObject player1 = GameObject.Find("PiecesForPlayer1");

        // Holder slots get pos 0 to 11 in child order, with the same numbers in both holders, so
        // each holder needs at least 12 children.
        for (var i = 0; i < 12; i++)
        {
            player2.transform.GetChild(i).gameObject.GetComponent<Plane>().pos = i;
            player1.transform.GetChild(i).gameObject.GetComponent<Plane>().pos = i;
        }
        // Board points are numbered after the holder slots: Pos1 gets 1 + 11 = 12 and Pos24 gets
        // 24 + 11 = 35.
        for (int i = 1; i < 25; i++)
        {
            GameObject b = GameObject.Find("Pos" + i.ToString());
            b.GetComponent<Plane>().pos = i + 11;
        }

        // GetInt reads 0 for a missing key, so the interstitial only shows once the tutorial key
        // has been stored as 1.
        if (PlayerPrefs.GetInt("Tutorial_OK") == 1)
        {
            UM_AdManager.StartInterstitialAd();
        }
    }

    /// <summary>
    /// Handler for the exitgamecall notification registered in Awake. When any score or coin value
    /// is pending, navigation waits for saveparty to finish; otherwise it routes by testback
    /// straight away.
    /// </summary>
    void exitgamecall()
    {
        // The coin total is FBholder.Player_mark plus the stored coin preference. A stored score
        // on its own also triggers the upload.
        if((FBholder.Player_mark + PlayerPrefs.GetFloat("moocoins")) != 0 || PlayerPrefs.GetFloat("score") != 0)
        {
            // Passes the coin total tested above, FBholder.actualscore as the score, and the
            // stored token.
            StartCoroutine(saveparty(FBholder.Player_mark + PlayerPrefs.GetFloat("moocoins"),FBholder.actualscore, PlayerPrefs.GetString("token")));         
        }
        else if (testback == 1)
        {
            // testback is reset before leaving, so a later exit falls back to quitting.
            testback = 0;
            Application.LoadLevel("WelcomeScene");
        }
        else if (testback == 2)
        {
            testback = 0;
            Application.LoadLevel("MooRabaraba_Scene01");
        }
        else if (testback == 3)
        {
            testback = 0;
            PlayerManager.instance.ChangeLevel();
        }        
        else if(testback == 0)
        {
            // Quitting is the fallback route; Application.Quit has no effect inside the Unity
            // editor.
            Application.Quit();
        }
    }
    /// <summary>
    /// Coroutine that posts the score and coins as JSON, records whether the save went through,
    /// then routes by testback. Leaving therefore happens whether the request succeeds, is refused
    /// or fails on the network.
    /// </summary>
    IEnumerator saveparty(float moocoins, float score, string thetoken)
    {
        string url = "http://party-service.example/Moocoins/party/save";
        // Only the two string values pass through JsonEscape; score and coins are floats written
        // with their default formatting inside quotes. An id such as a"b is sent as a\"b.
        var donnees = "{\"player\":{\"idplayer\":\"" + JsonEscape(PlayerPrefs.GetString("iduser")) + "\",\"projet\":\"" + JsonEscape(FBholder.projectname) + "\",\"score\":\"" + score + "\",\"moocoins\":\"" + moocoins + "\"}}"; // JEU (ou projet!)
        var pData = System.Text.Encoding.UTF8.GetBytes(donnees);
        var postHeader = new Dictionary<string, string>();
        postHeader["Content-Type"] = "application/json";
        // The token travels in a custom header named token, not in the body.
        postHeader["token"] = thetoken;
        WWW www = new WWW(url, pData, postHeader);
        // Suspends the coroutine until the request has finished.
        yield return www;
        // A null error only means the transfer worked. Whether the server accepted the save is
        // read from the statut field of the reply.
        if (www.error == null)
        {
            var json = SimpleJSON.JSON.Parse(www.text);
            // Only this exact statut string counts as saved; any other reply keeps the values for
            // a later attempt.
            if (json["statut"].Value == "sucess")
            {
                // Saved: the stored values are zeroed, so the next exitgamecall uploads again only
                // if FBholder.Player_mark is nonzero or new values have been stored.
                PlayerPrefs.SetInt("lastpartysave", 1);
                PlayerPrefs.SetFloat("score", 0);
                PlayerPrefs.SetFloat("moocoins", 0);
            }
            else
            {
                // Refused: the values stay in PlayerPrefs, and lastpartysave 0 marks the save as
                // still pending.
                PlayerPrefs.SetFloat("score", score);
                PlayerPrefs.SetFloat("moocoins", moocoins);
                PlayerPrefs.SetInt("lastpartysave", 0);
            }
            // The routing after the reply repeats exitgamecall's testback cases, so each outcome
            // ends in the same scene change.
            if (testback == 1)
            {
                testback = 0;
                Application.LoadLevel("WelcomeScene");
            }
            else if (testback == 2)
            {
                testback = 0;
                Application.LoadLevel("MooRabaraba_Scene01");
            }
            else if (testback == 3)
            {
                testback = 0;
                PlayerManager.instance.ChangeLevel();
            }
            else if (testback == 0)
            {
                Application.Quit();
            }
        }
        else
        {
            // A network failure is handled like a refused save.
            PlayerPrefs.SetFloat("score", score);
            PlayerPrefs.SetFloat("moocoins", moocoins);
            PlayerPrefs.SetInt("lastpartysave", 0);
            if (testback == 1)
            {
                testback = 0;
                Application.LoadLevel("WelcomeScene");
            }
            else if (testback == 2)
            {
                testback = 0;
                Application.LoadLevel("MooRabaraba_Scene01");
            }
            else if (testback == 3)
            {
                testback = 0;
                PlayerManager.instance.ChangeLevel();
            }
            else if (testback == 0)
            {
                Application.Quit();
            }
        }
    }
    /// <summary>
    /// Escapes a string for use inside a JSON string literal; null becomes empty.
    /// </summary>
    private static string JsonEscape(string s)
    {
        if (s == null)
        {
            return string.Empty;
        }
        var sb = new System.Text.StringBuilder(s.Length);
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                default:
                    if (c < 0x20)
                    {
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// Each frame either finishes a game flagged as over, or hands over a pending turn and runs the
    /// three-piece countdowns.
    /// </summary>
    void Update ()
    {

        if (variable < 20)
        {
            variable++;
        }
        if (isGameOver)
        {
            // Clearing the flag first makes the saves run once each time isGameOver is set, not on
            // every frame.
            isGameOver = false;
            // Slot 2 is always saved; slot 1 is saved only when machinepaying is false.
            PlayerManager.instance.SaveLevel(2);
            if (!machinepaying)
            {
                PlayerManager.instance.SaveLevel(1);
            }
        }
        else
        {
            // hand 0 is the handover state left by GiveHand. With drapeau 2 all lines are scanned
            // for player 2 before player 1 gets the turn; drapeau 1 gives the turn straight to 2;
            // any other drapeau leaves hand at 0.
            if (hand == 0)
            {
                if (drapeau == 2)
                {
                    // GiveHand clears Plane.depart and Plane.arrivee, so this scan reports a line
                    // only if Plane.arrivee was set again between that call and this frame.
                    ManageMilWithFlag(2);
                    hand = 1;
                }
                else if (drapeau == 1)
                {
                    hand = 2;
                }
            }
            // The clocks run only in the movement phase and only while no capture is pending.
            if (PlayerCanMoveOnTheBoard() && !Player1MustCapture && !Player2MustCapture)
            {
                // Both sides can be at three pieces at the same time, and then both clocks run.
                if (NbPiecesRestantes("PieceForPlayer2") == 3)
                {
                    ThreeRedPieceLift = true;
                    nbrv = NbPiecesRestantes("PieceForPlayer1");
                    // Example: starting from 120 s at 60 frames a second, each frame takes about
                    // 0.0167 s, so a side that stays at three pieces runs out after about two
                    // minutes of play.
                    TimeRemainingForR -= Time.deltaTime;
                }            
                if (NbPiecesRestantes("PieceForPlayer1") == 3 )
                {
                    ThreeGreenPieceLift = true;
                    nbrr = NbPiecesRestantes("PieceForPlayer2");
                    TimeRemainingForV -= Time.deltaTime;
                }
                // A time-out ends the game only while scriptbutton.testover is 0. It is tested
                // after both clocks have moved this frame.
                if ((TimeRemainingForV <= 0 || TimeRemainingForR <= 0) && scriptbutton.testover == 0)
                {
                    instance.isGameOver = true;
                }
            }
        }
    }

    /// <summary>
    /// Ends the caller's turn: hand 0 makes the next Update pick the next player from drapeau.
    /// </summary>
    public void GiveHand(int playerWhoGiveHand)
    {
        drapeau = playerWhoGiveHand;
        hand = 0;
        // capturing goes back to 0 for the new turn.
        capturing = 0;
        // A fly is no move: the last move's mill is not counted again for the side that flew.
        Plane.depart = null;
        Plane.arrivee = null;
    }

    /// <summary>
    /// Adjacency table of the board. Points on the outer and inner squares have three neighbours
    /// and points on the middle square have four, because the corner diagonals and the cross lines
    /// through the midpoints meet there. For example, Pos1 links to Pos2, Pos10 and diagonally to
    /// Pos4, while Pos4 links to Pos1, Pos5, Pos7 and Pos11. Each test calls FindPositionWithName,
    /// a linear search, so one call can run dozens of searches; an object that is not one of the 24
    /// points gets null.
    /// </summary>
    public List<GameObject> NeighboursOfPosition(GameObject position)
    {
        if (position == FindPositionWithName("Pos1"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos2"));
            L.Add(FindPositionWithName("Pos4"));
            L.Add(FindPositionWithName("Pos10"));
            return L;
        }
        if (position == FindPositionWithName("Pos2"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos1"));
            L.Add(FindPositionWithName("Pos3"));
            L.Add(FindPositionWithName("Pos5"));
            return L;
        }
        if (position == FindPositionWithName("Pos3"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos2"));
            L.Add(FindPositionWithName("Pos6"));
            L.Add(FindPositionWithName("Pos15"));
            return L;
        }

        if (position == FindPositionWithName("Pos7"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos4"));
            L.Add(FindPositionWithName("Pos8"));
            L.Add(FindPositionWithName("Pos12"));
            return L;
        }
        if (position == FindPositionWithName("Pos8"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos5"));
            L.Add(FindPositionWithName("Pos7"));
            L.Add(FindPositionWithName("Pos9"));
            return L;
        }
        if (position == FindPositionWithName("Pos9"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos8"));
            L.Add(FindPositionWithName("Pos6"));
            L.Add(FindPositionWithName("Pos13"));
            return L;
        }

        if (position == FindPositionWithName("Pos10"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos1"));
            L.Add(FindPositionWithName("Pos11"));
            L.Add(FindPositionWithName("Pos22"));
            return L;
        }
        if (position == FindPositionWithName("Pos12"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos7"));
            L.Add(FindPositionWithName("Pos11"));
            L.Add(FindPositionWithName("Pos16"));
            return L;
        }
        if (position == FindPositionWithName("Pos13"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos9"));
            L.Add(FindPositionWithName("Pos14"));
            L.Add(FindPositionWithName("Pos18"));
            return L;
        }

        if (position == FindPositionWithName("Pos15"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos3"));
            L.Add(FindPositionWithName("Pos14"));
            L.Add(FindPositionWithName("Pos24"));
            return L;
        }
        if (position == FindPositionWithName("Pos16"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos12"));
            L.Add(FindPositionWithName("Pos17"));
            L.Add(FindPositionWithName("Pos19"));
            return L;
        }
        if (position == FindPositionWithName("Pos17"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos16"));
            L.Add(FindPositionWithName("Pos18"));
            L.Add(FindPositionWithName("Pos20"));
            return L;
        }
        if (position == FindPositionWithName("Pos18"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos13"));
            L.Add(FindPositionWithName("Pos17"));
            L.Add(FindPositionWithName("Pos21"));
            return L;
        }

        if (position == FindPositionWithName("Pos22"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos10"));
            L.Add(FindPositionWithName("Pos19"));
            L.Add(FindPositionWithName("Pos23"));
            return L;
        }
        if (position == FindPositionWithName("Pos23"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos20"));
            L.Add(FindPositionWithName("Pos22"));
            L.Add(FindPositionWithName("Pos24"));
            return L;
        }
        if (position == FindPositionWithName("Pos24"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos15"));
            L.Add(FindPositionWithName("Pos21"));
            L.Add(FindPositionWithName("Pos23"));
            return L;
        }

        // Middle-square points follow, with four neighbours each.
        if (position == FindPositionWithName("Pos4"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos1"));
            L.Add(FindPositionWithName("Pos5"));
            L.Add(FindPositionWithName("Pos7"));
            L.Add(FindPositionWithName("Pos11"));
            return L;
        }
        if (position == FindPositionWithName("Pos5"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos2"));
            L.Add(FindPositionWithName("Pos4"));
            L.Add(FindPositionWithName("Pos6"));
            L.Add(FindPositionWithName("Pos8"));
            return L;
        }
        if (position == FindPositionWithName("Pos6"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos3"));
            L.Add(FindPositionWithName("Pos5"));
            L.Add(FindPositionWithName("Pos9"));
            L.Add(FindPositionWithName("Pos14"));
            return L;
        }

        if (position == FindPositionWithName("Pos11"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos4"));
            L.Add(FindPositionWithName("Pos10"));
            L.Add(FindPositionWithName("Pos12"));
            L.Add(FindPositionWithName("Pos19"));
            return L;
        }
        if (position == FindPositionWithName("Pos14"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos6"));
            L.Add(FindPositionWithName("Pos13"));
            L.Add(FindPositionWithName("Pos15"));
            L.Add(FindPositionWithName("Pos21"));
            return L;
        }

        if (position == FindPositionWithName("Pos19"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos11"));
            L.Add(FindPositionWithName("Pos16"));
            L.Add(FindPositionWithName("Pos20"));
            L.Add(FindPositionWithName("Pos22"));
            return L;
        }
        if (position == FindPositionWithName("Pos20"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos17"));
            L.Add(FindPositionWithName("Pos19"));
            L.Add(FindPositionWithName("Pos21"));
            L.Add(FindPositionWithName("Pos23"));
            return L;
        }
        if (position == FindPositionWithName("Pos21"))
        {
            List<GameObject> L = new List<GameObject>();
            L.Add(FindPositionWithName("Pos14"));
            L.Add(FindPositionWithName("Pos18"));
            L.Add(FindPositionWithName("Pos20"));
            L.Add(FindPositionWithName("Pos24"));
            return L;
        }
        return null;
    }

    /// <summary>
    /// Linear search by exact object name. Returns the first match, or null for a name not in
    /// PositionsTemp.
    /// </summary>
    public GameObject FindPositionWithName(string nom)
    {
        return PositionsTemp.Find(x => x.name == nom);
    }

    /// <summary>
    /// True when arrivee is not adjacent to depart, so a step move is accepted only onto a listed
    /// neighbour; occupancy is not checked here. depart must be a board point, since Exists on a
    /// null list throws.
    /// </summary>
    public bool BadMovementOnTheBoardFor(GameObject depart, GameObject arrivee)
    {
        if (NeighboursOfPosition(depart).Exists(x => x == arrivee))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns false as soon as an active object in L has a child, and true otherwise, including
    /// for an empty list. Inactive objects never make the result false.
    /// </summary>
    public bool isEmpty(List<GameObject> L)
    {
        bool empty = false;
        foreach(GameObject g in L)
        {
            if (g.gameObject.activeSelf)
            {
                if(g.transform.childCount > 0)
                {
                    empty = true;
                    break;
                }
            }
            else
            {
                empty = false;
            }
        }
        if (empty)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Tests one line of three points for the side given by player. The line counts only if all
    /// three points hold pieces with the same name, and the point the last move arrived on
    /// (Plane.arrivee) lies in the line and differs from where the move began. player only picks
    /// which list and flag are written; the piece names are not checked against it.
    /// </summary>
    public void ManageMil(int player, GameObject p1, GameObject p2, GameObject p3)
    {
        GameObject temp1 = p1.GetComponent<Plane>().item;
        GameObject temp2 = p2.GetComponent<Plane>().item;
        GameObject temp3 = p3.GetComponent<Plane>().item;
        if (player == 1)
        {
            // Unity's object truth test: a missing or destroyed piece reads as false, so an empty
            // point never reaches the name comparisons.
            if (temp1 && temp2 && temp3)
            {
                if (Plane.depart != Plane.arrivee && (Plane.arrivee == p1 || Plane.arrivee == p2 || Plane.arrivee == p3))
                {
                    if ((p1.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name) && (p1.GetComponent<Plane>().item.name == p2.GetComponent<Plane>().item.name) && (p2.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name))
                    {
                        listrio1.Add(p1);
                        listrio1.Add(p2);
                        listrio1.Add(p3);
                        Player1MustCapture = true;
                    }
                }
            }
        }
        if (player == 2)
        {
            if (temp1 && temp2 && temp3)
            {
                if (Plane.depart != Plane.arrivee && (Plane.arrivee == p1 || Plane.arrivee == p2 || Plane.arrivee == p3))
                {
                    if ((p1.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name) && (p1.GetComponent<Plane>().item.name == p2.GetComponent<Plane>().item.name) && (p2.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name))
                    {
                        listrio2.Add(p1);
                        listrio2.Add(p2);
                        listrio2.Add(p3);
                        Player2MustCapture = true;
                        // Only player 2's branch sets capturing.
                        capturing = 2;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears both capture flags, tests every line of the board for side flag, and returns 1 if a
    /// capture is now due, else 0. The 20 lines are the four sides of each of the three squares,
    /// the four cross lines through the side midpoints (such as Pos2-Pos5-Pos8), and the four
    /// corner diagonals (such as Pos1-Pos4-Pos7).
    /// </summary>
    public int ManageMilWithFlag(int flag)
    {
        instance.Player2MustCapture = false;
        instance.Player1MustCapture = false;
        // This local hides the NBCM field, which stays untouched.
        int NBCM = 0;
        ManageMil(flag, FindPositionWithName("Pos1"), FindPositionWithName("Pos2"), FindPositionWithName("Pos3"));
        ManageMil(flag, FindPositionWithName("Pos1"), FindPositionWithName("Pos4"), FindPositionWithName("Pos7"));
        ManageMil(flag, FindPositionWithName("Pos1"), FindPositionWithName("Pos10"), FindPositionWithName("Pos22"));
        ManageMil(flag, FindPositionWithName("Pos2"), FindPositionWithName("Pos5"), FindPositionWithName("Pos8"));
        ManageMil(flag, FindPositionWithName("Pos3"), FindPositionWithName("Pos6"), FindPositionWithName("Pos9"));
        ManageMil(flag, FindPositionWithName("Pos3"), FindPositionWithName("Pos15"), FindPositionWithName("Pos24"));
        ManageMil(flag, FindPositionWithName("Pos4"), FindPositionWithName("Pos5"), FindPositionWithName("Pos6"));
        ManageMil(flag, FindPositionWithName("Pos4"), FindPositionWithName("Pos11"), FindPositionWithName("Pos19"));
        ManageMil(flag, FindPositionWithName("Pos6"), FindPositionWithName("Pos14"), FindPositionWithName("Pos21"));
        ManageMil(flag, FindPositionWithName("Pos7"), FindPositionWithName("Pos8"), FindPositionWithName("Pos9"));
        ManageMil(flag, FindPositionWithName("Pos7"), FindPositionWithName("Pos12"), FindPositionWithName("Pos16"));
        ManageMil(flag, FindPositionWithName("Pos9"), FindPositionWithName("Pos13"), FindPositionWithName("Pos18"));
        ManageMil(flag, FindPositionWithName("Pos10"), FindPositionWithName("Pos11"), FindPositionWithName("Pos12"));
        ManageMil(flag, FindPositionWithName("Pos13"), FindPositionWithName("Pos14"), FindPositionWithName("Pos15"));
        ManageMil(flag, FindPositionWithName("Pos16"), FindPositionWithName("Pos17"), FindPositionWithName("Pos18"));
        ManageMil(flag, FindPositionWithName("Pos16"), FindPositionWithName("Pos19"), FindPositionWithName("Pos22"));
        ManageMil(flag, FindPositionWithName("Pos17"), FindPositionWithName("Pos20"), FindPositionWithName("Pos23"));
        ManageMil(flag, FindPositionWithName("Pos18"), FindPositionWithName("Pos21"), FindPositionWithName("Pos24"));
        ManageMil(flag, FindPositionWithName("Pos19"), FindPositionWithName("Pos20"), FindPositionWithName("Pos21"));
        ManageMil(flag, FindPositionWithName("Pos22"), FindPositionWithName("Pos23"), FindPositionWithName("Pos24"));
        // Both branches give 1, so the result only says whether a flag is set, not which one or
        // how many lines closed.
        if (Player1MustCapture)
        {
            NBCM = 1;
        }
        else if (Player2MustCapture)
        {
            NBCM = 1;
        }
        return NBCM;
    }

    /// <summary>
    /// True once none of the first 12 slots of either holder has a child. Update and
    /// checkIfGameOver use this to tell the movement phase from placing. Both holders must exist
    /// with at least 12 children.
    /// </summary>
    public bool PlayerCanMoveOnTheBoard ()
    {
        int a = 0;
        GameObject p = GameObject.Find("PiecesForPlayer2");
        for (int i = 0; i < 12; i++)
        {
            if (p.transform.GetChild(i).transform.childCount > 0)
            {
                a = 1;
                break;
            }
        }
        int a1 = 0;
        GameObject p1 = GameObject.Find("PiecesForPlayer1");
        for (int i = 0; i < 12; i++)
        {
            if (p1.transform.GetChild(i).transform.childCount > 0)
            {
                a1 = 1;
                break;
            }
        }
        if (a1 == 0 && a == 0)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// p1 is the point tested, and (p2,p3), (p4,p5) and (p6,p7) are the other two points of each
    /// line through it. Returns true if any of those lines holds three pieces with one name. Mill
    /// uses this seven-point form for corner points, which lie on three lines.
    /// </summary>
    public bool IsInMill(GameObject p1,GameObject p2,GameObject p3, GameObject p4, GameObject p5, GameObject p6, GameObject p7)
    {
        bool w = false;
        GameObject temp1 = p1.GetComponent<Plane>().item;
        GameObject temp2 = p2.GetComponent<Plane>().item;
        GameObject temp3 = p3.GetComponent<Plane>().item;
        GameObject temp4 = p4.GetComponent<Plane>().item;
        GameObject temp5 = p5.GetComponent<Plane>().item;
        GameObject temp6 = p6.GetComponent<Plane>().item;
        GameObject temp7 = p7.GetComponent<Plane>().item;
        if (temp1 && temp2 && temp3 && p1.GetComponent<Plane>().item.name == p2.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name && p2.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name)
        {
            w = true;
        }
        if (temp1 && temp4 && temp5 && p1.GetComponent<Plane>().item.name == p4.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p5.GetComponent<Plane>().item.name && p4.GetComponent<Plane>().item.name == p5.GetComponent<Plane>().item.name)
        {
            w = true;
        }
        if (temp1 && temp6 && temp7 && p1.GetComponent<Plane>().item.name == p6.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p7.GetComponent<Plane>().item.name && p6.GetComponent<Plane>().item.name == p7.GetComponent<Plane>().item.name)
        {
            w = true;
        }
        return w;
    }
    /// <summary>
    /// Two-line form for side midpoints, which lie on one square side and one cross line.
    /// </summary>
    public bool IsInMill1(GameObject p1, GameObject p2, GameObject p3, GameObject p4, GameObject p5)
    {
        bool w = false;
        GameObject temp1 = p1.GetComponent<Plane>().item;
        GameObject temp2 = p2.GetComponent<Plane>().item;
        GameObject temp3 = p3.GetComponent<Plane>().item;
        GameObject temp4 = p4.GetComponent<Plane>().item;
        GameObject temp5 = p5.GetComponent<Plane>().item;
        if (temp1 && temp2 && temp3 && p1.GetComponent<Plane>().item.name == p2.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name && p2.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name)
        {
            w = true;
        }
        if (temp1 && temp4 && temp5 && p1.GetComponent<Plane>().item.name == p4.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p5.GetComponent<Plane>().item.name && p4.GetComponent<Plane>().item.name == p5.GetComponent<Plane>().item.name)
        {
            w = true;
        }
        return w;
    }

    /// <summary>
    /// Whether the piece on tr is part of a complete line, whichever move closed it. For Pos2 the
    /// lines tested are Pos1-Pos2-Pos3 and Pos2-Pos5-Pos8. An empty point gives false, since every
    /// line needs tr's own piece, and so does anything that is not a board point.
    /// </summary>
    public bool Mill(GameObject tr)
    {
        if (tr == FindPositionWithName("Pos1"))
        {
            return IsInMill(tr,FindPositionWithName("Pos2"),FindPositionWithName("Pos3"),FindPositionWithName("Pos4"),FindPositionWithName("Pos7"), FindPositionWithName("Pos10"), FindPositionWithName("Pos22"));
        }
        if (tr == FindPositionWithName("Pos3"))
        {
            return IsInMill(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos2"), FindPositionWithName("Pos15"), FindPositionWithName("Pos24"), FindPositionWithName("Pos6"), FindPositionWithName("Pos9"));
        }
        if (tr == FindPositionWithName("Pos2"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos3"), FindPositionWithName("Pos5"), FindPositionWithName("Pos8"));
        }
        if (tr == FindPositionWithName("Pos5"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos2"), FindPositionWithName("Pos8"), FindPositionWithName("Pos4"), FindPositionWithName("Pos6"));
        }
        if (tr == FindPositionWithName("Pos4"))
        {
            return IsInMill(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos7"), FindPositionWithName("Pos5"), FindPositionWithName("Pos6"), FindPositionWithName("Pos11"), FindPositionWithName("Pos19"));
        }
        if (tr == FindPositionWithName("Pos6"))
        {
            return IsInMill(tr, FindPositionWithName("Pos3"), FindPositionWithName("Pos9"), FindPositionWithName("Pos4"), FindPositionWithName("Pos5"), FindPositionWithName("Pos14"), FindPositionWithName("Pos21"));
        }
        if (tr == FindPositionWithName("Pos8"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos2"), FindPositionWithName("Pos5"), FindPositionWithName("Pos7"), FindPositionWithName("Pos9"));
        }
        if (tr == FindPositionWithName("Pos10"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos22"), FindPositionWithName("Pos11"), FindPositionWithName("Pos12"));
        }
        if (tr == FindPositionWithName("Pos11"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos4"), FindPositionWithName("Pos19"), FindPositionWithName("Pos10"), FindPositionWithName("Pos12"));
        }
        if (tr == FindPositionWithName("Pos7"))
        {
            return IsInMill(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos4"), FindPositionWithName("Pos12"), FindPositionWithName("Pos16"), FindPositionWithName("Pos8"), FindPositionWithName("Pos9"));
        }
        if (tr == FindPositionWithName("Pos12"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos10"), FindPositionWithName("Pos11"), FindPositionWithName("Pos7"), FindPositionWithName("Pos16"));
        }
        if (tr == FindPositionWithName("Pos9"))
        {
            return IsInMill(tr, FindPositionWithName("Pos3"), FindPositionWithName("Pos6"), FindPositionWithName("Pos7"), FindPositionWithName("Pos8"), FindPositionWithName("Pos13"), FindPositionWithName("Pos18"));
        }
        if (tr == FindPositionWithName("Pos16"))
        {
            return IsInMill(tr, FindPositionWithName("Pos19"), FindPositionWithName("Pos22"), FindPositionWithName("Pos17"), FindPositionWithName("Pos18"), FindPositionWithName("Pos7"), FindPositionWithName("Pos12"));
        }
        if (tr == FindPositionWithName("Pos13"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos9"), FindPositionWithName("Pos18"), FindPositionWithName("Pos14"), FindPositionWithName("Pos15"));
        }
        if (tr == FindPositionWithName("Pos14"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos6"), FindPositionWithName("Pos21"), FindPositionWithName("Pos13"), FindPositionWithName("Pos15"));
        }
        if (tr == FindPositionWithName("Pos15"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos3"), FindPositionWithName("Pos24"), FindPositionWithName("Pos13"), FindPositionWithName("Pos14"));
        }
        if (tr == FindPositionWithName("Pos18"))
        {
            return IsInMill(tr, FindPositionWithName("Pos21"), FindPositionWithName("Pos24"), FindPositionWithName("Pos13"), FindPositionWithName("Pos9"), FindPositionWithName("Pos16"), FindPositionWithName("Pos17"));
        }
        if (tr == FindPositionWithName("Pos19"))
        {
            return IsInMill(tr, FindPositionWithName("Pos16"), FindPositionWithName("Pos22"), FindPositionWithName("Pos11"), FindPositionWithName("Pos4"), FindPositionWithName("Pos20"), FindPositionWithName("Pos21"));
        }
        if (tr == FindPositionWithName("Pos17"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos20"), FindPositionWithName("Pos23"), FindPositionWithName("Pos16"), FindPositionWithName("Pos18"));
        }
        if (tr == FindPositionWithName("Pos20"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos17"), FindPositionWithName("Pos23"), FindPositionWithName("Pos19"), FindPositionWithName("Pos21"));
        }
        if (tr == FindPositionWithName("Pos21"))
        {
            return IsInMill(tr, FindPositionWithName("Pos18"), FindPositionWithName("Pos24"), FindPositionWithName("Pos14"), FindPositionWithName("Pos6"), FindPositionWithName("Pos19"), FindPositionWithName("Pos20"));
        }
        if (tr == FindPositionWithName("Pos22"))
        {
            return IsInMill(tr, FindPositionWithName("Pos10"), FindPositionWithName("Pos1"), FindPositionWithName("Pos23"), FindPositionWithName("Pos24"), FindPositionWithName("Pos19"), FindPositionWithName("Pos16"));
        }
        if (tr == FindPositionWithName("Pos23"))
        {
            return IsInMill1(tr, FindPositionWithName("Pos20"), FindPositionWithName("Pos17"), FindPositionWithName("Pos22"), FindPositionWithName("Pos24"));
        }
        if (tr == FindPositionWithName("Pos24"))
        {
            return IsInMill(tr, FindPositionWithName("Pos21"), FindPositionWithName("Pos18"), FindPositionWithName("Pos15"), FindPositionWithName("Pos3"), FindPositionWithName("Pos22"), FindPositionWithName("Pos23"));
        }
        return false;
    }

    /// <summary>
    /// Counts the board pieces named PieceName and how many of them sit in a complete line. Returns
    /// true when the two counts match, which includes having no such piece at all (0 == 0).
    /// </summary>
    public bool AllPiecesAreInMills(string PieceName)
    {
        int i = 0;
        int n = 0;
        foreach (GameObject ob in PositionsTemp)
        {
            if (ob.GetComponent<Plane>().item)
            {
                if (ob.GetComponent<Plane>().item.name == PieceName)
                {
                    i++;
                    if (Mill(ob))
                    {
                        n++;
                    }
                }
            }
        }
        if (i == n)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when every neighbour of p holds a piece; p itself is not looked at. p must be a board
    /// point, since foreach over a null list throws.
    /// </summary>
    public bool IsBlocked(GameObject p)
    {
        bool b = true;        
        foreach (GameObject o in NeighboursOfPosition(p))
        {
            if (!o.GetComponent<Plane>().item)
            {
                b = false;
                break;
            }
        }
        return b;
    }

    /// <summary>
    /// Returns 1 when every other board piece named piece, apart from the one on the point named
    /// parent, is blocked. It counts the blocked pieces on the 24 points except parent and compares
    /// that with the board total minus one: with 5 pieces and 4 of them blocked elsewhere, it
    /// returns 1.
    /// </summary>
    public int getifisonlyfree(string parent,string piece)
    {
        int getfree = 0;
        int n = 0;
        int resttotal = NbPiecesRestantes(piece);       
        GameObject g = GameObject.Find("Game");
        // Assumes the board points are the first 24 children of Game, as the other scans here do.
        for (int i = 0; i < 24; i++)
        {
            if (g.transform.GetChild(i).name != parent && g.transform.GetChild(i).transform.childCount > 0 && g.transform.GetChild(i).transform.GetChild(0).name.Equals(piece))
            {            
                if (IsBlocked(g.transform.GetChild(i).gameObject))
                {
                    n++;
                }
            }           
        }
        if (n == (resttotal-1) )
        {
            getfree = 1;
        }
        return getfree;
    }
   
    /// <summary>
    /// Adds one to nbdeplacement on the Player2 component of each board piece named name that is
    /// not in a complete line; pieces inside a line keep their count.
    /// </summary>
    public void setdeplacement(string name)
    {
        GameObject g = GameObject.Find("Game");
        for (int i = 0; i < 24; i++)
        {
            if (g.transform.GetChild(i).transform.childCount > 0)
            {
                if (!Mill(g.transform.GetChild(i).gameObject))
                {
                    if (g.transform.GetChild(i).transform.GetChild(0).name.Equals(name))
                    {
                        g.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().nbdeplacement = g.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player2>().nbdeplacement + 1;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same count, kept on the Player1 component.
    /// </summary>
    public void setdeplacement1(string name)
    {
        GameObject g = GameObject.Find("Game");
        for (int i = 0; i < 24; i++)
        {
            if (g.transform.GetChild(i).transform.childCount > 0)
            {
                if (!Mill(g.transform.GetChild(i).gameObject))
                {
                    if (g.transform.GetChild(i).transform.GetChild(0).name.Equals(name))
                    {
                        g.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().nbdeplacement = g.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().nbdeplacement + 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when no piece named PlayerPiece has a free neighbour, stopping at the first one that
    /// has. With no such piece on the board it also returns true.
    /// </summary>
    public bool AllPiecesAreBlocked(string PlayerPiece)
    {
        bool b = true;
        foreach (GameObject p in PositionsTemp)
        {
            if (p.GetComponent<Plane>().item)
            {
                if (p.GetComponent<Plane>().item.name == PlayerPiece)
                {
                    if (!IsBlocked(p))
                    {
                        b = false;
                        break;
                    }
                }
            }
        }
        return b;
    }

    /// <summary>
    /// Counts only pieces on the board points, by the name of each point's first child; pieces
    /// still in a holder are left out.
    /// </summary>
    public int NbPiecesRestantes(string PlayerPiece)
    {
        int NPR = 0;
        var parent = GameObject.Find("Game");
        for (int i = 0; i < 24; i++)
        {
            if (parent.transform.GetChild(i).transform.childCount > 0)
            {
                if (parent.transform.GetChild(i).transform.GetChild(0).name.Equals(PlayerPiece))
                {
                    NPR++;
                }
            }
        }
        return NPR;
    }

    /// <summary>
    /// Sets isGameOver and a PlayerManager end flag when, in the movement phase with no capture
    /// pending, the side to move is blocked or a side has fewer than three pieces on the board.
    /// </summary>
    public void checkIfGameOver()
    {
        if (PlayerCanMoveOnTheBoard() && !Player1MustCapture && !Player2MustCapture)
        {
            // Only a side that is blocked when its turn comes loses; the other side's move may
            // free it.
            if (AllPiecesAreBlocked("PieceForPlayer1") && hand == 1 || AllPiecesAreBlocked("PieceForPlayer2") && hand == 2)
            {                
                // The else-if sets at most one blockade flag per call: gameOver1 for player 1,
                // gameOver2 for player 2.
                if (AllPiecesAreBlocked("PieceForPlayer1") && hand == 1)
                {
                    PlayerManager.instance.gameOver1 = true;
                }
                else if (AllPiecesAreBlocked("PieceForPlayer2") && hand == 2)
                {
                    PlayerManager.instance.gameOver2 = true;
                }
                instance.isGameOver = true;
            }
            // This check runs after the blockade check, so one call can set a blockade flag and a
            // piece-count flag together.
            if (NbPiecesRestantes("PieceForPlayer1") < 3 || NbPiecesRestantes("PieceForPlayer2") < 3)
            {
                // If both sides are below three pieces, only gameOver3 is set.
                if (NbPiecesRestantes("PieceForPlayer1") < 3)
                {
                    PlayerManager.instance.gameOver3 = true;
                }
                else if (NbPiecesRestantes("PieceForPlayer2") < 3)
                {
                    PlayerManager.instance.gameOver4 = true;
                }
                instance.isGameOver = true;
            }
        }
    }

    /// <summary>
    /// Integer Random.Range includes min and excludes max, so RandomNumber(0, 3) yields 0, 1 or 2.
    /// </summary>
    public int RandomNumber(int min, int max)
    {
        return Random.Range(min, max);
    }

    /// <summary>
    /// True only in the movement phase with all 24 points occupied, since then no piece has an
    /// empty neighbour to step to.
    /// </summary>
    public bool NobodyCanMove()
    {
        bool b = true;
        int nb = 0;
        if (PlayerCanMoveOnTheBoard())
        { 
            var parent = GameObject.Find("Game");
            for(int i = 0; i < 24; i++)
            {
                if (parent.transform.GetChild(i).transform.childCount > 0)
                {
                    nb++;
                }          
            }
            // Any empty point means a piece may still move, so the result is false.
            if (!(nb == 24))
            {
                b = false;
            }
        }
        else
        {
            b = false;
        }
        return b;
    }

    /// <summary>
    /// On a full board in the movement phase, and unless verifyclick.testbouff is 1, raises both
    /// capture flags at once. While they stay set, the clocks and checkIfGameOver are also paused.
    /// </summary>
    public void SetTwoSpacesFree()
    {
        if (NobodyCanMove() && verifyclick.testbouff != 1)
        {      
            Player1MustCapture = true;
            Player2MustCapture = true;
        }
    }

    /// <summary>
    /// A point is free when its Plane has no item.
    /// </summary>
    public bool IsFree(GameObject t)
    {
        if (t.GetComponent<Plane>().item)   
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the first free point in PositionsTemp order, or null when the board is full.
    /// </summary>
    public GameObject FindAFreeSpace()
    {
        foreach(GameObject t in PositionsTemp)
        {
            if (IsFree(t))
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the piece objects, not their points, for every board piece named Piece.
    /// </summary>
    public List<GameObject> FindPiecesToFly (string Piece)
    {
        List<GameObject> L = new List<GameObject>();
        foreach (GameObject t in PositionsTemp)
        {
            if (t.GetComponent<Plane>().item)
            {
                if (t.GetComponent<Plane>().item.name == Piece)
                {
                    L.Add(t.GetComponent<Plane>().item);
                }
            }
        }
        return L;
    }

    /// <summary>
    /// Moves every board piece of the side in hand onto free points, one FindAFreeSpace call per
    /// piece, and stores each new point and position in the piece's startedParent and
    /// startedPosition. Nothing moves when piece does not belong to the player in hand, though L is
    /// still refreshed.
    /// </summary>
    public void FlyPieces(string piece)
    {
        L = FindPiecesToFly(piece);
        if (hand == 1)
        {
            if (piece == "PieceForPlayer1")
            {
                foreach (GameObject g in L)
                {
                    // Each lookup needs a free point: FindAFreeSpace returns null on a full board,
                    // and tran.transform would then throw.
                    GameObject tran = FindAFreeSpace();
                    g.transform.position = tran.transform.position;
                    // Reparenting under the point is what the board scans see, because they read
                    // each point's first child.
                    g.transform.SetParent(tran.transform);
                    g.gameObject.GetComponent<Player1>().startedPosition = tran.transform.position;
                    g.gameObject.GetComponent<Player1>().startedParent = tran.transform;
                }
                // With a capture pending, the turn stays with this side; otherwise the handover
                // starts.
                if (!Player1MustCapture)
                {
                    GiveHand(1);
                }
            }
        }
        else if (hand == 2)
        {
            if (piece == "PieceForPlayer2")
            {
                foreach (GameObject g in L)
                {
                    GameObject tran = FindAFreeSpace();
                    g.transform.position = tran.transform.position;
                    g.transform.SetParent(tran.transform);
                    g.gameObject.GetComponent<Player2>().startedPosition = tran.transform.position;
                    g.gameObject.GetComponent<Player2>().startedParent = tran.transform;
                }
                if (!Player2MustCapture)
                {
                    GiveHand(2);
                }
            }
        }
    }
    /// <summary>
    /// Returns the empty neighbours of tr. The list is empty both when none is free and when tr is
    /// not a board point.
    /// </summary>
    public List<GameObject> VoisinsLibre(GameObject tr)
    {
        List<GameObject> L1 = NeighboursOfPosition(tr);
        List<GameObject> L = new List<GameObject>();
        if (L1 != null)
        {
            foreach (GameObject tr1 in L1)
            {
                if (tr1.GetComponent<Plane>().item)
                {

                }
                else
                {
                    L.Add(tr1);
                }
            }
        }
        else
        {

        }
        if ((L.Count == 0))
        {
        }
        return L;

    }

    /// <summary>
    /// Returns the neighbours holding a piece whose name matches tr's piece. tr must itself hold a
    /// piece, or reading its name throws.
    /// </summary>
    public List<GameObject> VoisinsMemeCouleur(GameObject tr)
    {
        List<GameObject> L1 = NeighboursOfPosition(tr);
        List<GameObject> L = new List<GameObject>();
        if (L1 != null)
        {
            foreach (GameObject tr1 in L1)
            {
                if (tr1.GetComponent<Plane>().item != null)
                {
                    // Compares upper-cased names, so names that differ only in case count as the
                    // same side.
                    if (tr1.GetComponent<Plane>().item.name.ToUpper() == tr.GetComponent<Plane>().item.name.ToUpper())
                    {
                        L.Add(tr1);
                    }
                }
            }
        }
        return L;
    }

    /// <summary>
    /// Returns the neighbours holding a piece of the given colour: "Vert" selects PieceForPlayer1,
    /// "Rouge" selects PieceForPlayer2, and any other string yields an empty list.
    /// </summary>
    public List<GameObject> VoisinsDeCouleur(GameObject tr, string color)
    {
        List<GameObject> L1 = NeighboursOfPosition(tr);
        List<GameObject> L = new List<GameObject>();
        if ((L1 != null) && (L1.Count != 0))
        {
            foreach (GameObject tr1 in L1)
            {
                if (tr1.GetComponent<Plane>().item != null)
                {
                    switch (color)
                    {
                        case "Vert":
                            if (tr1.GetComponent<Plane>().item.name == "PieceForPlayer1")
                            {
                                L.Add(tr1);
                            }
                            break;
                        case "Rouge":
                            if (tr1.GetComponent<Plane>().item.name == "PieceForPlayer2")
                            {
                                L.Add(tr1);
                            }
                            break;
                    }
                }
            }
        }
        return L;
    }

    /// <summary>
    /// Collects pieces of the colour that stand two steps from tr through a free neighbour tr1. A
    /// piece is kept only when MachinePlayer.instance.getNextPosition(tr2, tr1) returns tr itself.
    /// </summary>
    public List<GameObject> Voisins2DeCouleur(GameObject tr, string color)
    {
        List<GameObject> L1 = VoisinsLibre(tr);
        List<GameObject> L = new List<GameObject>();
        if ((L1 != null) && (L1.Count != 0))
        {
            foreach (GameObject tr1 in L1)
            {
                List<GameObject> L2 = VoisinsDeCouleur(tr1, color);
                foreach (GameObject tr2 in L2)
                {
                    if (MachinePlayer.instance.getNextPosition(tr2, tr1) == tr)
                    {
                        L.Add(tr2);
                    }
                }
            }
        }
        return L;
    }

    /// <summary>
    /// Like Mill, but counts the complete lines through tr instead of stopping at yes or no: 0 to 3
    /// for a corner point, 0 to 2 for a side midpoint. With own pieces on Pos1, Pos2, Pos3, Pos4
    /// and Pos7, NBMill(Pos1) is 2.
    /// </summary>
    public int NBMill(GameObject tr)
    {
        if (tr == FindPositionWithName("Pos1"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos2"), FindPositionWithName("Pos3"), FindPositionWithName("Pos4"), FindPositionWithName("Pos7"), FindPositionWithName("Pos10"), FindPositionWithName("Pos22"));
        }
        if (tr == FindPositionWithName("Pos3"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos2"), FindPositionWithName("Pos15"), FindPositionWithName("Pos24"), FindPositionWithName("Pos6"), FindPositionWithName("Pos9"));
        }
        if (tr == FindPositionWithName("Pos2"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos3"), FindPositionWithName("Pos5"), FindPositionWithName("Pos8"));
        }
        if (tr == FindPositionWithName("Pos5"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos2"), FindPositionWithName("Pos8"), FindPositionWithName("Pos4"), FindPositionWithName("Pos6"));
        }
        if (tr == FindPositionWithName("Pos4"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos7"), FindPositionWithName("Pos5"), FindPositionWithName("Pos6"), FindPositionWithName("Pos11"), FindPositionWithName("Pos19"));
        }
        if (tr == FindPositionWithName("Pos6"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos3"), FindPositionWithName("Pos9"), FindPositionWithName("Pos4"), FindPositionWithName("Pos5"), FindPositionWithName("Pos14"), FindPositionWithName("Pos21"));
        }
        if (tr == FindPositionWithName("Pos8"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos2"), FindPositionWithName("Pos5"), FindPositionWithName("Pos7"), FindPositionWithName("Pos9"));
        }
        if (tr == FindPositionWithName("Pos10"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos22"), FindPositionWithName("Pos11"), FindPositionWithName("Pos12"));
        }
        if (tr == FindPositionWithName("Pos11"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos4"), FindPositionWithName("Pos19"), FindPositionWithName("Pos10"), FindPositionWithName("Pos12"));
        }
        if (tr == FindPositionWithName("Pos7"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos1"), FindPositionWithName("Pos4"), FindPositionWithName("Pos12"), FindPositionWithName("Pos16"), FindPositionWithName("Pos8"), FindPositionWithName("Pos9"));
        }
        if (tr == FindPositionWithName("Pos12"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos10"), FindPositionWithName("Pos11"), FindPositionWithName("Pos7"), FindPositionWithName("Pos16"));
        }
        if (tr == FindPositionWithName("Pos9"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos3"), FindPositionWithName("Pos6"), FindPositionWithName("Pos7"), FindPositionWithName("Pos8"), FindPositionWithName("Pos13"), FindPositionWithName("Pos18"));
        }
        if (tr == FindPositionWithName("Pos16"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos19"), FindPositionWithName("Pos22"), FindPositionWithName("Pos17"), FindPositionWithName("Pos18"), FindPositionWithName("Pos7"), FindPositionWithName("Pos12"));
        }
        if (tr == FindPositionWithName("Pos13"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos9"), FindPositionWithName("Pos18"), FindPositionWithName("Pos14"), FindPositionWithName("Pos15"));
        }
        if (tr == FindPositionWithName("Pos14"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos6"), FindPositionWithName("Pos21"), FindPositionWithName("Pos13"), FindPositionWithName("Pos15"));
        }
        if (tr == FindPositionWithName("Pos15"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos3"), FindPositionWithName("Pos24"), FindPositionWithName("Pos13"), FindPositionWithName("Pos14"));
        }
        if (tr == FindPositionWithName("Pos18"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos21"), FindPositionWithName("Pos24"), FindPositionWithName("Pos13"), FindPositionWithName("Pos9"), FindPositionWithName("Pos16"), FindPositionWithName("Pos17"));
        }
        if (tr == FindPositionWithName("Pos19"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos16"), FindPositionWithName("Pos22"), FindPositionWithName("Pos11"), FindPositionWithName("Pos4"), FindPositionWithName("Pos20"), FindPositionWithName("Pos21"));
        }
        if (tr == FindPositionWithName("Pos17"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos20"), FindPositionWithName("Pos23"), FindPositionWithName("Pos16"), FindPositionWithName("Pos18"));
        }
        if (tr == FindPositionWithName("Pos20"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos17"), FindPositionWithName("Pos23"), FindPositionWithName("Pos19"), FindPositionWithName("Pos21"));
        }
        if (tr == FindPositionWithName("Pos21"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos18"), FindPositionWithName("Pos24"), FindPositionWithName("Pos14"), FindPositionWithName("Pos6"), FindPositionWithName("Pos19"), FindPositionWithName("Pos20"));
        }
        if (tr == FindPositionWithName("Pos22"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos10"), FindPositionWithName("Pos1"), FindPositionWithName("Pos23"), FindPositionWithName("Pos24"), FindPositionWithName("Pos19"), FindPositionWithName("Pos16"));
        }
        if (tr == FindPositionWithName("Pos23"))
        {
            return IsInNbMill1(tr, FindPositionWithName("Pos20"), FindPositionWithName("Pos17"), FindPositionWithName("Pos22"), FindPositionWithName("Pos24"));
        }
        if (tr == FindPositionWithName("Pos24"))
        {
            return IsInNbMill(tr, FindPositionWithName("Pos21"), FindPositionWithName("Pos18"), FindPositionWithName("Pos15"), FindPositionWithName("Pos3"), FindPositionWithName("Pos22"), FindPositionWithName("Pos23"));
        }
        return 0;
    }

    /// <summary>
    /// Counting version of IsInMill with the same argument layout; each complete line adds 1.
    /// </summary>
    public int IsInNbMill(GameObject p1, GameObject p2, GameObject p3, GameObject p4, GameObject p5, GameObject p6, GameObject p7)
    {
        int a = 0;
        GameObject temp1 = p1.GetComponent<Plane>().item;
        GameObject temp2 = p2.GetComponent<Plane>().item;
        GameObject temp3 = p3.GetComponent<Plane>().item;
        GameObject temp4 = p4.GetComponent<Plane>().item;
        GameObject temp5 = p5.GetComponent<Plane>().item;
        GameObject temp6 = p6.GetComponent<Plane>().item;
        GameObject temp7 = p7.GetComponent<Plane>().item;
        if (temp1 && temp2 && temp3 && p1.GetComponent<Plane>().item.name == p2.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name && p2.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name)
        {
            a++;
        }
        if (temp1 && temp4 && temp5 && p1.GetComponent<Plane>().item.name == p4.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p5.GetComponent<Plane>().item.name && p4.GetComponent<Plane>().item.name == p5.GetComponent<Plane>().item.name)
        {
            a++;
        }
        if (temp1 && temp6 && temp7 && p1.GetComponent<Plane>().item.name == p6.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p7.GetComponent<Plane>().item.name && p6.GetComponent<Plane>().item.name == p7.GetComponent<Plane>().item.name)
        {
            a++;
        }
        return a;
    }
    /// <summary>
    /// Counting version of IsInMill1, for the two lines through a midpoint.
    /// </summary>
    public int IsInNbMill1(GameObject p1, GameObject p2, GameObject p3, GameObject p4, GameObject p5)
    {
        int a = 0;
        GameObject temp1 = p1.GetComponent<Plane>().item;
        GameObject temp2 = p2.GetComponent<Plane>().item;
        GameObject temp3 = p3.GetComponent<Plane>().item;
        GameObject temp4 = p4.GetComponent<Plane>().item;
        GameObject temp5 = p5.GetComponent<Plane>().item;
        if (temp1 && temp2 && temp3 && p1.GetComponent<Plane>().item.name == p2.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name && p2.GetComponent<Plane>().item.name == p3.GetComponent<Plane>().item.name)
        {
            a++;
        }
        if (temp1 && temp4 && temp5 && p1.GetComponent<Plane>().item.name == p4.GetComponent<Plane>().item.name && p1.GetComponent<Plane>().item.name == p5.GetComponent<Plane>().item.name && p4.GetComponent<Plane>().item.name == p5.GetComponent<Plane>().item.name)
        {
            a++;
        }
        return a;
    }

    /// <summary>
    /// Lists the board points holding pieces named name that may be taken. Normally these are only
    /// pieces outside any complete line, but every such piece is listed when all are in lines, so
    /// the list is never empty while such pieces remain.
    /// </summary>
    public List<GameObject> pionCapture(string name)
    {
        List<GameObject> L = new List<GameObject>();
        GameObject p = GameObject.Find("Game");
        // The line test on all pieces decides which of the two scans below runs.
        if (instance.AllPiecesAreInMills(name))
        {
            for (int i = 0; i < 24; i++)
            {
                if (p.transform.GetChild(i).transform.childCount > 0)
                {
                    if (p.transform.GetChild(i).transform.GetChild(0).name.Equals(name))
                    {
                        L.Add(p.transform.GetChild(i).gameObject);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 24; i++)
            {
                if (p.transform.GetChild(i).transform.childCount > 0)
                {
                    if (p.transform.GetChild(i).transform.GetChild(0).name.Equals(name))
                    {
                        if (!instance.Mill(p.transform.GetChild(i).gameObject))
                        {
                            L.Add(p.transform.GetChild(i).gameObject);
                        }
                    }
                }
            }
        }
        return L;
    }

    /// <summary>
    /// Moves the piece pos into the first empty slot of the object named name and snaps it to that
    /// slot's position. With no empty slot (freepos returns -1) nothing changes, not even the
    /// highlight.
    /// </summary>
    public void capture(GameObject pos, string name)
    {
        GameObject g = GameObject.Find(name);
        int intfreepos = freepos(name);
        if (intfreepos != -1)
        {
            HighlightOwnedGameObj.highlight = true;
            // The highlight target is read before SetParent, so it is the point the piece is
            // leaving.
            HighlightOwnedGameObj.objectToHightLight = pos.transform.parent.gameObject;
            GameObject g1 = g.transform.GetChild(intfreepos).gameObject;
            // Reparenting takes the piece off its board point, so the board scans stop counting
            // it.
            pos.transform.SetParent(g1.transform);
            pos.transform.position = g1.transform.position;
        }
    }

    /// <summary>
    /// Returns the index of the first child of the named object that has no children, or -1 when
    /// all are filled. The object must exist, since Find returns null otherwise.
    /// </summary>
    public int freepos(string name)
    {
        int a = -1;
        GameObject g = GameObject.Find(name);
        for (int i = 0; i < g.transform.childCount; i++)
        {
            if (g.transform.GetChild(i).childCount == 0)
            {
                a = i;
                break;
            }
        }
        return a;
    }

}
