/*
 * Runs the main menu. It spins two images each frame and switches between a first button level
 * (online, offline, tutorial) and a second level (single, duo, back). It sets static flags such as
 * PlayerManager.machinepaying, isonline and PlayerPrefs keys before loading the next scene. In the
 * tutorial slide pager, each NextAstuce call finds the current page from a chain of boolean flags,
 * hides that page's image and shows the next one. The static restart flag is polled in Update, so
 * other code can send the menu back to its first level.
 */
using UnityEngine;
using UnityEngine.UI;


public class Intro : MonoBehaviour
{
	
    [SerializeField]private GameObject player1WinImage;
    [SerializeField]private GameObject gameTitle;
    [SerializeField]private GameObject player2winImage;
    private float startingY1;
    private float startingY2;

    public GameObject loader;
    public GameObject phoneNumberPanel;
    [SerializeField]
	private Transform PanelForAstuce;
	
    public GameObject AstuceImage1;
	public GameObject AstuceImage2;
    public GameObject gamePhasesImage;
    public GameObject placingCowsImage;
	public GameObject astuce;
	public GameObject aim;
	public GameObject aim1;
    public GameObject aim2;
    public GameObject constraint1;
    public GameObject constraint2;
	public GameObject moveCow1;
	public GameObject moveCow2;
	public GameObject moveCow3;
	public GameObject moveCow4;
	public GameObject moveCow5;
	public GameObject flyCow;
	public GameObject finishingGame;
	public GameObject exitAstuceButton;
	public GameObject nextAstuceButton;
	/// <summary>
	/// Page flags for the tutorial. NextAstuce tests them in its own fixed if/else order, acts on
	/// the first one that is set, clears it and sets its successor, so normally only one is true at
	/// a time.
	/// </summary>
	public bool pageAstuceEnCours = false;
	public bool pageAstuceEnCours1 = false;
	public bool pageAimEnCours = false;
	public bool pageFlyEnCours = false;
	public bool pageConstraint1EnCours = false;
    public bool pageConstraint2EnCours = false;
    public bool pageAim2EnCours = false;
    public bool page1Encours = false;
    public bool page2Encours = false;
    public bool page3Encours = false;
    public bool page4Encours = false;
    public bool page5Encours = false;
    public bool page6Encours = false;
    public bool page7Encours = false;
    public bool page8Encours = false;
    public bool page9Encours = false;
    int testAstuceDisplay = 0;
    int display = 0;
    public static int firstmill = 0;
    public static int moving = 0;
    public static int m = 0;

    static public bool displayTutorial = false;

    [SerializeField]
    private float floatSpeed = 0.5f;
    /// <summary>
    /// Sets the spin rate in turns per second. Spin turns each image by 360 * rotateSpeed degrees
    /// per second, so the default 1.0 gives one full turn each second.
    /// </summary>
    [SerializeField]
    private float rotateSpeed = 1.0f;
    [SerializeField]
    private float movementDistance = 0.5f;

    private bool isMovingUp = true;
 
    /// <summary>
    /// SingleButton, DuoButton and bback form the second menu level. bonline, boffline and
    /// tutorialButton form the first. offline, back, OKButton and the restart branch of Update
    /// switch between the two levels.
    /// </summary>
    [SerializeField]
    private GameObject SingleButton;
    [SerializeField]
    private GameObject DuoButton;
    [SerializeField]
    private GameObject bonline;
    [SerializeField]
    private GameObject exitButton;
    [SerializeField]
    private GameObject tutorialButton;
    [SerializeField]
    private GameObject boffline;
    [SerializeField]
    private GameObject bback;



    /// <summary>
    /// Plays son on most clicks. Only back plays soncritical.
    /// </summary>
    public AudioSource source;
    public AudioClip son;
    public AudioClip soncritical;

    /// <summary>
    /// These are static, so other code can set them without a reference to this component, and they
    /// keep their values across scene loads.
    /// </summary>
    public static bool isonline = false;
    public static bool restart = false;

    /// <summary>
    /// onlineMenu shows these two options. joinAnyone and joinAspecificPerson hide them again
    /// before loading their scenes.
    /// </summary>
    [SerializeField]
    private GameObject online1;
    [SerializeField]
    private GameObject online2;

    // Start is called before the first frame update
    void Start()
    {
        // Gives each image a random starting angle from 0 to 360 degrees around its own up axis,
        // so the two images usually spin out of step.
        startingY1 =player1WinImage.transform.position.y;
        player1WinImage.transform.Rotate(player1WinImage.transform.up, Random.Range(0.0f, 360.0f));

        startingY2 = player2winImage.transform.position.y;
        player2winImage.transform.Rotate(player2winImage.transform.up, Random.Range(0.0f, 360.0f));
    }

    // Update is called once per frame
    void Update()
    {
        // Spin runs every frame, before the restart check.
        Spin();
        if (restart)
        {
            isonline = false;

            // Resets the menu to the first level, like back but with son instead of soncritical.
            source.PlayOneShot(son);
            
            bonline.SetActive(true);
            boffline.SetActive(true);
            tutorialButton.SetActive(true);
            SingleButton.SetActive(false);
            DuoButton.SetActive(false);
            bback.SetActive(false);

            // Clearing the flag makes the reset happen once per request instead of every frame.
            restart = false;
        }
        
    }

    public void StartSingle()
    {
        source.PlayOneShot(son);
        // Set before the load starts. Because the field is static, its value is still there in the
        // loaded scene.
        PlayerManager.machinepaying = true;

        // The coroutine runs on this component, not on the Loader. It shows the loading overlay
        // and loads WelcomeScene asynchronously, moving the bar each frame.
        StartCoroutine(loader.GetComponent<Loader>().displayLoadingScreen("WelcomeScene", "Wait while loading......") );
    }


    public void StartCouple()
    {
        source.PlayOneShot(son);
        PlayerManager.machinepaying = false;
        // When isonline is true, this click only plays the sound and clears machinepaying; no
        // scene change follows.
        if (!isonline)
        {
             // Loads the scene directly, with no loading overlay, unlike StartSingle's load
             // through Loader.
             Application.LoadLevel("MooRabaraba_Scene01");
            
        }
        
    }

    /// <summary>
    /// Hides the first menu level and shows the second, where single, duo and back are offered.
    /// </summary>
    public void offline()
    {
        source.PlayOneShot(son);
        bonline.SetActive(false);
        boffline.SetActive(false);
        tutorialButton.SetActive(false);

        SingleButton.SetActive(true);
        DuoButton.SetActive(true);
        bback.SetActive(true);
    }

    /// <summary>
    /// Loads the networking scene at once, while onlineMenu first offers the two join options.
    /// </summary>
    public void online()
    {
        isonline = true;

        source.PlayOneShot(son);
        bonline.SetActive(false);
        boffline.SetActive(false);
        tutorialButton.SetActive(false);
        
        Application.LoadLevel("MooRabarabaNetworkingScene");
    }

    public void onlineMenu()
    {
        isonline = true;

        source.PlayOneShot(son);
        bonline.SetActive(false);
        boffline.SetActive(false);
        tutorialButton.SetActive(false);

        online1.SetActive(true);
        online2.SetActive(true);

    }

    public void joinAnyone()
    {
        isonline = true;

        online1.SetActive(false);
        online2.SetActive(false);
        Application.LoadLevel("MooRabarabaNetworkingScene");
        // This write still runs after the load call, because the scene change only happens after
        // the current frame. The value 1 marks the join-anyone path; joinAspecificPerson writes 2.
        PlayerPrefs.SetInt("online", 1);
    }

    public void joinAspecificPerson()
    {
        isonline = true;


        online1.SetActive(false);
        online2.SetActive(false);
        Application.LoadLevel("NetworkConnexionScene");
        PlayerPrefs.SetInt("online", 2);
    }

    /// <summary>
    /// Undoes offline and clears isonline, so a later StartCouple loads the local scene again.
    /// </summary>
    public void back()
    {
        isonline = false;
        source.PlayOneShot(soncritical);
        bonline.SetActive(true);
        boffline.SetActive(true);
        tutorialButton.SetActive(true);

        SingleButton.SetActive(false);
        DuoButton.SetActive(false);
        bback.SetActive(false);

    }


    void Spin()
    {
        // The axis is this object's up, not each image's own up as used in Start. Time.deltaTime
        // makes the rate independent of frame rate: with rotateSpeed 1 and a 0.02 s frame, each
        // image turns 7.2 degrees.
        player1WinImage.transform.Rotate(transform.up, 360.0f * rotateSpeed * Time.deltaTime);
        player2winImage.transform.Rotate(transform.up, 360.0f * rotateSpeed * Time.deltaTime);
    }



    public void Tutorial()
    {
        // GetInt returns 0 for a missing key. A player without Tutorial_OK set to 1 is sent into
        // the game scene with newPlayerSet and machinepaying set; otherwise the slide pages are
        // shown.
        if (PlayerPrefs.GetInt("Tutorial_OK") != 1)
        {
            source.PlayOneShot(son);
            PlayerManager.newPlayerSet = true;
            Application.LoadLevel("MooRabaraba_Scene01");
            // This still takes effect, because the scene change from the previous line happens
            // only after this frame.
            PlayerManager.machinepaying = true;
        }
        else
        {
            // Hides the menu and the spinning images so that only the tutorial panel is visible.
            player1WinImage.SetActive(false);
            player2winImage.SetActive(false);
            bonline.SetActive(false);
            boffline.SetActive(false);
            exitButton.SetActive(false);
            tutorialButton.SetActive(false);
            gameTitle.SetActive(false);

            PanelForAstuce.gameObject.SetActive(true);

            // Every page is hidden first, because ExitAstuce only hides the panel. Without this,
            // an image left active by an earlier exit would show together with page one.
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
            finishingGame.SetActive(false);


            AstuceImage1.SetActive(true);
            AstuceImage2.SetActive(true);
            nextAstuceButton.SetActive(true);
            // Starts the flag chain that NextAstuce follows.
            page1Encours = true;
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Restores the menu, hides the panel and clears the page flags, so no later NextAstuce step
    /// runs on leftover state.
    /// </summary>
    public void ExitAstuce()
    {
        player1WinImage.SetActive(true);
        player2winImage.SetActive(true);
        bonline.SetActive(true);
        boffline.SetActive(true);
        exitButton.SetActive(true);
        tutorialButton.SetActive(true);
        gameTitle.SetActive(true);
        PanelForAstuce.gameObject.SetActive(false);
        pageAstuceEnCours = false;
        pageAimEnCours = false;
        pageFlyEnCours = false;
        pageConstraint1EnCours = false;
        pageConstraint2EnCours= false;
        pageAim2EnCours= false;
        
        page2Encours = false;
        page3Encours = false;
        page4Encours = false;
        page5Encours = false;
        page6Encours = false;
        page7Encours = false;
        page8Encours = false;
        page9Encours = false;
        pageAstuceEnCours1 = false; 
    }

    /// <summary>
    /// The pages run in this order: tips 1 and 2, game phases, placing cows, the tip, aim, aim1,
    /// aim2, moveCow1 to moveCow5, constraint2, flyCow and finishingGame. Each call moves exactly
    /// one step.
    /// </summary>
    public void NextAstuce()
    {
        

        if(page1Encours)
        {
            
            AstuceImage1.SetActive(false);
            AstuceImage2.SetActive(false);
            gamePhasesImage.SetActive(true);

            page1Encours = false;
            page2Encours = true;

             exitAstuceButton.SetActive(true);
             nextAstuceButton.SetActive(true);
        }
        else if(page2Encours)
        {
            gamePhasesImage.SetActive(false);
            placingCowsImage.SetActive(true);
            page2Encours = false;
            pageAstuceEnCours = true;
             exitAstuceButton.SetActive(true);
             nextAstuceButton.SetActive(true);
        }
        else if(pageAstuceEnCours1)
        {
            astuce.SetActive(false);
            nextAstuceButton.SetActive(true);
            aim.SetActive(true);
            exitAstuceButton.SetActive(true);
            pageAimEnCours = true;
            pageAstuceEnCours1 = false;
        }
        else if(pageAstuceEnCours)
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
            // The next button is not touched here; it stays active from the earlier pages.
            moveCow5.SetActive(false);
            constraint2.SetActive(true);
            exitAstuceButton.SetActive(true);
            page8Encours = false;
            pageConstraint2EnCours = true;
        }
        else if (pageConstraint2EnCours)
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
            // On the last page the next button is hidden, so only exit remains. No branch tests
            // page9Encours, so any further call does nothing.
            nextAstuceButton.SetActive(false);
            exitAstuceButton.SetActive(true);

            pageFlyEnCours = false;
            page9Encours = true;
        }
    }
    

    /// <summary>
    /// Hides the phone number panel and shows the first menu level.
    /// </summary>
    public void OKButton()
    {
        phoneNumberPanel.SetActive(false);
        tutorialButton.SetActive(true);
        bonline.SetActive(true);
        boffline.SetActive(true);
    }
}
