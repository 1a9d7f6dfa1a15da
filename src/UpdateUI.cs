/*
 * Drives the in-game HUD of a two-player board game and its paged tutorial. Each frame, Update
 * reads the GameManager and PlayerManager singletons and several static flags to refresh the
 * scores, points, both players' countdown timers, an elapsed-time clock, the instruction line and
 * short bonus popups. Message and bonus flags set elsewhere are shown here and then cleared by
 * methods run through Invoke after a delay. The tutorial panel has two modes. On a first run,
 * DisplayMoorabarabaTutorial opens pages as game milestones occur. Once the PlayerPrefs key
 * "Tutorial_OK" is 1, setting displayTutorial replays every page from the start. In both modes,
 * NextAstuce moves between pages using a set of boolean page flags, and ExitAstuce closes the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UpdateUI : MonoBehaviour
{

    [SerializeField]
    private Transform PanelForAstuce;

    /// <summary>
    /// While true, Update keeps the tutorial panel shown and resets it to its first page once,
    /// guarded by m. Only ExitAstuce clears it, and only when the tutorial is finished or moving
    /// has reached 3.
    /// </summary>
    public static bool displayTutorial; 

    /// <summary>
    /// Each object is one tutorial page, except the first page, which is the
    /// AstuceImage1/AstuceImage2 pair. NextAstuce and the DisplayNextAstuce methods show one page
    /// at a time by toggling these.
    /// </summary>
    public GameObject AstuceImage1, AstuceImage2, gamePhasesImage,placingCowsImage, astuce, aim, aim1, aim2, constraint1,constraint2, moveCow1, moveCow2, moveCow3, moveCow4, moveCow5, flyCow, finishingGame;

    public GameObject exitAstuceButton, nextAstuceButton;

    /// <summary>
    /// Page flags that mark the current tutorial page. NextAstuce tests them in a fixed if/else
    /// order, so the first flag that is true decides which page comes next.
    /// </summary>
    public bool pageAstuceEnCours=false, pageAstuceEnCours1=false, pageAimEnCours=false, pageFlyEnCours=false, pageConstraint1EnCours=false, pageConstraint2EnCours=false, pageAim2EnCours=false;
    public bool page1Encours = false, page2Encours = false, page3Encours = false, page4Encours = false, page5Encours = false, page6Encours = false,page7Encours=false,page8Encours=false, page9Encours=false;

    /// <summary>
    /// 0 means Update polls CheckIfAstuceDisplay every frame. It becomes 1 once the panel is seen
    /// open, so GameManager.astuceDisplay is raised only once. ExitAstuce puts it back to 0.
    /// </summary>
    private int testAstuceDisplay = 0;

    /// <summary>
    /// Set to 1 the first time the milestone page is scheduled, so DisplayNextAstuce is invoked
    /// only once.
    /// </summary>
    private int display = 0;
    /// <summary>
    /// Milestone state for the capture pages. At 0 the first capture page is armed; at 2 the second
    /// one is. Scheduling a page moves the value to 1 or 3, so each page is queued once. Being
    /// static, the value outlives this component.
    /// </summary>
    public static int firstmill = 0;
    /// <summary>
    /// Milestone state for the movement part of the tutorial. 0 becomes 1 when the movement page is
    /// queued, and 1 becomes 2 when the flying page is queued. NextAstuce sets 3 on reaching the
    /// last first-run page, which ExitAstuce takes as the tutorial being finished.
    /// </summary>
    public static int moving = 0;
    /// <summary>
    /// m is 0 until a requested tutorial has been reset to its first page, then 1. Being static, it
    /// is not reset when this component is recreated; ExitAstuce clears it when the tutorial closes.
    /// </summary>
    public static int m=0;

    /// <summary>
    /// Bonus flags, with the suffix giving the player whose label is used. SetBonusText shows a
    /// popup for each flag that is set and clears it, so each time a flag is raised it produces
    /// exactly one popup.
    /// </summary>
    public static bool fastMove2 =false;
    public static bool lowMove2=false;
    public static bool lateMove2=false;
    public static bool bonusTrio2=false;
    public static bool fastMove1 = false;
    public static bool lowMove1 = false;
    public static bool lateMove1 = false;
    public static bool bonusTrio1 = false;
    /// <summary>
    /// Values shown after "many mill + " when bonusTrio2 or bonusTrio1 is set.
    /// </summary>
    public static int nb2 = 1;
    public static int nb1 = 1;


    [SerializeField]
    private Text timerLabelGreen;
    [SerializeField]
    private Text timerLabelRed;

    [SerializeField]
    private Transform PanelForButton1;
    [SerializeField]
    private Transform PanelForButton2;

    [SerializeField]
    private Text InstructionText;

    [SerializeField]
    private Text LevelText;
    [SerializeField]
    private Text PrincipalTimer;

    [SerializeField]
    private Text ScoreText2;
    [SerializeField]
    private Text ScoreText1;
    [SerializeField]
    private Text PointsText1;
    [SerializeField]
    private Text PointsText2;
    [SerializeField]
    private Text BonusText2;
    [SerializeField]
    private Text BonusText1;
    [SerializeField]
    public GameObject sc1;
    public GameObject sc2;
    [SerializeField]
    public GameObject pt1;
    public GameObject pt2;
    [SerializeField]
    public GameObject t1;
    public GameObject t2;
    public GameObject inst;
    public GameObject pan1;
    public GameObject pan2;
    public GameObject levl;
    public GameObject fly1;
    /// <summary>
    /// Used in the turn and capture prompts. Awake replaces it with "Computer" in machine mode.
    /// </summary>
    private string player1Name = "Player 1";
    /// <summary>
    /// Elapsed seconds for the main clock. It grows only while either player's firstPlay is true
    /// and drops back to 0 otherwise.
    /// </summary>
    public float TimeInSeconds = 0;

    public GameObject computer;

    /// <summary>
    /// Runs before Start. It hides the tutorial panel when the tutorial is already finished. In
    /// machine mode it hides player 1's score, points, timer and fly widgets and shows the computer
    /// object.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetInt("Tutorial_OK") == 1)
        {
            PanelForAstuce.gameObject.SetActive(false);
        }
        if (PlayerManager.machinepaying)
        {
            computer.SetActive(true);
            LevelText.gameObject.SetActive(true);
            ScoreText1.gameObject.SetActive(false);
            PointsText1.gameObject.SetActive(false);
            sc1.gameObject.SetActive(false);
            pt1.gameObject.SetActive(false);
            t1.gameObject.SetActive(false);
            fly1.gameObject.SetActive(false);
            player1Name = "Computer";
        }
    }
    /// <summary>
    /// Zeroes the score labels. Player 1's labels are left untouched in machine mode because Awake
    /// has hidden them. Both timers and both button panels start hidden until Update turns them on.
    /// </summary>
    void Start()
    {
        ScoreText2.text = "0";
        PointsText2.text = "0";

        if (GameManager.instance.machinepaying)
        { 
        }
        else
        {
            ScoreText1.text = "0";
            PointsText1.text = "0";
                
        }
        timerLabelGreen.gameObject.SetActive(false);
        timerLabelRed.gameObject.SetActive(false);
        PanelForButton1.gameObject.SetActive(false);
        PanelForButton2.gameObject.SetActive(false);

        LevelText.text = "Level " + PlayerManager.instance.level;


    }

    // Update is called once per frame
    void Update()
    {
        // Once the game is over, the button panel and instructions are hidden and Time.timeScale 0
        // freezes time-based updates. The later checks on testover stop this method from
        // re-opening those panels.
        if (scriptbutton.testover == 1)
        {
            PanelForButton2.gameObject.SetActive(false);
            InstructionText.gameObject.SetActive(false);
            Time.timeScale = 0;
        }
        if (testAstuceDisplay == 0)
        {
            CheckIfAstuceDisplay();
        }
        // Milestone-driven tutorial pages are only checked while the tutorial has not been marked
        // finished.
        if (PlayerPrefs.GetInt("Tutorial_OK") != 1)
        {
            DisplayMoorabarabaTutorial();
        }
        // The m gate lets the panel reset to its first page only on the first frame of a request.
        // Later frames leave the page that NextAstuce has moved to alone.
        if (displayTutorial)
        {
            PanelForAstuce.gameObject.SetActive(true);
            if (m == 0) {
                AstuceImage1.SetActive(false);
                AstuceImage2.SetActive(false);
                gamePhasesImage.SetActive(false);
                placingCowsImage.SetActive(false);
                astuce.SetActive(false);
                aim.SetActive(false);
                aim1.SetActive(false);
                aim2.SetActive(false);
                constraint1.SetActive(false);
                constraint2.SetActive(false);
                moveCow1.SetActive(false);
                moveCow2.SetActive(false);
                moveCow3.SetActive(false);
                moveCow4.SetActive(false);
                moveCow5.SetActive(false);
                flyCow.SetActive(false);
                // After every page is hidden, only the first page pair is shown again, with the
                // Next button enabled.
                AstuceImage1.SetActive(true);
                AstuceImage2.SetActive(true);
                finishingGame.SetActive(false);
           
                nextAstuceButton.SetActive(true);
                m = 1;
            }


          
        }
        else if (PlayerPrefs.GetInt("Tutorial_OK") == 1) 
        {
            PanelForAstuce.gameObject.SetActive(false);
        }
        Instruction();
        UpdateTime();
        SetBonusText();
        UpdateScore();
        // Both countdowns are formatted every frame, even while their labels are hidden, so the
        // labels are already current when shown.
        timerLabelGreen.text = FormatTime(GameManager.instance.TimeRemainingForV);
        timerLabelRed.text = FormatTime(GameManager.instance.TimeRemainingForR );

        // When ThreeRedPieceLift is set, the red timer and the second button panel are shown. The
        // green case shows its widgets only outside machine mode, but playerCanFly is set in both
        // cases.
        if (GameManager.instance.ThreeRedPieceLift && scriptbutton.testover != 1)
        {
            timerLabelRed.gameObject.SetActive(true);
            PanelForButton2.gameObject.SetActive(true);
            GameManager.instance.playerCanFly = true;

        }
        if (GameManager.instance.ThreeGreenPieceLift && scriptbutton.testover != 1)
        {
            if (!GameManager.instance.machinepaying)
            {
                PanelForButton1.gameObject.SetActive(true);
                timerLabelGreen.gameObject.SetActive(true);
            }
            GameManager.instance.playerCanFly = true;

        }
    }

    /// <summary>
    /// Each milestone queues its page with a 0.7 s Invoke and advances its guard at once. Without
    /// that, the page would be queued again on every frame of the delay.
    /// </summary>
    private void DisplayMoorabarabaTutorial() {
        if (display == 0 && GameManager.instance.NbPiecesRestantes("PieceForPlayer2") == 1 && GameManager.instance.NbPiecesRestantes("PieceForPlayer1") == 1){
            Invoke("DisplayNextAstuce", 0.7f);
            display = 1;
        }
     
            // The first frame on which either player must capture opens the first capture page.
            if (firstmill==0)
            {
                if (GameManager.instance.Player1MustCapture || GameManager.instance.Player2MustCapture)
                {

                    Invoke("DisplayNextAstuce1", 0.7f);
                    firstmill=1;//variable permet de dire que la page moulin a deja affiche une fois
                }
            } 
            // The second capture page fires only once firstmill equals 2, on the next frame on
            // which a capture is pending.
            if (firstmill == 2)
            {
                if (GameManager.instance.Player1MustCapture || GameManager.instance.Player2MustCapture)
                {
                    Invoke("DisplayNextAstuce2", 0.7f);
                    firstmill = 3;
                }
            }

        // The movement page opens on the first frame on which PlayerCanMoveOnTheBoard returns
        // true.
        if (moving == 0 && GameManager.instance.PlayerCanMoveOnTheBoard()) { 
            Invoke("DisplayNextAstuce3", 0.7f);
            moving = 1;
        }
        // After the movement page, the flying page opens when either ThreeRedPieceLift or
        // ThreeGreenPieceLift is set.
        if (moving == 1)
        {
            if (GameManager.instance.ThreeRedPieceLift || GameManager.instance.ThreeGreenPieceLift)
            {
                Invoke("DisplayNextAstuce4", 0.7f);
                moving = 2;
            }
        }
    }
    /// <summary>
    /// For each raised flag, this writes a popup, schedules a hide 1 s later and clears the flag.
    /// For example, a stored "fastMove" of 10 at level 3 shows " + 30". If several flags for one
    /// player are set in the same frame, the last one written wins the label, and each schedules
    /// its own hide.
    /// </summary>
    public void SetBonusText()
    {
        if (fastMove2)
        {
            BonusText2.gameObject.SetActive(true);
            BonusText2.text = " + "+ (PlayerPrefs.GetInt("fastMove" ) * PlayerManager.instance.level);
            Invoke("DesactivateBonusText2", 1);
            fastMove2 = false;
        }
        if (lowMove2)
        {
            BonusText2.gameObject.SetActive(true);
            BonusText2.text = " + "+(PlayerPrefs.GetInt("lowMove") * PlayerManager.instance.level);
            Invoke("DesactivateBonusText2", 1);
            lowMove2 = false;
        }
        if (lateMove2)
        {
            BonusText2.gameObject.SetActive(true);
            BonusText2.text = " + "+(PlayerPrefs.GetInt("lateMove") * PlayerManager.instance.level);
            Invoke("DesactivateBonusText2", 1);
            lateMove2 = false;
        }
        if (bonusTrio2)
        {
            BonusText2.gameObject.SetActive(true);
            BonusText2.text = "many mill + " + nb2;
            Invoke("DesactivateBonusText2", 1);
            bonusTrio2 = false;
        }
      
        if (fastMove1)
        {
            BonusText1.gameObject.SetActive(true);
            BonusText1.text = " + "+(PlayerPrefs.GetInt("fastMove") * PlayerManager.instance.level);
            Invoke("DesactivateBonusText1", 1);
            fastMove1 = false;
        }
        if (lowMove1)
        {
            BonusText1.gameObject.SetActive(true);
            BonusText1.text = " + "+(PlayerPrefs.GetInt("lowMove") * PlayerManager.instance.level);
            Invoke("DesactivateBonusText1", 1);
            lowMove1 = false;
        }
        if (lateMove1)
        {
            BonusText1.gameObject.SetActive(true);
            BonusText1.text = " + "+(PlayerPrefs.GetInt("lateMove") * PlayerManager.instance.level);
            Invoke("DesactivateBonusText1", 1);
            lateMove1 = false;
        }
        if (bonusTrio1)
        {
            BonusText1.gameObject.SetActive(true);
            BonusText1.text = "many mill + " + nb1;
            Invoke("DesactivateBonusText1", 1);
            bonusTrio1 = false;
        }
    }
    /// <summary>
    /// Called through Invoke by its name string, so renaming it would silently stop the popup from
    /// hiding.
    /// </summary>
    public void DesactivateBonusText1()
    {
        BonusText1.gameObject.SetActive(false);
    }
    public void DesactivateBonusText2()
    {
        BonusText2.gameObject.SetActive(false);
    }
    /// <summary>
    /// Copies scores and points from PlayerManager every frame. Player 1 is skipped in machine
    /// mode.
    /// </summary>
    public void UpdateScore() {

        int score2 = PlayerManager.instance.Player2_Score;
        float pts2 = PlayerManager.instance.pointsThisLevel2;
        ScoreText2.text = score2.ToString();
        PointsText2.text = pts2.ToString();


        if (GameManager.instance.machinepaying)
        {
          
        }

        else
        {
            int score1 = PlayerManager.instance.Player1_Score;
            float pts1 = PlayerManager.instance.pointsThisLevel1;
          
            ScoreText1.text = score1.ToString();
            PointsText1.text = pts1.ToString();

        }
    }

    /// <summary>
    /// Writes the instruction line every frame, and later assignments override earlier ones. The
    /// prison and badMovementAtBegining messages therefore take priority. Error flags stay set
    /// until the matching ResetMessage method clears them. Because this runs each frame, an Invoke
    /// is queued again on every frame the flag stays set, and the first of these clears the flag
    /// about 2 s after it was first seen.
    /// </summary>
    public void Instruction()
    {
        if(GameManager.instance.NBCM)
        {
            InstructionText.text = "Any player is allowed to capture one piece from other";
        }
        // The non-short-circuit & gives the same result as &&. On player 1's turn with no capture
        // pending, a normal turn prompt also resets capturing to 0.
        if (GameManager.instance.hand == 1 & !GameManager.instance.Player2MustCapture & !GameManager.instance.Player1MustCapture)
        {
            if (GameManager.instance.playerCannotMoveOnTheBoard)
            {
                InstructionText.text = "You Cannot Move Yet on The Board";
                Invoke("ResetMessageForMovementOnTheBoard", 2);
            }
            else if(GameManager.instance.NBCM)
            { 
                InstructionText.text = "Any player will shoot one piece from other";
            }
            else
            {
                InstructionText.text = player1Name + "  Turn";
                GameManager.instance.capturing = 0;
            }
        }
        if (GameManager.instance.hand == 2 & !GameManager.instance.Player2MustCapture & !GameManager.instance.Player1MustCapture)
        {
          if (GameManager.instance.playerCannotMoveOnTheBoard)
            {
                InstructionText.text = "You Cannot Move Yet on The Board";
                Invoke("ResetMessageForMovementOnTheBoard", 2);
            }
           else if(GameManager.instance.NBCM)
            {
                InstructionText.text = "Any player will shoot one piece from other";
            }
            else
            {
                 InstructionText.text = Player2.playerName + " Turn";
               
            }
        }
        // capturing is set to 2 while a capture is pending. A mill, bad-movement or bad-capture
        // flag replaces the prompt with its error message.
        if (GameManager.instance.Player1MustCapture )
        {
            GameManager.instance.capturing = 2;
            InstructionText.text = player1Name + "  capture a piece ";
            if (GameManager.instance.mill)
            {
                InstructionText.text = "A Mill Cannot be Broken By capture";
                Invoke("ResetMessageForMill", 2);
            }
            else if (GameManager.instance.badMovementForCapture)
            {
                InstructionText.text = "Place this piece In your Prison";
                Invoke("ResetMessageForbadMovementForCapture", 2);
            }
            else if (GameManager.instance.badCapture)
            {
                InstructionText.text = "This piece cannot be captured";
                Invoke("ResetMessageForbadCapture", 2);
            }
            else InstructionText.text = player1Name +"  Capture a piece " ;
        }
        // In machine mode the human is player 2, so the prompt says "You".
        if (GameManager.instance.Player2MustCapture)
        {
            if (GameManager.instance.machinepaying)
            {
                InstructionText.text = "You capture a piece ";
            }
            else InstructionText.text = Player2.playerName + " capture a piece ";
            GameManager.instance.capturing = 2;
            if (GameManager.instance.mill)
            {
                InstructionText.text = "A Mill Cannot be Broken By Capture";
                Invoke("ResetMessageForMill", 2);
            }
            else if (GameManager.instance.badMovementForCapture)
            {
                InstructionText.text = "Place this piece In your Prison";
                Invoke("ResetMessageForbadMovementForCapture", 2);
            }
            else if (GameManager.instance.badCapture)
            {
                InstructionText.text = "This piece cannot be captured";
                Invoke("ResetMessageForbadCapture", 2);
            }
            else if (GameManager.instance.machinepaying)
            {
                InstructionText.text = "You capture a piece ";
            }
            else InstructionText.text = Player2.playerName + " capture a piece " ;
        }

        if (GameManager.instance.prison)
        {
            InstructionText.text = "This Piece is prisoner";
            Invoke("ResetMessageForPrison", 2);
        }
        if (GameManager.instance.badMovementAtBegining)
        {
            InstructionText.text = "Place this piece On the Principal Board";
            Invoke("ResetMessageForbadMovementAtBegining", 2);
        }
    }

    /// <summary>
    /// The ResetMessage methods are Invoke targets called by name. Each clears one GameManager flag
    /// so that Instruction stops showing its message.
    /// </summary>
    public void ResetMessageForPrison()
    {
        GameManager.instance.prison = false;
    }
    public void ResetMessageForMill()
    {
        GameManager.instance.mill = false;
    }
    public void ResetMessageForbadMovementForCapture()
    {
        GameManager.instance.badMovementForCapture = false;
    }
    public void ResetMessageForbadMovementAtBegining()
    {
        GameManager.instance.badMovementAtBegining = false;
    }
    public void ResetMessageForbadCapture()
    {
        GameManager.instance.badCapture = false;
    }
    public void ResetMessageForMovementOnTheBoard()
    {
        GameManager.instance.playerCannotMoveOnTheBoard = false;
    }
    /// <summary>
    /// Gives minutes and zero-padded seconds. For example, 125.7 gives 2 (floor of 2.095) and 5
    /// (floor of 5.7), shown as "2:05".
    /// </summary>
    string FormatTime(float timeInSeconds)
    {
        return string.Format("{0}:{1:00}", Mathf.FloorToInt(timeInSeconds / 60F), Mathf.FloorToInt((timeInSeconds % 60)));
    }
    /// <summary>
    /// Minutes are never zero-padded. For example, 45.3 s shows "0:45". At 3725 s, minutes is 62
    /// and Ceil(62.08) = 63 is at least 59, so the split gives hours 1 and minutes 2, shown as
    /// "1:2:05". At 3500 s, hours comes out 0, so "58:20" is shown.
    /// </summary>
    public void UpdateTime()
    {
        float second = 0;
        float minutes = 0;
        float hours = 0;
        string s = string.Empty;
        string time = string.Empty;

        if (Player2.firstPlay || Player1.firstPlay)
        {
            TimeInSeconds += Time.deltaTime;
        }
        else TimeInSeconds = 0;
        
        second = Mathf.Floor(TimeInSeconds);
        // Below 59 s the minutes stay 0; the seconds are floored throughout.
        if (Mathf.Ceil(TimeInSeconds) >= 59)
        {
            minutes = Mathf.Floor(TimeInSeconds / 60);
        
            if (Mathf.Ceil(TimeInSeconds / 60) >= 59)
            {
                hours = Mathf.Floor(minutes / 60);
                minutes = Mathf.Floor(minutes % 60);
            }
            second = Mathf.Floor(TimeInSeconds % 60);
        }
        if (second < 10)
        {
            s = "0" + second;
        }
        else s = second.ToString();
       


        if (hours == 0)
        {
          time = minutes + ":" + s;

        }
        else {
            time = hours + ":" + minutes + ":" + s;
        }

        PrincipalTimer.text = time;

    }
    /// <summary>
    /// Also clears GameManager.astuceDisplay and testAstuceDisplay, so CheckIfAstuceDisplay reports
    /// the next opening of the panel.
    /// </summary>
    public void ExitAstuce() {

        GameManager.instance.astuceDisplay = false;
      testAstuceDisplay = 0;


        PanelForAstuce.gameObject.SetActive(false);
        pageAstuceEnCours = false;
        pageAimEnCours = false;
        page9Encours = false;
        pageFlyEnCours = false;
        pageConstraint1EnCours = false;
        pageConstraint2EnCours = false;
        pageAim2EnCours = false;
        page2Encours = false;
        page3Encours = false;
        page4Encours = false;
        page5Encours = false;
        page6Encours = false;
        page7Encours = false;
        page8Encours = false;
        pageAstuceEnCours1 = false;

        scriptbutton.resuming = true;
        // The game stays paused and displayTutorial stays set until the tutorial is finished (or
        // its last page reached); resuming is raised in both cases. A tutorial requested again
        // starts from its first page.
        if (PlayerPrefs.GetInt("Tutorial_OK") == 1 || moving == 3) {
           
            scriptbutton.resuming = true;
            scriptbutton.isPaused = false;
            displayTutorial = false;
            m = 0;
        }
        
        // Storing Tutorial_OK = 1 makes the next Awake hide the panel and stops
        // DisplayMoorabarabaTutorial from running. NextAstuce then switches to its replay chain.
        if (moving == 3) {
           
            PlayerPrefs.SetInt("Tutorial_OK", 1);
        }
    }

    /// <summary>
    /// Invoked by name after the first milestone. It shows the aim page with the exit button. The
    /// first-run chain of NextAstuce has no branch for pageAimEnCours, so this page is left through
    /// ExitAstuce.
    /// </summary>
    public void DisplayNextAstuce() {
        PanelForAstuce.gameObject.SetActive(true);
        astuce.SetActive(false);
        exitAstuceButton.SetActive(true);
        aim.SetActive(true);
        pageAimEnCours = true;
    }

    /// <summary>
    /// Opened by the first capture. It moves to aim1 with Next enabled. Setting page3Encours makes
    /// the next NextAstuce call show aim2.
    /// </summary>
    public void DisplayNextAstuce1()
    {
        PanelForAstuce.gameObject.SetActive(true);
        aim.SetActive(false);
        astuce.SetActive(false);
        exitAstuceButton.SetActive(false);
        aim1.SetActive(true);
        nextAstuceButton.SetActive(true);
        pageAimEnCours = false;
        page3Encours = true;
    }

    /// <summary>
    /// Opened by the second capture. It shows constraint1 with the exit button.
    /// </summary>
    public void DisplayNextAstuce2()
    {
        PanelForAstuce.gameObject.SetActive(true);
        aim2.SetActive(false);
        constraint1.SetActive(true);
        exitAstuceButton.SetActive(true);
        pageConstraint1EnCours = true;
    }

    /// <summary>
    /// Opened when movement becomes possible. It shows moveCow1, and setting page4Encours lets
    /// NextAstuce walk through moveCow2 to moveCow5 and then constraint2.
    /// </summary>
    public void DisplayNextAstuce3()
    {
        PanelForAstuce.gameObject.SetActive(true);
        constraint1.SetActive(false);
        exitAstuceButton.SetActive(false);
        moveCow1.SetActive(true);
        nextAstuceButton.SetActive(true);
        page4Encours = true;
    }

    /// <summary>
    /// Opened by the flying milestone. It shows flyCow, so the next NextAstuce call reaches
    /// finishingGame and sets moving to 3.
    /// </summary>
    public void DisplayNextAstuce4()
    {
        PanelForAstuce.gameObject.SetActive(true);
        constraint2.SetActive(false);
        exitAstuceButton.SetActive(false);
        flyCow.SetActive(true);
        nextAstuceButton.SetActive(true);
        pageFlyEnCours = true;
        pageConstraint2EnCours = false;

    }
    /// <summary>
    /// True only while both images of the first page are active.
    /// </summary>
    public bool Page1EnCours()
    {
        if (AstuceImage1.activeSelf && AstuceImage2.activeSelf) {
            return true;
        }
        return false;
    }
    public bool Page2EnCours()
    {
        if (gamePhasesImage.activeSelf)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Holds two chains. While the tutorial is unfinished, each segment between milestones ends on
    /// a page that hides Next and shows Exit, so play resumes until the next milestone re-opens the
    /// panel. Once finished, the replay chain walks every page in order with Next kept on until the
    /// last page. Each branch clears its own flag and sets the next one.
    /// </summary>
    public void NextAstuce()
    {
        if (PlayerPrefs.GetInt("Tutorial_OK") != 1)
        {
            if (AstuceImage1.activeSelf && AstuceImage2.activeSelf)
            {
                AstuceImage1.SetActive(false);
                AstuceImage2.SetActive(false);
                gamePhasesImage.SetActive(true);
                page2Encours = true;
            }
            else if (page2Encours)
            {
                gamePhasesImage.SetActive(false);
                placingCowsImage.SetActive(true);
                page2Encours = false;
                pageAstuceEnCours = true;
            }
            else if (pageAstuceEnCours1)
            {
                astuce.SetActive(false);
                nextAstuceButton.SetActive(false);
                aim.SetActive(true);
                exitAstuceButton.SetActive(true);
                pageAimEnCours = true;
                pageAstuceEnCours1 = false;
            }
            else if (pageAstuceEnCours)
            {
                placingCowsImage.SetActive(false);
                nextAstuceButton.SetActive(false);
                astuce.SetActive(true);
                exitAstuceButton.SetActive(true);
                pageAstuceEnCours = false;
                pageAstuceEnCours1 = true;
            }
            else if (page3Encours)
            {
                aim1.SetActive(false);
                aim2.SetActive(true);
                nextAstuceButton.SetActive(false);
                exitAstuceButton.SetActive(true);
                page3Encours = false;
                pageAim2EnCours = true;
            }
            else if (page4Encours)
            {
                moveCow1.SetActive(false);
                moveCow2.SetActive(true);
                page4Encours = false;
                page5Encours = true;
            }

            else if (page5Encours)
            {
                moveCow2.SetActive(false);
                moveCow3.SetActive(true);
                page5Encours = false;
                page6Encours = true;
            }

            else if (page6Encours)
            {
                moveCow3.SetActive(false);
                moveCow4.SetActive(true);
                page6Encours = false;
                page7Encours = true;
            }
            else if (page7Encours)
            {
                moveCow4.SetActive(false);
                moveCow5.SetActive(true);
                page7Encours = false;
                page8Encours = true;
            }

            else if (page8Encours)
            {
                moveCow5.SetActive(false);
                constraint2.SetActive(true);
                nextAstuceButton.SetActive(false);
                exitAstuceButton.SetActive(true);
                page8Encours = false;
                pageConstraint2EnCours = true;
            }

            else if (pageFlyEnCours)
            {
                flyCow.SetActive(false);
                finishingGame.SetActive(true);
                nextAstuceButton.SetActive(false);
                exitAstuceButton.SetActive(true);
                pageFlyEnCours = false;
                page9Encours = true;
                // Reaching the final page marks the first run as complete. ExitAstuce then ends
                // the tutorial and stores Tutorial_OK.
                moving = 3;
            }
        }

        else if (AstuceImage1.activeSelf && AstuceImage2.activeSelf)
        {
            AstuceImage1.SetActive(false);
            AstuceImage2.SetActive(false);
            gamePhasesImage.SetActive(true);
            page2Encours = true;
            exitAstuceButton.SetActive(true);
            nextAstuceButton.SetActive(true);
        }
        else if (page2Encours)
        {
            gamePhasesImage.SetActive(false);
            placingCowsImage.SetActive(true);
            page2Encours = false;
            pageAstuceEnCours = true;
            exitAstuceButton.SetActive(true);
            nextAstuceButton.SetActive(true);
        }
        else if (pageAstuceEnCours1)
        {
            astuce.SetActive(false);
            nextAstuceButton.SetActive(true);
            aim.SetActive(true);
            exitAstuceButton.SetActive(true);
            pageAimEnCours = true;
            pageAstuceEnCours1 = false;
        }
        else if (pageAstuceEnCours)
        {
            placingCowsImage.SetActive(false);
            nextAstuceButton.SetActive(true);
            astuce.SetActive(true);
            exitAstuceButton.SetActive(true);
            pageAstuceEnCours = false;
            pageAstuceEnCours1 = true;
        }
        else if (pageAimEnCours)
        {
            aim.SetActive(false);
            aim1.SetActive(true);
            page3Encours = true;
            nextAstuceButton.SetActive(true);
            exitAstuceButton.SetActive(true);
            pageAimEnCours = false;
        }
        else if (page3Encours)
        {
            aim1.SetActive(false);
            aim2.SetActive(true);
            nextAstuceButton.SetActive(true);
            exitAstuceButton.SetActive(true);
            page3Encours = false;
            pageAim2EnCours = true;
        }
        else if (pageAim2EnCours)
        {
            aim2.SetActive(false);
            moveCow1.SetActive(true);
            page4Encours = true;
            pageAim2EnCours = false;
            nextAstuceButton.SetActive(true);
            exitAstuceButton.SetActive(true);
        }
        else if (page4Encours)
        {
            moveCow1.SetActive(false);
            moveCow2.SetActive(true);
            page4Encours = false;
            page5Encours = true;
            exitAstuceButton.SetActive(true);
            nextAstuceButton.SetActive(true);
        }

        else if (page5Encours)
        {
            moveCow2.SetActive(false);
            moveCow3.SetActive(true);
            page5Encours = false;
            page6Encours = true;
            exitAstuceButton.SetActive(true);
            nextAstuceButton.SetActive(true);
        }

        else if (page6Encours)
        {
            moveCow3.SetActive(false);
            moveCow4.SetActive(true);
            page6Encours = false;
            page7Encours = true;
            exitAstuceButton.SetActive(true);
            nextAstuceButton.SetActive(true);
        }
        else if (page7Encours)
        {
            moveCow4.SetActive(false);
            moveCow5.SetActive(true);
            page7Encours = false;
            page8Encours = true;
            exitAstuceButton.SetActive(true);
            nextAstuceButton.SetActive(true);
        }

        else if (page8Encours)
        {
            // nextAstuceButton is left on from the previous page, so the following NextAstuce call
            // can still reach the fly page.
            moveCow5.SetActive(false);
            constraint2.SetActive(true);
            exitAstuceButton.SetActive(true);
            page8Encours = false;
            pageConstraint2EnCours = true;
        }
 
        else if(pageConstraint2EnCours)
        {
            constraint2.SetActive(false);
            flyCow.SetActive(true);
            nextAstuceButton.SetActive(true);
            exitAstuceButton.SetActive(true);
            pageFlyEnCours = true;
            pageConstraint2EnCours = false;
        }

        else if (pageFlyEnCours)
        {
            flyCow.SetActive(false);
            finishingGame.SetActive(true);
            nextAstuceButton.SetActive(false);
            exitAstuceButton.SetActive(true);
            pageFlyEnCours = false;
            page9Encours = true;
        }
    }

    /// <summary>
    /// Reports an open panel to GameManager. Setting testAstuceDisplay stops Update from polling
    /// again until ExitAstuce resets it.
    /// </summary>
    public void CheckIfAstuceDisplay() {
        if (PanelForAstuce.gameObject.activeSelf)
        {
            GameManager.instance.astuceDisplay = true;
           testAstuceDisplay = 1;
        }
    }
}
