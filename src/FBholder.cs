/*
 * Connects the main menu to Facebook and to a JSON backend. Awake starts a web request as a
 * connection check, and Start waits for it, reads the stored ids from PlayerPrefs, and, when
 * online and logged into Facebook, enables the Facebook buttons and calls usetoken. usetoken
 * starts coroutines that register the player, check for an invitation, resend an unsaved game,
 * merge the high score across backend, Facebook scores and PlayerPrefs, and fetch the moocoin
 * total. PlayerPrefs is the shared state: it holds the token, ids, names, HighScore, and the
 * pending score and moocoins with their lastpartysave flag.
 */
using System;
using System.Collections;
using System.Net;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Text;
using SimpleJSON;
using System.Linq;
using Facebook.MiniJSON;
using Facebook.Unity;
using Facebook.Unity.Canvas;

public class FBholder : MonoBehaviour {
  public GameObject loader; 
  public GameObject FBUserName; 
  public GameObject FBUserAvatar; 
  public GameObject FBshare;
  public GameObject FBinvited;
  public GameObject moocoins;
  public GameObject playbutton;
  public GameObject panel;
  public GameObject fbleaderbord;
  public GameObject leaderboardelement;
  /// <summary>
  /// Static, so it is shared by every instance; getdbmoocoins writes it from the backend's
  /// total_moocoins field.
  /// </summary>
  public static float total_moocoins;
  /// <summary>
  /// getdbhighscore sets this to the larger of the backend and local bests, and ScoreCallback
  /// raises it when the Facebook score is higher.
  /// </summary>
  public static float highscore;
  /// <summary>
  /// Read on quit and exit: OnApplicationQuit compares it with HighScore, and exitgame sends it as
  /// the game's score.
  /// </summary>
  public static float actualscore;
  private Dictionary<string, string> profile;
  /// <summary>
  /// Both ScoreCallback and leaderboardCallback overwrite this with the latest Facebook scores
  /// response.
  /// </summary>
  private List<object> ScoreList;
  private string projectusername = "Moorabaraba";
  private string projectpassword = "PROJECT_PASSWORD_PLACEHOLDER";
  private Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();
  /// <summary>
  /// exitgame adds this to the stored moocoins to get the amount it saves.
  /// </summary>
  public static float Player_mark;
  /// <summary>
  /// Backend player id, loaded from the PlayerPrefs key "iduser" and sent in every backend request;
  /// when it is empty, usetoken skips checkplayer.
  /// </summary>
  private string IDuser;
  /// <summary>
  /// Loaded from "idusers"; ScoreCallback matches it against each score entry's user id to find
  /// this player's score.
  /// </summary>
  private string idusers;
  /// <summary>
  /// Sent as text to the getPlayer request as the moocoins value.
  /// </summary>
  private string inivitationmoocoins = "50";
  public string IDgame = "1";
  public static string projectname = "Moorabaraba";
  public Text mytext;
  /// <summary>
  /// Set to 1 by startmoocoins so that getdbmoocoins opens the moocoins screen once its request
  /// ends; both of its branches reset it to 0.
  /// </summary>
  private int ismoocoins;
  private int test=1;
  private int picturetries;//profile picture requests made again after an error
  public float total_mark;
  /// <summary>
  /// Holds the first 80 characters of the check response; an empty value is treated as offline.
  /// </summary>
  string HtmlText;
  WWW connection;//the internet connection check, started in Awake and answered in Start
  public string invited_message="This game is very good";
  public string invited_title="come and join me";
  public string sharepicture = "http://media.example/icon.png";
  public string sharelinkcaption="Come and join me";
  public string sharelinkname="Checkout my Moorabaraba!";
  Uri link= new Uri("https://play.google.com/store/apps/details?id=com.galvorix.moorabaraba");
  /// <summary>
  /// Image passed to both ShareLink and AppInvite.
  /// </summary>
  Uri linkphoto= new Uri("http://media.example/icon.png");
  /// <summary>
  /// Awake runs before Start, so the request is already under way when Start begins waiting on it.
  /// </summary>
  void Awake()
  {
			connection=new WWW("http://google.com");//for internet connections checkings, without holding the start-up
	}
  /// <summary>
  /// Returning IEnumerator makes Unity run Start as a coroutine, so it can wait for the connection
  /// check without blocking.
  /// </summary>
  IEnumerator Start()
  {  
		DealwithfbMenus(false);//fb features stay off until the check answers
		// Resumes once the request from Awake finishes, whether or not it failed.
		yield return connection;
		// GetHtmlFromUri returns an empty string on error, which the checks below read as no
		// connection.
		HtmlText=GetHtmlFromUri(connection);
    
		// GetString returns an empty string for a missing key, so an id never stored leaves the
		// field null.
		if (PlayerPrefs.GetString ("iduser") != string.Empty) {
			IDuser = PlayerPrefs.GetString ("iduser");
		}
		if (PlayerPrefs.GetString ("idusers") != string.Empty) {
			idusers = PlayerPrefs.GetString ("idusers");
		}
        if (FB.IsLoggedIn && HtmlText!=string.Empty && HtmlText.Contains("schema.org/WebPage")) {
    } 
    else
    {
        DealwithfbMenus(false);
    }   
	  // Needs both a response and a live Facebook session; otherwise the buttons stay disabled and
	  // no backend call is made.
	  if(HtmlText!=string.Empty && FB.IsLoggedIn){
		  DealwithfbMenus(true);//turn on or off fb features
		  usetoken();//invocate token mechanism
	  }
	  else
	  {
		  DealwithfbMenus(false);//turn on or off fb features
	  }
  }
  /*
   * This call when fb and internet are connected
   * for all fb features related 
   */
void DealwithfbMenus(bool IslogIn){
  // Besides enabling buttons, the true branch requests the profile picture and greets with the
  // stored first_name; if none is stored, the text is just "Hi ".
  if (IslogIn) {
	  FBshare.GetComponent<Button>().interactable = true;
	  FBinvited.GetComponent<Button>().interactable = true;
	  moocoins.GetComponent<Button>().interactable = true;
	  playbutton.GetComponent<Button>().interactable = true;
	  fbleaderbord.GetComponent<Button>().interactable = true;
	// DealwithProfilePicture receives the answer asynchronously and retries on error.
	FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, DealwithProfilePicture);
    Text tex = FBUserName.GetComponent<Text>();
	  tex.text ="Hi "+ PlayerPrefs.GetString("first_name");
  } else {
	  // playbutton is not changed here, so it keeps whatever state it had.
	  FBshare.GetComponent<Button>().interactable = false;
	  FBinvited.GetComponent<Button>().interactable = false;
	  moocoins.GetComponent<Button>().interactable = false;
	  fbleaderbord.GetComponent<Button>().interactable = false;
  }
}
//get user profile picture
void DealwithProfilePicture(IGraphResult result)
{
	// On error the same request is sent again with this method as its callback.
	if (result.Error != null)
	{
		// The post-increment compares before adding: tries 0 and 1 pass and 2 fails. The counter
		// is never reset, so the retries are shared across this object's life.
		if (picturetries++ < 2)//asked again twice at most, not forever
			FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, DealwithProfilePicture);
		return;
	}
	Image userImage = FBUserAvatar.GetComponent<Image>();
	// The rect matches the 128x128 size requested in GetPictureURL, with the pivot at the
	// bottom-left corner.
	userImage.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2(0, 0));
}
/*
 * end profile picture process
 * moocoin section
 */
public void startmoocoins(){
 // Set before usetoken so that getdbmoocoins, whether it succeeds or fails, opens the moocoins
 // screen.
 ismoocoins=1;
 usetoken();
}

	/* 
     *  this methodss allow facebook's feature 
     * share to friend,invite friend,get highest score
     * save highest score
     *	
     */
	public void ShareWithfriends()
	{
		// The message carries the stored HighScore; for example, 120 gives "My High Score is 120 "
		// followed by sharelinkname.
		FB.ShareLink(new Uri("https://apps.facebook.com/moorabaraba"), sharelinkcaption, "My High Score is "+PlayerPrefs.GetFloat("HighScore")+" "+sharelinkname,linkphoto, callback: mycallback);
	}
	
	// Immediately after sharing completes
	private void mycallback(IShareResult result) {
	}
	/// <summary>
	/// Invitecallback handles the result and records each invited id on the backend.
	/// </summary>
	public void Invitefriends()
	{
		FB.Mobile.AppInvite(new Uri(" https://fb.me/196506937352362"), linkphoto, callback: Invitecallback);
	}
		
	// Subscribe to the deep link event
	private void DeepLinkCallback(IAppLinkResult result)
	{

		if (!String.IsNullOrEmpty(result.Url))
		{
			Uri uri = new Uri(result.Url);
			int indexOf = uri.Query.IndexOf("id");
			if (indexOf != -1) {
			}
		}
	}
	
	// Immediately after invites request completes
	public void Invitecallback (IAppInviteResult result)
	{
		// Parses RawResult and starts one UserInvitation request for each id in its "to" array; an
		// empty array starts none.
		if (result != null) {
			//get the json data
			JSONNode jsonresult = JSON.Parse (result.RawResult);
			//loop throw the iist of invited people
			for (int i = 0; i < jsonresult ["to"].Count; i++) {
				//send server request to register the invitation
				StartCoroutine (UserInvitation (this.IDuser, jsonresult ["to"] [i].Value.ToString ()));
			}
		}
	}
	/* 
     * this methodss allow to put this user's data into 
     * the database in order to get only name invited people can play the game
     */
	private IEnumerator UserInvitation(string iduser,string iduserinvited)
	{
		// POSTs the inviter id, the invited id and projectname as JSON, with the stored token as a
		// header.
		string url = "http://backend.example/Moocoins/Invited/create";
		//set user's data on json format
		string donnees = "{\"player\":{\"idplayer\":\""+iduser+"\",\"id_player_invited\":\""+iduserinvited+"\",\"projet\":\"" +projectname+"\"}}";
		//prepare the data
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees.ToCharArray());
		//header's request
		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader["Content-Type"] = "application/json";
		// The token is read from PlayerPrefs at call time, so the request uses whatever was stored
		// last.
		postHeader["token"] = PlayerPrefs.GetString ("token");
		//get the server answer
		WWW www = new WWW (url,pData,postHeader);
		//wait until we get the answer
		yield return www; 
		// check if there is not error 
		if(www.error == null)
		{
			JSONNode json = JSON.Parse (www.text);
		}
	}
	//it sav for the playergames only
	private IEnumerator userfacebookid(string iduser,string iduserinvited)
	{ 
		// Sends the same body to the same endpoint as UserInvitation.
		string url = "http://backend.example/Moocoins/Invited/create";
		//set user's data on json format
		string donnees = "{\"player\":{\"idplayer\":\""+iduser+"\",\"id_player_invited\":\""+iduserinvited+"\",\"projet\":\"" +projectname+"\"}}";
		//prepare the data
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees.ToCharArray());
		//header's request
		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader["Content-Type"] = "application/json";
		postHeader["token"] = PlayerPrefs.GetString("token");
		//get the server answer
		WWW www = new WWW (url,pData,postHeader);
		//wait until we get the answer
		yield return www; 
		// check if there is not error 
		if(www.error == null)
		{
			JSONNode json = JSON.Parse (www.text);
		}
	}
	/* 
     * this methodss allow to put this user's data into 
     * the database in order to get only name invited people can play the game
     * check if the user has been invited at some point
     */
	private IEnumerator getiswasInvited(string iduser)
	{
		// Asks the backend whether this id was invited, sending inivitationmoocoins as the amount.
		string url = "http://backend.example/Moocoins/Invited/getPlayer";
		//set user's data on json format
		string donnees = "{\"player\":{\"id_player_invited\":\""+iduser+"\",\"moocoins\":\""+this.inivitationmoocoins+"\"}}";
		//prepare the data
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees.ToCharArray());
		//header's request
		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader["Content-Type"] = "application/json"; 
		postHeader["token"] = PlayerPrefs.GetString("token");
		//get the server answer
		WWW www = new WWW (url,pData,postHeader);
		//wait until we get the answer
		yield return www; 
		// check if there is not error 
		if(www.error == null)
		{
			JSONNode json = JSON.Parse (www.text);

			// Any idplayer other than "none" sets the flag to 1, and usetoken then stops asking in
			// later sessions. A failed request leaves it at 0, so the check runs again next time.
			if (json ["idplayer"].Value == "none") {
			} else {
				PlayerPrefs.SetInt ("getiswasInvited", 1);
			}
		}
	}
	//save highest
	public void setscore(){
		// HighScoreSaved is set to 1 before posting and cleared to 0 only on a successful reply,
		// so a failed post leaves it at 1.
		PlayerPrefs.SetInt ("HighScoreSaved", 1);
		Dictionary<string, string> data=new Dictionary<string, string>();	
		// The float is sent as text; for example, 120 becomes "120".
		data["score"]= PlayerPrefs.GetFloat ("HighScore").ToString();
			// Posts to the current user's Facebook scores, with data sent as the request
			// parameters.
			FB.API ("me/scores",HttpMethod.POST, (IGraphResult result) => {
				Debug.Log("error "+result.Error);
				if(result.Error==null){
					PlayerPrefs.SetInt ("HighScoreSaved", 0);
					Debug.Log("no error error ");
				}
			}, data);
	}
	/* 
     *  Save score end    
     */
	/*
	 *	Get a score
	 */
	//to verify the higest score
	public void getscore(){		
		// Starts a chain: the backend high score comes first, and the Facebook scores follow in
		// ScoreCallback.
		StartCoroutine (getdbhighscore(PlayerPrefs.GetString("token")));
	}
	public void ScoreCallback(IGraphResult result){
		// Each entry is read as a dictionary holding "score" and a nested "user" dictionary with
		// "id".
		ScoreList = Util.DeserializeScores (result.RawResult);
		// Stays 0 when no entry matches, so any positive local HighScore wins and triggers
		// setscore.
		float Bestscore = 0;
		foreach (object Player in ScoreList) {
			var entry = (Dictionary<string,object>) Player;
			var user = (Dictionary<string,object>) entry["user"];
			// The first entry whose user id equals idusers ends the loop.
			if (user ["id"].ToString ().Equals (idusers)) {
				Bestscore = (float)Convert.ToDecimal (entry ["score"].ToString ());
				break;
			}
		}
		// Example: Facebook 150 and local 120 stores 150 locally; local 150 and Facebook 120 posts
		// 150 through setscore; equal values do nothing.
		if (Bestscore > PlayerPrefs.GetFloat ("HighScore")) {
			highscore = Bestscore;
			PlayerPrefs.SetFloat ("HighScore", Bestscore);
		} else if (PlayerPrefs.GetFloat ("HighScore") > Bestscore) {
			setscore ();
		}
	}
	/*
	 * end highest score 
	 */
	/*
	 * get leaderboard
	 */
	public void leaderboard()
	{
		panel.SetActive (true);
		//rows of an earlier opening go, so each player is listed once
		foreach (Transform child in GameObject.Find("content").transform) {
			Destroy(child.gameObject);
		}
		// Rows are built later, in leaderboardCallback, once the app's scores arrive.
		FB.API("app/scores?fields=score", HttpMethod.GET, this.leaderboardCallback);
	}
	public void leaderboardCallback(IGraphResult result)
	{ 
		// Each score is converted from its text through decimal, for example "120" to 120f, and
		// one row is built per entry in response order.
		ScoreList = Util.DeserializeScores (result.RawResult);

			foreach(object Player in ScoreList)
			{
			var entry = (Dictionary<string,object>) Player;
			var user = (Dictionary<string,object>) entry["user"];

				float score ;
				score=(float)Convert.ToDecimal (entry["score"].ToString());
			StartCoroutine(board(user, score));
			}
		
	}
	/// <summary>
	/// Builds one leaderboard row: it clones the prefab, fills in the name and score, requests the
	/// friend's picture, picks a random sprite, and parents the row under "content".
	/// </summary>
	IEnumerator  board(Dictionary<string,object> dico,float score)
	{
		GameObject content = GameObject.Find("content");
		GameObject newelement = GameObject.Instantiate(leaderboardelement);
		// The leaderboardelement prefab must carry an elementlearder component for these fields to
		// be filled.
		elementlearder elt = newelement.GetComponent<elementlearder>();
		//put data to the game object
		elt.name.text=dico["name"].ToString();
		elt.score.text="score : "+score;
		// The picture callback runs later and writes into elt, so the row shows with no picture
		// until the answer arrives.
		FB.API(Util.GetPictureURL(dico["id"].ToString(), 128, 128), HttpMethod.GET, delegate (IGraphResult pictureResult)
       	{
			elt.image1.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, 128, 128), new Vector2(0, 0));
		});
		// Integer Random.Range excludes its maximum, so nbr is 1, 2 or 3, used as the name of the
		// Resources sprite.
		int nbr = UnityEngine.Random.Range(1,4);
		elt.image2.sprite = Resources.Load<Sprite>("" + nbr);
		
		// SetParent with default arguments keeps the row's world transform.
		newelement.transform.SetParent (content.transform);
		// All the row work is done before this wait; the zero-second wait ends the coroutine on a
		// later frame.
		yield return new WaitForSeconds (0.0f);
	}
	/*
	 * end leaderboard
	 */
	/*
	 * End of Facebook's  features
	 */
	/* 
     * this web services consists to say
     * return this highest score related to this username of this project
     */
	private IEnumerator getdbhighscore(string thetoken)
	{
		string url = "http://backend.example/Moocoins/party/gethighscore";
		//set user's data on json format
		string donnees = "{\"player\":{\"idplayer\":\""+IDuser+"\",\"projet\":\"" +projectname+"\"}}";
		//prepare the data
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees.ToCharArray());
		//header's request
		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader["Content-Type"] = "application/json";
		postHeader["token"] = thetoken;
		//get the server answer
		WWW www = new WWW (url,pData,postHeader);
		//wait until we get the answer
		yield return www; 
		// check if there is not error 
		if(www.error == null)
		{
			JSONNode json = JSON.Parse (www.text);
            // Parses the backend value as decimal from its text.
            highscore=(float)Convert.ToDecimal(json ["highscore"].Value);
			// Keeps the larger value. Example: backend 200 and local 150 gives HighScore 200;
			// backend 100 and local 150 keeps 150.
			if (PlayerPrefs.GetFloat ("HighScore") < highscore) {
				PlayerPrefs.SetFloat ("HighScore", highscore);
			}
			// highscore ends as the merged value, not the backend's value.
			highscore=PlayerPrefs.GetFloat ("HighScore");
			 // Facebook scores are fetched only after a successful backend reply, so a failed
			 // request skips ScoreCallback and any setscore.
			 FB.API("app/scores?fields=score", HttpMethod.GET, this.ScoreCallback);
		}
	}
	/*
	 *  this web services consists to say
     * return the user's current total moocoins
	*/
	private IEnumerator getdbmoocoins(string thetoken)
	{
		string url = "http://backend.example/Moocoins/party/gettotalmoocoins";
		//set user's data on json format
		string donnees = "{\"player\":{\"idplayer\":\""+IDuser+"\"}}";
		//prepare the data
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees.ToCharArray());
		//header's request
		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader["Content-Type"] = "application/json";
		postHeader["token"] = thetoken;
		//get the server answer
		WWW www = new WWW (url,pData,postHeader);
		//wait until we get the answer
		yield return www; 
		// check if there is not error 
		if(www.error == null) {
				JSONNode json = JSON.Parse (www.text);
				total_moocoins= (float)Convert.ToDecimal (json["total_moocoins"].Value);
			if(ismoocoins==1 ){//mean if touch from moocoin so after figured out how many moocoins we got we stand
				ismoocoins=0;
				StartCoroutine(loader.GetComponent<Loader>().displayLoadingScreen("moocoins","Wait while loading......"));
			}
		}
		else if(ismoocoins==1){
			ismoocoins=0;
			StartCoroutine(loader.GetComponent<Loader>().displayLoadingScreen("moocoins","Wait while loading......"));
		}
	}
	/* 
     * to save the game's score and moocoins
     */

	private IEnumerator saveparty(float moocoins,float score,string thetoken)
	{
		// Sends one game's score and moocoins. On statut "sucess" the pending values are zeroed
		// and lastpartysave becomes 1; otherwise they are stored with lastpartysave 0 so usetoken
		// resends them at the next login.
		string url = "http://backend.example/Moocoins/party/save";
		string donnees = "{\"player\":{\"idplayer\":\""+IDuser+"\",\"projet\":\"" +projectname+"\",\"score\":\""+score+"\",\"moocoins\":\""+moocoins+"\"}}";
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees.ToCharArray());
		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader["Content-Type"] = "application/json";
		postHeader["token"] = thetoken;
		WWW www = new WWW (url,pData,postHeader);
		// wait until the answer comes
		yield return www; 
		if(www.error == null){

			JSONNode json = JSON.Parse (www.text);
			if(json["statut"].Value=="sucess"){
				PlayerPrefs.SetInt("lastpartysave",1);
				PlayerPrefs.SetFloat("score",0);
				PlayerPrefs.SetFloat("moocoins",0);
			}
			else{
				PlayerPrefs.SetFloat("score",score);
				PlayerPrefs.SetFloat("moocoins",moocoins);
				PlayerPrefs.SetInt("lastpartysave",0);
			}
		}
		else{
			PlayerPrefs.SetFloat("score",score);
			PlayerPrefs.SetFloat("moocoins",moocoins);
			PlayerPrefs.SetInt("lastpartysave",0);
		}
	}	
	//after a login we put the user into the database
	private void usetoken()
	{		
		// These coroutines start in this order but run side by side; none waits for another.
		if (!string.IsNullOrEmpty(IDuser)) {
			StartCoroutine (checkplayer (IDuser,PlayerPrefs.GetString("token")));	
		}
		if(PlayerPrefs.GetInt("getiswasInvited")==0)
				StartCoroutine(getiswasInvited(this.IDuser));
		// A pending game is resent only when lastpartysave is 0 and a nonzero value is stored; for
		// example, score 0 and moocoins 0 sends nothing.
		if (PlayerPrefs.GetInt ("lastpartysave") == 0) {
			if(PlayerPrefs.GetFloat("moocoins")!=0 || PlayerPrefs.GetFloat("score")!=0)
					StartCoroutine (saveparty(PlayerPrefs.GetFloat("moocoins"), PlayerPrefs.GetFloat("score"),PlayerPrefs.GetString("token")));
		}
		getscore ();
		StartCoroutine (getdbmoocoins(PlayerPrefs.GetString("token")));
	}
	//check if the player has already been registered
	private IEnumerator checkplayer(string playerid, string thetoken)
	{
		string url = "http://backend.example/Moocoins/player/verify";
		string donnees = "{\"player\":{\"idplayer\":\""+playerid+"\"}}";
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees.ToCharArray());
		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader["Content-Type"] = "application/json";
		postHeader["token"] = thetoken;
		WWW www = new WWW (url,pData,postHeader);
		yield return www;

		if (www.error == null) {
			JSONNode json = JSON.Parse (www.text);
			// Creation happens only on statut "non_existant", and only when IDuser, first_name and
			// last_name are all non-empty.
			if (json ["statut"].Value == "non_existant") {
				string first_name=PlayerPrefs.GetString("first_name");
				string last_name=PlayerPrefs.GetString("last_name");
				if(IDuser!=string.Empty && first_name!=string.Empty && last_name!=string.Empty)
					{
				// Uses the IDuser field rather than playerid; usetoken passes IDuser, so the two
				// are the same.
				StartCoroutine (PutUserIntoDB (IDuser, first_name, last_name, thetoken));
				}
			}
		}
	}
	//insert new player
	private IEnumerator PutUserIntoDB(string id, string first_name, string last_name,string thetoken)
	{
		//after check if the player exist we push it into the database
		string url = "http://backend.example/Moocoins/player/create";
		// Names go through Json.Serialize, which quotes and escapes them. name joins both with a
		// space, so "First" and "Last" give "First Last".
		string donnees = "{\"player\":{\"idplayer\":\""+id+"\",\"first_name\":"+Json.Serialize(first_name)+",\"last_name\":"+Json.Serialize(last_name)+",\"name\":"+Json.Serialize(first_name+" "+last_name)+"}}";
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees.ToCharArray());
		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader["Content-Type"] = "application/json";
		postHeader["token"] = thetoken;
		WWW www = new WWW (url,pData,postHeader);
		yield return www; 
		if(www.error == null)
		{
			JSONNode json = JSON.Parse (www.text);
		}
	}
//test if the there is high score to store
	void OnApplicationQuit(){
		// Keeps the larger of HighScore and actualscore, and updates PlayerPrefs only.
		if (PlayerPrefs.GetFloat ("HighScore") < actualscore) {
			PlayerPrefs.SetFloat ("HighScore", actualscore);
		}
	}
//in order to get connection 
	public string GetHtmlFromUri(WWW resource)
	{
		// Stays empty when the request failed or reading threw an exception.
		string html = string.Empty;
		
		try
		{
			// Any exception while reading, including from the bytes access, makes the method
			// return an empty string.
			using (Stream resp = new MemoryStream(resource.bytes))
			{
				bool isSuccess = resource.error == null;
				if (isSuccess)
				{
					using (StreamReader reader = new StreamReader(resp))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document
						char[] cs = new char[80];
						// Read may fill fewer than 80 characters, but all 80 slots are appended,
						// and unfilled ones are '\0'. A successful request therefore always yields
						// 80 characters, even with an empty body.
						reader.Read(cs, 0, cs.Length);
						foreach(char ch in cs)
						{
							html +=ch;
						}
					}
				}
			}
		}
		catch
		{
			return string.Empty;
		}
		return html;
	}
//if the user exite the game
	public void exitgame()
	{
		// Player_mark is added to the stored moocoins; for example, Player_mark 10 and stored 5
		// sends 15 with actualscore. When there is nothing to send, the game quits at once.
		if(Player_mark+PlayerPrefs.GetFloat("moocoins")!=0 || PlayerPrefs.GetFloat("score")!=0)
			StartCoroutine (quitafter(saveparty(Player_mark+PlayerPrefs.GetFloat("moocoins"), actualscore,PlayerPrefs.GetString("token"))));
		else
			Application.Quit ();
	}
	//quit once the save has its answer: stored on the backend, or kept here to send at the next start
	private IEnumerator quitafter(IEnumerator save)
	{
		// Waiting on the started coroutine means saveparty finishes, in success or failure, and
		// writes PlayerPrefs before the quit.
		yield return StartCoroutine (save);
		Application.Quit ();
	}
}
