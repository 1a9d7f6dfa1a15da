using UnityEngine;
using UnityEngine.UI;

public class Welcome : MonoBehaviour {

	//All your external references variables
	[SerializeField]
	Text WelcomeText = null;
	[SerializeField]
	Text LabelText = null;
	[SerializeField]
	InputField PlayerNameText = null;
	
	//All your external button to click or not
	[SerializeField]
	Button ValidButton = null;
	[SerializeField]
	Button NotButton = null;
	[SerializeField]
	Button GoButton = null;
	[SerializeField]
	Button ExitButton = null;
	Button CancelButton = null;

	
	//your class variables
	int listEntry = 0;
	private GUIContent[] list;
	GUIStyle listStyle; 
	bool showList = true;
	private bool picked = false;

	//soundtracks
	public AudioSource source;
	public AudioClip son;

	public Button play;
	public GameObject panel;
	public GameObject loader;
	public  bool newPlayed ;
	
	public string playerName;
	
	//your initialisation
	private void Awake() {
		// Starts with the greeting view, so Exit quits until a new player form is opened.
		newPlayed = false;
	}

	private void Start() {
		list= new GUIContent[5];
		list[0]= new GUIContent("Foo");
		list[1]= new GUIContent("Bar");
		list[2]= new GUIContent("Thing1");
		list[3]= new GUIContent("Thing2");
		list[4]= new GUIContent("Thing3");
		listStyle = new GUIStyle();
		listStyle.normal.textColor = Color.white;
		Texture2D tex=new Texture2D(2,2);
		Color[] cols=new Color[(2*2)];
		// Filling all four pixels white gives a plain hover highlight for the list rows.
		for(int i=0; i<cols.Length; i++)
		{
			cols[i]=Color.white;
			tex.SetPixels(cols);
			tex.Apply();
		}
		listStyle.hover.background = tex;
		listStyle.onHover.background = tex;
		listStyle.padding.left =
			listStyle.padding.right =
				listStyle.padding.top =
					listStyle.padding.bottom = 4;


	}

	private void Update() {

		//if typing enter, launch the game
		if ((Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) && !newPlayed){
			// Enter and Space start the game only once no name is being typed.
			StartGame();
		}
		
		//if escape then leave the name form or quit the game, as Exit does
		if (Input.GetKeyDown(KeyCode.Escape)){
			Exit();
		}
		
		//if space if typed then launch the game
		if (Input.GetKeyDown(KeyCode.Space) && !newPlayed){
			StartGame();
		}
	}

	public void newPlayer(){

		//if typed on new player, make the button disappear
		newPlayed = true;

		NotButton.gameObject.SetActive(false);
		GoButton.gameObject.SetActive(false);
		WelcomeText.gameObject.SetActive(false);
	
		//And make appear the required input for the nw player creation
		LabelText.gameObject.SetActive(true);
		ValidButton.gameObject.SetActive(true);
		PlayerNameText.gameObject.SetActive(true);

	}

	public void CancelCreating(){
		//If a click on the cancel button
		newPlayed = false;
		LabelText.gameObject.SetActive(false);
		ValidButton.gameObject.SetActive(false);
		PlayerNameText.gameObject.SetActive(false);
		
		NotButton.gameObject.SetActive(true);
		GoButton.gameObject.SetActive(true);
		WelcomeText.gameObject.SetActive(true);
		
		// An empty or missing stored name falls back to the default second player name.
		if (PlayerPrefs.GetString("lastPlayer")!=string.Empty){
			//test if there is a last player in the memoery to bring him back
			WelcomeText.text= "WELCOME BACK "+PlayerPrefs.GetString("lastPlayer").ToUpper();
			playerName=PlayerPrefs.GetString("lastPlayer");
		}
		else{
			//if there is no last player then he becomes Player 2
			WelcomeText.text= "WELCOME PLAYER 2";
			playerName="Player 2";
		}
		
	}

	public void NameTextChange( ){
		//make the name typed in upper case
		PlayerNameText.text=PlayerNameText.text.ToUpper();
	}

	public void ValidPlayer(){
			//Once a player name is validated, it become the nez player
		if (PlayerNameText.text.Trim()!=string.Empty) {
			newPlayed = false;
			WelcomeText.text= "WELCOME "+PlayerNameText.text; 
			
			GoButton.gameObject.SetActive(true);
			WelcomeText.gameObject.SetActive(true);
			
			
			LabelText.gameObject.SetActive(false);
			ValidButton.gameObject.SetActive(false);
			PlayerNameText.gameObject.SetActive(false);
			
			playerName=PlayerNameText.text;
		}
	}
	
	public  void StartGame() {
	
		// Looks up the object named "play" by name at run time, so renaming it in the scene breaks
		// this line.
		GameObject.Find("play").gameObject.GetComponentInChildren<Image>().color = Color.blue;
		GameObject.Find("play").gameObject.GetComponentInChildren<Text>().text = "Loading...";
		source.PlayOneShot(son);
		// The chosen name is handed over through static fields, which must be set before the scene
		// loads so the next scene can read them.
		PlayerManager.newPlayer2 = playerName;
		PlayerManager.newPlayerSet = true;
		// The scene name must match a scene in the build settings, or loading fails.
		StartCoroutine(loader.GetComponent<Loader>().displayLoadingScreen("MooRabaraba_Scene01","Wait while loading......"));
	}
	
	public void Exit()
	{

		// Escape from the name form returns to the greeting instead of quitting, and newPlayed is
		// cleared first so a second press quits.
		if (newPlayed) {
			newPlayed=false;
			CancelCreating ();

		}
		else{
			Application.Quit ();
		}

	}

	public void Goback(){
		Application.LoadLevel ("IntroScene");
	}
	
	public void back(){
		// Destroyed children disappear at the end of the frame, so the list still holds them until
		// then.
		foreach (Transform child in GameObject.Find("content").transform) {
			Destroy(child.gameObject);
		}

		panel.SetActive (false);
	}

	public void ListerAnciens()
	{

	}
	
}
