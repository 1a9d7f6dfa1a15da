/*
 * Runs a coin-exchange screen: it fills scrollable lists ("content" through "content4") from the
 * Facebook Graph scores endpoint and from a JSON HTTP service, and sends transfer, gift and answer
 * requests back to that service. Each public method is a UI entry point that activates a panel and
 * starts a coroutine. Each coroutine posts a JSON body with the stored "token" header, waits for
 * the WWW request, parses the reply with SimpleJSON and instantiates one row prefab per result.
 * The matching back methods destroy every row under a list's container and hide its panel, so
 * reopening a panel starts from an empty list. The player's own id comes from PlayerPrefs "iduser"
 * and the project name from FBholder.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.Unity;
using SimpleJSON;

public class moocoins : MonoBehaviour {

	public GameObject askshare;
	public GameObject waitforreplybt;
	public GameObject partypanel;
	public GameObject receivpanel;
	/// <summary>
	/// Row prefab for the "content4" list; it must carry a requestwaiting component.
	/// </summary>
	public GameObject request;
	public GameObject panelrequest;
	public Text title;
	/// <summary>
	/// Replaced on every boardCallback with the latest scores reply.
	/// </summary>
	List<object> ScoreList;
	/// <summary>
	/// Row prefabs for the other four lists; each must carry the component its coroutine reads:
	/// eltcoins, eltreply, eltparty and reciving.
	/// </summary>
	public GameObject boardelement;
	public GameObject boardelementreply;
	public GameObject boardelementparty;
	public GameObject boardelementreceived;
	/// <summary>
	/// Must carry a Loader component, which backmenu uses to change scene.
	/// </summary>
	public GameObject loader;
	public Text bestscore;
	public Text totalcoins;

	/// <summary>
	/// Header texts are set once at scene start from FBholder and are not refreshed after transfers
	/// in this class.
	/// </summary>
	void Start () {
		bestscore.text = "MY BEST SCORE: " + FBholder.highscore;
		totalcoins.text = "TOTAL MOOCOINS: " + FBholder.total_moocoins;
	}
	




	void Update () {

	}
		
	/// <summary>
	/// The panel is activated before the request so that GameObject.Find("content") in board can
	/// find the container, since Find only returns active objects.
	/// </summary>
	public void eltboard() {
		askshare.SetActive (true);
		FB.API("app/scores?fields=score", HttpMethod.GET , boardCallback);

	}
	public void boardCallback (IGraphResult result) {
		// Each entry is a dictionary whose "user" value is a dictionary holding at least "id" and
		// "name".
		ScoreList = Util.DeserializeScores(result.RawResult);
		Debug.Log (result.RawResult);
		foreach( object score in ScoreList ) {

			var entry = (Dictionary<string,object>) score;
			var user = (Dictionary<string,object>) entry["user"];
			// Skips the player's own score; this only works if "iduser" holds an id in the same
			// form as the Graph user id.
			if (!user["id"].ToString ().Equals (PlayerPrefs.GetString ("iduser"))) {
				// One coroutine per other player, all running at once; rows are attached as each
				// lookup returns, so list order follows reply order rather than score order.
				StartCoroutine (board (user));
			}
		}
	}
	/// <summary>
	/// Builds a row for one Graph user, then asks the service for that user's id by display name;
	/// the row is attached only when the service returns an id.
	/// </summary>
	IEnumerator board(Dictionary<string,object> dico) {
		GameObject content = GameObject.Find ("content");
		GameObject newelement = Instantiate(boardelement);
		// The scale is set while unparented; SetParent keeps the world transform, so the final
		// local scale also depends on the container's scale.
		newelement.transform.localScale = new Vector3 (1.6f, 1.6f, 1.6f);
		eltcoins elt = newelement.GetComponent<eltcoins> ();
		elt.name.text = dico ["name"].ToString();
		var url = "http://api.example/Moocoins/player/getuserid"; 
		// Only the display name is sent, escaped as a JSON string by Serialize; players sharing a
		// name get whatever single id the service returns.
		string donnees = "{\"user\":{\"name\":"+Facebook.MiniJSON.Json.Serialize(dico ["name"].ToString()) + "}}" ;
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees);

		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("token", PlayerPrefs.GetString ("token"));

		WWW www = new WWW(url,pData , postHeader);
		yield return www;
		if (www.error == null) {
			var json = JSON.Parse(www.text);
			Debug.Log (json ["id"].Value);
			// The service answers with the sentinel "empty" when no player matches the name.
			if (json ["id"].Value != "empty") {
				// This service id, not the Graph id, is what askcoins and sharecoins later send as
				// the counterpart.
				elt.id.text = json ["id"].Value;
				// The picture is fetched with the Graph id, and the sprite is filled in whenever
				// that call completes, possibly after the row is shown.
				FB.API (Util.GetPictureURL (dico["id"].ToString(), 128, 128, null), HttpMethod.GET ,
					delegate (IGraphResult pictureResult) {
						elt.image.sprite = Sprite.Create (pictureResult.Texture, new Rect (0, 0, 128, 128), new Vector2 (0, 0));
					});
				newelement.transform.SetParent (content.transform); 

				// Ask and share switch the row between two modes that share one coins field: ask
				// shows the request button, share shows the gift button.
				elt.ask.onClick.AddListener (() => {
					elt.sendask.gameObject.SetActive (true);
					elt.coins.gameObject.SetActive (true);
					elt.endmessage.gameObject.SetActive (true);
					elt.sendshare.gameObject.SetActive (false);
					elt.share.gameObject.SetActive (true);
				});
				elt.sendask.onClick.AddListener (() => {
					// Only an empty field is rejected; any other text is sent as is as the coin
					// amount.
					if (elt.coins.text.ToString () != string.Empty) {
						askcoins (elt.id.text.ToString (), elt.coins.text.ToString ());
						elt.sendask.gameObject.SetActive (false);
						elt.coins.gameObject.SetActive (false);
						elt.endmessage.text = "send succeffuly waiting for reponse of player...";
						elt.coins.text = string.Empty;
						elt.endmessage.text = string.Empty;
					}
					else {
						elt.endmessage.text = "you need to enter coins!!!!";
						elt.endmessage.color = Color.red;
					}
				});
				elt.share.onClick.AddListener (() => {
					elt.sendshare.gameObject.SetActive (true);
					elt.coins.gameObject.SetActive (true);
					elt.endmessage.gameObject.SetActive (true);
					elt.sendask.gameObject.SetActive (false);
					elt.share.gameObject.SetActive (false);
				});
				elt.sendshare.onClick.AddListener (() => {
					if (elt.coins.text.ToString () != string.Empty) {
						sharecoins (elt.id.text.ToString (), elt.coins.text.ToString ());
						elt.sendshare.gameObject.SetActive (false);
						elt.coins.gameObject.SetActive (false);
						elt.ask.gameObject.SetActive (true);
						elt.share.gameObject.SetActive (true);
						elt.endmessage.text = "send succeffuly";
						elt.coins.text = string.Empty;
						elt.endmessage.text = string.Empty;
					}
					else {
						elt.endmessage.text = "you need to enter coins!!!!";
						elt.endmessage.color = Color.red;
					}
				});
		
			} 
			else {
				Destroy (newelement);//no player of that name: the row is not listed
			}
		
		} else {
			Debug.Log("ERROR: " + www.error);
			// A failed lookup drops the row as well, so network errors silently shorten the list.
			Destroy (newelement);
		}
	}


	/// <summary>
	/// Looks up a service id by first and last name with a caller-supplied token and only logs the
	/// result.
	/// </summary>
	IEnumerator getuserid (string first_name, string last_name, string thetoken) {
		var url = "http://api.example/Moocoins/player/getuserid"; 
		string donnees = "{\"user\":{\"first_name\":"+Facebook.MiniJSON.Json.Serialize(first_name)+",\"last_name\":"+Facebook.MiniJSON.Json.Serialize(last_name)+"}}" ;
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees);

		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("token", thetoken);

		WWW www = new WWW(url,pData , postHeader);
		yield return www;
		if (www.error == null) {
			var json = JSON.Parse(www.text);
			Debug.Log (json ["id"].Value);
		} else {
			Debug.Log("ERROR: " + www.error);
		}
	}

	/// <summary>
	/// Each back method clears its own container; Find must see the container, so it has to run
	/// while its panel is still active.
	/// </summary>
	public void back () {
		foreach (Transform child in GameObject.Find ("content").transform) {
			Destroy (child.gameObject);
		}
		askshare.SetActive (false);
	}
	public void backreply () {
		foreach (Transform child in GameObject.Find ("content1").transform) {
			Destroy (child.gameObject);
		}
		waitforreplybt.SetActive (false);
	}
	public void backparty () {
		foreach (Transform child in GameObject.Find ("content2").transform) {
			Destroy (child.gameObject);
		}
		partypanel.SetActive (false);
	}
	public void backreceiv () {
		foreach (Transform child in GameObject.Find ("content3").transform) {
			Destroy (child.gameObject);
		}
		receivpanel.SetActive (false);
	}
	public void backrequest () {
		foreach (Transform child in GameObject.Find ("content4").transform) {
			Destroy (child.gameObject);
		}
		panelrequest.SetActive (false);
	}
	/// <summary>
	/// Starts the transfer request without waiting; the caller gets no result.
	/// </summary>
	public void askcoins(string id,string coins) {
		StartCoroutine(askforcoins(id,coins));
	}
	IEnumerator askforcoins(string iddebiteur,string coins) {
		var url = "http://api.example/Moocoins/Transaction/savetransfert"; 
		// Same body shape as sharingcoins, differing only in operation: TRANSFERT here, DON there;
		// the current player is always idplayer and the other row's service id is iddebiteur.
		string donnees = "{\"player\":{\"idplayer\":\"" + PlayerPrefs.GetString("iduser") + "\",\"iddebiteur\":\"" + iddebiteur + "\",\"projet\":\"" +  FBholder.projectname + "\",\"operation\":\"TRANSFERT\",\"moocoins\":\"" + coins  + "\"}}" ;
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees);

		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("token", PlayerPrefs.GetString ("token"));

		WWW www = new WWW(url,pData , postHeader);
		yield return www;
		if (www.error == null) {
			var json = JSON.Parse(www.text);

		}
	}
	IEnumerator sharingcoins(string iddebiteur,string coins) {
		var url = "http://api.example/Moocoins/Transaction/savetransfert"; 
		string donnees = "{\"player\":{\"idplayer\":\"" + PlayerPrefs.GetString("iduser") + "\",\"iddebiteur\":\"" + iddebiteur + "\",\"projet\":\"" +  FBholder.projectname + "\",\"operation\":\"DON\",\"moocoins\":\"" + coins  + "\"}}" ;
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees);

		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("token", PlayerPrefs.GetString ("token"));

		WWW www = new WWW(url,pData , postHeader);
		yield return www;
		if (www.error == null) {
			var json = JSON.Parse(www.text);

		}
	}
	public void sharecoins(string id,string coins) {
		StartCoroutine(sharingcoins(id,coins));
	}
	/// <summary>
	/// Opens the incoming-requests panel first so putreply can find "content1".
	/// </summary>
	public void waitforreply () {
		waitforreplybt.SetActive (true);
		StartCoroutine (reply ());
	}
	IEnumerator reply () {
		string etat = "WAITING";
		var url = "http://api.example/Moocoins/Transaction/getTransfertToPlayer"; 
		// Asks for transfers addressed to this player that are still in the WAITING state.
		string donnees = "{\"id\":\"" + PlayerPrefs.GetString("iduser") + "\",\"etat\":\"" + etat + "\"}" ;
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees);

		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("token", PlayerPrefs.GetString ("token"));

		WWW www = new WWW(url,pData , postHeader);
		yield return www;
		if (www.error == null) {
			var json = JSON.Parse(www.text);
			if (json ["result"].Value != "empty") {
				for (int i = 0; i < json ["result"].Count; i++) {
					// Each result's "id" is the transaction id used later by checkcoins;
					// "player_id" is used only to fetch the picture.
					StartCoroutine(putreply (json ["result"][i]["id"].Value, json ["result"][i]["player_name"].Value, json ["result"][i]["moocoins"].Value, json ["result"][i]["date"].Value,json ["result"][i]["player_id"].Value));
				}
			}

		}
	}
	/// <summary>
	/// Builds one incoming-request row; accept and refuse both answer the transaction and remove
	/// the row at once, without waiting for the service reply.
	/// </summary>
	IEnumerator putreply (string id,string name,string coins,string date,string playerid) {
		GameObject content = GameObject.Find ("content1");
		GameObject newelement = Instantiate(boardelementreply);
		newelement.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
		eltreply elt = newelement.GetComponent<eltreply> ();
		elt.name.text = name;
		elt.id.text = id;
		elt.coins.text = "ASKING FOR " + coins + " MOOCOINS";
		elt.date.text = date;
		elt.accept.onClick.AddListener (() => {
			StartCoroutine(checkcoins(elt.id.text,"yes"));
			Destroy(newelement);
		});
		elt.refuse.onClick.AddListener (() => {
			StartCoroutine(checkcoins(elt.id.text,"no"));
			Destroy(newelement);
		});
		FB.API (Util.GetPictureURL (playerid, 128, 128, null), HttpMethod.GET ,
			delegate (IGraphResult pictureResult) {
				elt.image.sprite = Sprite.Create (pictureResult.Texture, new Rect (0, 0, 128, 128), new Vector2 (0, 0));
			});
		newelement.transform.SetParent (content.transform);
		// Yields once only so this can run as a coroutine; the row is complete before it.
		yield return new WaitForSeconds (0f);
	}
	/// <summary>
	/// Picks the panel title from the state; any other value leaves the previous title in place.
	/// </summary>
	public void ask (string etat) {
		panelrequest.SetActive (true);
		if (etat == "WAITING") {
			title.text = "Transfert request waiting";
		}
		if (etat == "DONE") {
			title.text = "Transfert request done";
		}
		if (etat == "REFUSE") {
			title.text = "Transfert request refuse";
		}
		StartCoroutine (askreply (etat));
	}
	IEnumerator askreply (string etat) {
		var url = "http://api.example/Moocoins/Transaction/getTransfertFromPlayer"; 
		// Lists transfers this player sent, filtered by the given state.
		string donnees = "{\"id\":\"" + PlayerPrefs.GetString("iduser") + "\",\"etat\":\"" + etat + "\"}" ;
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees);

		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("token", PlayerPrefs.GetString ("token"));

		WWW www = new WWW(url,pData , postHeader);
		yield return www;
		if (www.error == null) {
			var json = JSON.Parse(www.text);
			if (json ["result"].Value != "empty") {
				GameObject content = GameObject.Find ("content4");
				for (int i = 0; i < json ["result"].Count; i++) {
					GameObject newelement = Instantiate (request);
					newelement.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
					requestwaiting elt = newelement.GetComponent<requestwaiting> ();
					elt.coins.text = json ["result"] [i] ["moocoins"].Value;
					elt.name.text = json ["result"] [i] ["player_name"].Value;
					elt.date.text = json ["result"] [i] ["date"].Value;
					newelement.transform.SetParent (content.transform); 
				}
			}

		}
	}
	IEnumerator checkcoins (string id, string reponse) {
		var url = "http://api.example/Moocoins/Transaction/checkTransfert"; 
		// The answer is the literal "yes" or "no" chosen in putreply.
		string donnees = "{\"id\":\"" + id + "\",\"reponse\":\"" + reponse + "\"}" ;
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees);

		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("token", PlayerPrefs.GetString ("token"));

		WWW www = new WWW(url,pData , postHeader);
		yield return www;
		if (www.error == null) {
			var json = JSON.Parse(www.text);

		}
	}
	/// <summary>
	/// Opens the panel before starting the coroutine so "content2" can be found.
	/// </summary>
	public void getparty () {
		partypanel.SetActive (true);
		StartCoroutine (partysave ());
	}
	IEnumerator partysave () {
		var url = "http://api.example/Moocoins/party/getparty"; 
		// Games are filtered by both player id and FBholder.projectname.
		string donnees = "{\"player\":{\"idplayer\":\"" + PlayerPrefs.GetString("iduser") + "\",\"projet\":\"" + FBholder.projectname + "\"}}" ;
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees);

		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("token", PlayerPrefs.GetString ("token"));

		WWW www = new WWW(url,pData , postHeader);
		yield return www;
		if (www.error == null) {
			var json = JSON.Parse(www.text);
			if (json ["result"].Value != "empty") {
				GameObject content = GameObject.Find ("content2");
				for (int i = 0; i < json ["result"].Count; i++) {
					GameObject newelement = Instantiate (boardelementparty);
					eltparty elt = newelement.GetComponent<eltparty> ();
					newelement.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
					elt.coins.text = json ["result"] [i] ["moocoins"].Value;
					elt.score.text = json ["result"] [i] ["score"].Value;
					elt.date.text = json ["result"] [i] ["date"].Value;
					newelement.transform.SetParent (content.transform); 
				}
			}

		}
	}
	/// <summary>
	/// Opens the received-coins panel so "content3" is active when rows are added.
	/// </summary>
	public void invitation () {
		receivpanel.SetActive (true);
		StartCoroutine (invitationcoins ());
	}
	IEnumerator invitationcoins () {
		var url = "http://api.example/Moocoins/Transaction/getInvitationMoocoins"; 
		string donnees = "{\"id\":\"" + PlayerPrefs.GetString("iduser") + "\"}" ;
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(donnees);

		Dictionary<string,string> postHeader = new Dictionary<string,string>();
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("token", PlayerPrefs.GetString ("token"));

		WWW www = new WWW(url,pData , postHeader);
		yield return www;
		if (www.error == null) {
			var json = JSON.Parse(www.text);
			if (json ["result"].Value != "empty") {
				GameObject content = GameObject.Find ("content3");
				for (int i = 0; i < json ["result"].Count; i++) {
					GameObject newelement = Instantiate (boardelementreceived);
					newelement.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
					reciving elt = newelement.GetComponent<reciving> ();
					elt.coins.text = json ["result"] [i] ["moocoins"].Value;
					elt.name.text = json ["result"] [i] ["player_name"].Value;
					elt.date.text = json ["result"] [i] ["date"].Value;
					newelement.transform.SetParent (content.transform); 
				}
			}

		}
	}
	public void backmenu () {
		// The scene name and message are passed straight to Loader.displayLoadingScreen, which
		// runs as a coroutine on this object.
		StartCoroutine (loader.GetComponent<Loader> ().displayLoadingScreen ("WelcomeScene", "Wait while loading......"));
	}
}
