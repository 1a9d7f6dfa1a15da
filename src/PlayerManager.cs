/*
 * Keeps one manager object alive across scenes that tracks the second player's profile, level and
 * score and stores them in PlayerPrefs. Awake keeps a single instance and writes the scoring
 * constants. Start fills missing keys through Autosave and then loads a profile through SetPlayer.
 * Update takes names passed in through static fields, pauses on Space, and on Escape hands scores
 * to FBholder before posting "exitgamecall". SaveLevel, ChangeLevel and saveGame persist through
 * SavePlayer and switch scenes. Popup is a separate immediate-mode dropdown that must be called on
 * every OnGUI pass.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour {

	#region Singleton
	public int level;
	public string playerName="Player 2";

	public static string newPlayer1=null,newPlayer2;

	public Player currentPlayer1,currentPlayer2;
	public int Player1_Score, Player2_Score;
	public float pointsThisLevel1,pointsThisLevel2;
	private int highestLevelscore;


	public bool gameOver2,gameOver3,gameOver4,gameOver1;
	public bool isPaused;
	public bool replay,exit,menu, nextStage;
	public static bool newPlayerSet;
	public string players;
	public static bool machinepaying;



	private static PlayerManager _instance;
	/// <summary>
	/// If no instance is set yet, this finds one in the scene and marks it to survive scene loads.
	/// </summary>
	public static PlayerManager instance {
		get
		{
			if (!_instance) {

				_instance = FindObjectOfType<PlayerManager> ();

				DontDestroyOnLoad (_instance.gameObject);

			}
			return _instance;
		}
	}
	// Use this for initialization

	void Awake(){


		// These five keys are overwritten on every launch, so any earlier values are replaced.
		PlayerPrefs.SetInt ("capture", 30);
		PlayerPrefs.SetInt ("lowMove", 5);
		PlayerPrefs.SetInt ("fastMove", 10);
		PlayerPrefs.SetInt ("goodScore", 500);
		PlayerPrefs.SetInt ("lateMove", 1);

		// The first manager becomes the instance, and any later copy, such as one in a reloaded
		// scene, destroys its own GameObject.
		if (!_instance) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else if (this != _instance) {
			Destroy (this.gameObject);
		}
	}
	/// <summary>
	/// Each default is written only when its key is absent, so values that are already stored are
	/// kept.
	/// </summary>
	void Autosave(){



		if (!PlayerPrefs.HasKey ("capture")) {
			PlayerPrefs.SetInt ("capture", 30);
		}
		if (!PlayerPrefs.HasKey ("fastMove")) {
			PlayerPrefs.SetInt ("fastMove", 10);
		}
		if (!PlayerPrefs.HasKey ("lowMove")) {
			PlayerPrefs.SetInt ("lowMove", 5);
		}
		if (!PlayerPrefs.HasKey ("lateMove")) {
			PlayerPrefs.SetInt ("lateMove", 1);

		}
		if (!PlayerPrefs.HasKey ("trioBonus")) {
			PlayerPrefs.SetInt ("trioBonus", 25);
		}
		if (!PlayerPrefs.HasKey ("goodScore")) {
			PlayerPrefs.SetInt ("goodScore", 500);
		}

		if (!PlayerPrefs.HasKey ("lastPlayer")) {
			PlayerPrefs.SetString ("lastPlayer", playerName);
		}

		if (!PlayerPrefs.HasKey ("lastPlayers")) {
			PlayerPrefs.SetString ("lastPlayers", playerName);
		}

		

	}


	void Start () {
	
		isPaused=false;

		// A name set from elsewhere through the static newPlayer2 and newPlayerSet is applied
		// before Autosave, which keeps it as the first last player; with none, the last saved
		// player is loaded.
		if (newPlayerSet && !string.IsNullOrEmpty (newPlayer2)) {
			SetPlayer (newPlayer2);	
			Autosave ();
		} else {
			Autosave ();
			playerName = PlayerPrefs.GetString ("lastPlayer");	
			// A profile is loaded when a saved record exists for the name or when no current
			// player exists yet.
			if (PlayerPrefs.HasKey (playerName) || currentPlayer2 == null) {
				SetPlayer (playerName);
			}
		}
		newPlayerSet = false;
		UM_AdManager.Init ();
	}

	public void SetlastPlayers(){
		// The name is looked up among the comma-joined names, each whole.
		if (System.Array.IndexOf (PlayerPrefs.GetString ("lastPlayers").Split (','), playerName) < 0) {
			// For example, "Player 2" with the name Ann becomes "Player 2,Ann".
			PlayerPrefs.SetString ("lastPlayers", PlayerPrefs.GetString ("lastPlayers") + "," + playerName);
		}
		players = PlayerPrefs.GetString ("lastPlayers");
	}

	public void SetPlayer(string name){

		playerName = name;

		if (PlayerPrefs.HasKey (playerName)) {
			string data = PlayerPrefs.GetString (playerName);
			string[] parts = data.Split(';');
			// The record layout is the one SavePlayer writes: index 1 holds the last level and
			// index 2 holds the saved score.
			if (parts.Length >= 2) {
				highestLevelscore = int.Parse (parts [2]);
				level = int.Parse (parts [1]);
				currentPlayer2 = new Player (playerName, level, highestLevelscore);
			} else {
				level = 1;
				currentPlayer2 = new Player (playerName);
			}
		} else {
			level = 1;
			currentPlayer2 = new Player (playerName);
		}

		Debug.Log("Player Name "+currentPlayer2.getName());
		Debug.Log("Current Level "+currentPlayer2.getLastLevel());
		Debug.Log("Current Level High Score "+currentPlayer2.getLevelScore(currentPlayer2.getLastLevel()));
	}
	// Update is called once per frame
	void Update () {
		// The flag is consumed once, and an empty name falls back to the last saved player.
		if (newPlayerSet) {
			SetPlayer (string.IsNullOrEmpty (newPlayer2) ? PlayerPrefs.GetString ("lastPlayer") : newPlayer2);	
			newPlayerSet = false;
		}
		if (Input.GetKeyDown (KeyCode.Space)) {
			if(isPaused){
				Time.timeScale=1;
				isPaused=false;
			}
			else{
				// A time scale of 0 stops time-scaled motion, but Update still runs, so Space can
				// resume the game.
				Time.timeScale=0;
				isPaused=true;
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape)) { 
			PlayerPrefs.Save();
			FBholder.actualscore=Player2_Score;
			FBholder.Player_mark=pointsThisLevel2;
			NotificationCenter.DefaultCenter.PostNotification(this,"exitgamecall");
		}
	}

	public void SavePlayer(){
		string data = string.Empty;
		data += currentPlayer2.getName () + ";";
		// The record reads name;lastLevel;score;rank;1:s1,2:s2,…,H:sH; where H is the highest
		// level reached, and each level below H ends with a comma.
		data += currentPlayer2.getLastLevel ().ToString () + ";"+Player2_Score.ToString()+";"+currentPlayer2.getRank ()+";";
		for (int i=1; i < currentPlayer2.getHighLevel (); i++) {
			data += i.ToString () + ":";
			data += currentPlayer2.getLevelScore (i) + ",";
		}
		data += currentPlayer2.getHighLevel ().ToString () + ":" + currentPlayer2.getLevelScore (currentPlayer2.getHighLevel ()) + ";";
		PlayerPrefs.SetString (playerName, data);
		PlayerPrefs.SetString ("lastPlayer", playerName);
		SetlastPlayers ();
	}

	public void saveGame(){

		// The flags are checked in order, so several can fire in one call. Only replay and menu
		// are reset here, while nextStage and exit stay set.
		if (replay) {
			GameManager.testback = 2;
			FBholder.actualscore=Player2_Score;
			FBholder.Player_mark=pointsThisLevel2;
			NotificationCenter.DefaultCenter.PostNotification(this,"exitgamecall");
			replay = false;
		}
		if (nextStage) {
			GameManager.testback = 3;
			FBholder.actualscore=Player2_Score;
			FBholder.Player_mark=pointsThisLevel2;
			NotificationCenter.DefaultCenter.PostNotification(this,"exitgamecall");
		}
		if (exit) {
			FBholder.actualscore=Player2_Score;
			FBholder.Player_mark=pointsThisLevel2;
			NotificationCenter.DefaultCenter.PostNotification(this,"exitgamecall");
		}
		if (menu) {
			// When machinepaying is true, the game saves and posts an exit. Otherwise it goes
			// straight to IntroScene without saving.
			if (GameManager.instance.machinepaying) {
				SavePlayer ();
				FBholder.actualscore = instance.Player2_Score;
				FBholder.Player_mark = instance.pointsThisLevel2;

				GameManager.testback=1;
				NotificationCenter.DefaultCenter.PostNotification (this, "exitgamecall");

			} else {
				UnityEngine.Application.LoadLevel ("IntroScene");
			}
				
			menu = false;
		}
		
	}

	public void SaveLevel(int Player){
		if (Player == 2) {
			if (gameOver3) {
				// Example with fastMove 10, capture 30 and level 2: the score gains 40 and then
				// 120, so 100 becomes 260, and the points become floor(260/25) = 10.
				Player2_Score = Player2_Score+2*PlayerPrefs.GetInt("fastMove") * level;
				Player2_Score = Player2_Score+2*PlayerPrefs.GetInt("capture") * instance.level;
				pointsThisLevel2=Mathf.Floor(Player2_Score/25);
				Player2.score=Player2_Score;
				Player2.pointsThisLevel=pointsThisLevel2;
			}
			currentPlayer2.setLevelScore (level, Player2_Score);
			currentPlayer2.setLastLevel (level);
			SavePlayer ();

			FBholder.actualscore=Player2_Score;
			// At level 2 with goodScore 500, this bonus needs a score of at least 1000.
			if(Player2_Score>=PlayerPrefs.GetInt("goodScore")*level){
				FBholder.Player_mark += pointsThisLevel2;
			}

			scriptbutton.testover = 1;
		} else if (Player == 1) {
			if (gameOver4) {
				Player1_Score = Player1_Score+2*PlayerPrefs.GetInt("fastMove") * level;
				Player1_Score = Player1_Score+2*PlayerPrefs.GetInt("capture") * instance.level;
				pointsThisLevel1=Mathf.Floor(Player1_Score/25);
				Player1.score=Player1_Score;
				Player1.pointsThisLevel=pointsThisLevel1;
			}
			// This branch does not change currentPlayer2, so its record is saved unchanged before
			// the final scene loads.
			SavePlayer ();
			UnityEngine.Application.LoadLevel ("finalScene");
		}
	}



	public void ChangeLevel(){
		// The score must be strictly above goodScore×level. When it is, level 5 wraps back to 1
		// and the score is reset to 0.
		if (Player2_Score > PlayerPrefs.GetInt("goodScore")*level) {
			if (level == 5) {
				level = 1;
				Player2_Score = 0;
			} else {
				level++;
				Player2_Score = 0;
			}

		}
		currentPlayer2.setLastLevel (level);
		SavePlayer ();
		UnityEngine.Application.LoadLevel ("MooRabaraba_Scene01");
	}

	void OnApplicationQuit(){
		// This writes any pending PlayerPrefs changes to disk before the application closes.
		PlayerPrefs.Save ();
		FBholder.actualscore=Player2_Score;
		FBholder.Player_mark=pointsThisLevel2;
	}
	#endregion
}
public class Popup {

		/// <summary>
		/// Hashing a fixed string gives the same control ID on each GUI pass, which lets the mouse
		/// events pair up.
		/// </summary>
		static int popupListHash = "PopupList".GetHashCode();
		
		public static bool List (Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, GUIContent[] listContent, GUIStyle listStyle)
		{
			return List (position, ref showList, ref listEntry, buttonContent, listContent, "button", "box", listStyle);
		}
		
		public static bool List (Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, GUIContent[] listContent, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle)
		{
			int controlID = GUIUtility.GetControlID (popupListHash, FocusType.Passive);
			bool done = false;
			switch (Event.current.GetTypeForControl (controlID))
			{
			case EventType.mouseDown:
				// A press inside the button takes hot control and opens the list.
				if (position.Contains (Event.current.mousePosition))
				{
					GUIUtility.hotControl = controlID;
					showList = true;
				}
				break;
			// Releasing the mouse while the list is open ends the choice. The list is still drawn
			// once more so that SelectionGrid can record the clicked entry.
			case EventType.mouseUp:
				if (showList)
				{
					done = true;
				}
				break;
			}
			
			GUI.Label (position, buttonContent, buttonStyle);
			if (showList)
			{
				// The list height is one row's height multiplied by the number of entries, so
				// listContent must contain at least one item.
				Rect listRect = new Rect (position.x, position.y, position.width, listStyle.CalcHeight(listContent[0], 1.0f) * listContent.Length);
				GUI.Box (listRect, "", boxStyle);
				listEntry = GUI.SelectionGrid (listRect, listEntry, listContent, 1, listStyle);
			}	
			if (done)
				showList = false;
			// This returns true only on the pass where a selection finishes. The chosen index is
			// returned through listEntry.
			return done;																							
		}
	}
