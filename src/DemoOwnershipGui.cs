/*
 * Draws an on-screen status panel for a networked two-player game and also acts on that status.
 * OnGUI branches on the connection state. In a room, it lists the local and remote player names.
 * When no one else is in the room, it resets the shared game manager's scores, timers and capture
 * flags, and sends every piece back to its starting slot. When the peer is only created and not
 * connected, it flags a bad connection and can send the player back to the intro scene.
 * OnOwnershipRequest separately hands a view to whichever player asks for it.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;

public class DemoOwnershipGui : MonoBehaviour
{
	public GUISkin Skin;

	public bool TransferOwnershipOnRequest = true;

	/// <summary>
	/// The argument holds the requested PhotonView at index 0 and the requesting PhotonPlayer at
	/// index 1. Ownership is handed to that player's ID only while TransferOwnershipOnRequest is
	/// true; otherwise the request is just logged.
	/// </summary>
	public void OnOwnershipRequest(object[] viewAndPlayer)
	{
		PhotonView view = viewAndPlayer[0] as PhotonView;
		PhotonPlayer requestingPlayer = viewAndPlayer[1] as PhotonPlayer;
		Debug.Log("OnOwnershipRequest(): Player " + requestingPlayer + " requests ownership of: " + view + ".");

		if (this.TransferOwnershipOnRequest)
		{
			view.TransferOwnership(requestingPlayer.ID);
		}
	}

	void Start()
	{
		
	}

    /// <summary>
    /// Unity can call this several times per frame, once per GUI event. Every state change below
    /// therefore repeats on each call for as long as its condition holds.
    /// </summary>
    public void OnGUI()
    {
       

        GUI.skin = this.Skin;

        if (PhotonNetwork.inRoom)
        {
            GUILayout.MaxWidth(Screen.width/2);
            GUILayout.MaxHeight(Screen.height /5);

           
            int ownerId = PhotonNetwork.player.ID;
            string ownerName = PhotonNetwork.player.name;
            // The colour lookup uses 3 minus the player ID, so ID 1 asks for entry 2 and ID 2 asks
            // for entry 1.
            string colorName = PlayerVariables.GetColorName(3-PhotonNetwork.player.ID);

            GUILayout.Label(string.Format("      {0}(you)", ownerName));

          

            // on parcours la liste des joueurs dans la room en cours
            Debug.Log("NOMBRE DE JOUEURS DANS LA LISTE DES JOUEURS   "+PhotonNetwork.playerList.Length);

            // Only remote players are listed here, each labelled "(other)" under the local "(you)"
            // label.
            foreach (PhotonPlayer player in PhotonNetwork.otherPlayers)
            {
                Debug.Log("NOM DU JOUEUR  " + PhotonNetwork.playerName);

                ownerId = player.ID;
                ownerName = player.name;
                colorName = PlayerVariables.GetColorName(3-player.ID);
                GUILayout.Label(string.Format("      {0}(other)", ownerName));
               
                
            }

            // si je suis dans une room mais que je n'ai pas de joueurs avec moi cela veut dire que je doit retirer le second joueur
            if (PhotonNetwork.inRoom && PhotonNetwork.otherPlayers.Length == 0)
            {
                Debug.Log("je doit reset chez moi car NOMBRE DE JOUEURS   " + PhotonNetwork.countOfPlayers);
                GUILayout.Label("waiting for another player...");
                // Because this branch runs on every OnGUI call while the player is alone in the
                // room, the scores, timers and piece positions keep being reset, and play stays
                // blocked through the flags below, until a second player joins.
                SettingParents();
                MyNetworkGameManager.instance.Player1MustCapture = false;
                MyNetworkGameManager.instance.Player2MustCapture = false;
                MyNetworkGameManager.instance.PlayersAreNotConnected = true;

                OnClickRequestOwnership.playersCanPlay = false;
                
            }
            




        }
        else if (PhotonNetwork.connectionStateDetailed.Equals(PeerState.PeerCreated)) //si je ne suit pas conecter à internet
        {
            // PeerCreated is the state before any connection attempt has succeeded, so the panel
            // treats it as a lost connection.
            GUILayout.Label("******DISCONNECT******");

            Debug.Log("BAD CONNEXION DANS DANS DEMOG UI");

            MyNetworkUpdateUI.badConnexion = true;

            // on est en ligne et la connexion je ne suis plus connecter à photon
            if (PlayerPrefs.GetInt("online") == 2)
            {


                // Only when the stored "online" preference equals 2 does the client disconnect and
                // reload IntroScene with Intro.restart set.
                PhotonNetwork.Disconnect();

                Application.LoadLevel("IntroScene");
                Intro.restart = true;

            }

        }
        else
        {
            GUILayout.Label("      " + PhotonNetwork.connectionStateDetailed.ToString());
        }
    }

    /// <summary>
    /// Pieces are matched to slots by their order in the tag search. The first "PieceForPlayer1"
    /// found goes to child 0 of PiecesForPlayer1, the second to child 1, and so on, with a separate
    /// counter per side. Cube-tagged objects with any other name are skipped.
    /// </summary>
    void SettingParents()
    {
        //reinitialisation du score et des chronos
        MyNetworkGameManager.instance.Player1Score = 0;
        MyNetworkGameManager.instance.Player2Score = 0;
        MyNetworkGameManager.instance.TimeRemainingForR = MyNetworkGameManager.instance.maxTime;
        MyNetworkGameManager.instance.TimeRemainingForV = MyNetworkGameManager.instance.maxTime;
        MyNetworkGameManager.instance.TimeInSeconds = 0;

        GameObject[] TABpiecesOnScenes = GameObject.FindGameObjectsWithTag("cube");

            int indicePlayer1 = 0;
            int indicePlayer2 = 0;
            foreach(GameObject TABpiecesOnScene in TABpiecesOnScenes)
            {
            Debug.Log("RENOMAGE OK.........................ET JE SET LES POSITIONS ET LES PARENTS");
            if (TABpiecesOnScene.name== "PieceForPlayer1")
                {
                    SetPiecesParent(1, indicePlayer1, TABpiecesOnScene.GetComponent<OnClickRequestOwnership>().photonView.viewID);
                    indicePlayer1++;
                }
                else if (TABpiecesOnScene.name== "PieceForPlayer2")
                {
                SetPiecesParent(2, indicePlayer2, TABpiecesOnScene.GetComponent<OnClickRequestOwnership>().photonView.viewID);
                indicePlayer2++;
            }
            }
    }

    void SetPiecesParent(int plane,int indice,int PieceId)
    {
        // An inactive slot is switched on first, so the piece is parented under an active object.
        if (!GameObject.Find("PiecesForPlayer" + plane).transform.GetChild(indice).gameObject.activeSelf)
        {
            GameObject.Find("PiecesForPlayer" + plane).transform.GetChild(indice).gameObject.SetActive(true);

        }
        // The piece is moved to the slot's world position before it is parented, so it sits
        // exactly on the slot.
        GetTargetWithID(PieceId).transform.position = GameObject.Find("PiecesForPlayer" + plane).transform.GetChild(indice).position;
        GetTargetWithID(PieceId).transform.SetParent(GameObject.Find("PiecesForPlayer" + plane).transform.GetChild(indice));
    }

    /// <summary>
    /// Performs a linear scan of cube-tagged objects for a matching viewID and returns null when
    /// none matches. Every cube-tagged object must carry an OnClickRequestOwnership component.
    /// </summary>
    GameObject GetTargetWithID(int id)
    {

        GameObject foundObject = null;

        GameObject[] allsTargets = GameObject.FindGameObjectsWithTag("cube");
        foreach (GameObject go in allsTargets)
        {
            if (go.GetComponent<OnClickRequestOwnership>().photonView.viewID == id)
            {
                foundObject = go;
                break;
            }
        }

        return foundObject;

    }

    /// <summary>
    /// Works the same way as GetTargetWithID, but searches "Position"-tagged objects by the viewID
    /// of their MyNetworkPlane view.
    /// </summary>
    GameObject GetPositionWithPos(int pos)
    {

        GameObject foundObject = null;

        GameObject[] Positions = GameObject.FindGameObjectsWithTag("Position");
        foreach (GameObject go in Positions)
        {
            if (go.GetComponent<MyNetworkPlane>().photonView.viewID == pos)
            {
                foundObject = go;
                break;
            }
        }

        return foundObject;

    }

}
