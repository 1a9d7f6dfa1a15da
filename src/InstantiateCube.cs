/*
 * Spawns the local player's twelve networked pieces when the attached object is clicked, then
 * records the player's name in the shared game manager and hides the setup UI. The side it spawns
 * depends on the scene. If pieces from one side are already present, it takes the other side. If
 * none are present, the master client takes side 1 and any other client takes side 2.
 * ThereIsAplayerInRoom supplies that decision by naming the first cube-tagged object it finds.
 * Both supported InstantiateType values run identical logic, so a maintainer changing one branch
 * must mirror the change in the other.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Instantiates the local player's pieces on a click.
/// </summary>
public class InstantiateCube : MonoBehaviour
{
    /// <summary>
    /// Both prefabs are spawned by name through PhotonNetwork.Instantiate, so their names must
    /// match prefabs that Photon can load at runtime.
    /// </summary>
    public GameObject player1Prefab; // jeux blanc
    public GameObject player2Prefab; // jeux bleu
    /// <summary>
    /// Values 0 and 1 take the same path below; any other value makes a click do nothing.
    /// </summary>
    public int InstantiateType;
    /// <summary>
    /// This flag and instanciationReussie are static, so every instance shares them. Every
    /// successful spawn sets both to true, and nothing in this class sets them back.
    /// </summary>
    public static bool instanciationReussie1 = false;


    public InputField inputField;
    public GameObject readyText;

    /// <summary>
    /// Holds the name chosen on the last successful click before it is copied onto the Photon
    /// player.
    /// </summary>
    private string playerName;

    public bool showGui = false;

    public static bool instanciationReussie = false;

    /// <summary>
    /// Called by Unity when the script is first initialized.
    /// </summary>
    void Start()
    {
        Debug.Log("ONLINE " + PlayerPrefs.GetInt("online"));

    }

    /// <summary>
    /// Instantiates a Networked GameObject  when the user clicks the button ("Use" it to create your player).
    /// </summary>
    void OnClick()
    {

        // Clicks are ignored unless the client has fully joined a room, since networked
        // instantiation needs a room.
        if (PhotonNetwork.connectionStateDetailed != PeerState.Joined)
        {
            return;
        }

        // Cases 0 and 1 contain the same four branches. Each branch spawns one side's pieces,
        // clears both must-capture flags, sets the success flags, picks a name, stores it in the
        // game manager and hides the setup UI.
        switch (this.InstantiateType)
        {
            case 0:

                #region ici je dois gérer les conflits d'instanciation
               
                    // si il y a un joueur 1 présent dans salle je summon les piece du joueur 2
                    if (ThereIsAplayerInRoom() == "PieceForPlayer1")
                    {
                        // Existing pieces named "PieceForPlayer1" mean side 1 is taken, so this
                        // client spawns side 2. If the first tagged object has some other name,
                        // none of the three branches matches and the click changes nothing.
                        for (int i = 0; i < 12; i++)
                        {
                            // Each of the twelve pieces is placed at the matching child of
                            // PiecesForPlayer2. That parent must have at least twelve children,
                            // and the prefab's own rotation is kept.
                            PhotonNetwork.Instantiate(this.player2Prefab.name, GameObject.Find("PiecesForPlayer2").transform.GetChild(i).position, player2Prefab.transform.rotation, 0);
                        }

                        Debug.Log(PhotonNetwork.room.name);

                        //pret pour les captures
                        MyNetworkGameManager.instance.Player1MustCapture = false;
                        // Both capture requirements are cleared, so the match starts with no
                        // pending forced capture for either side.
                        MyNetworkGameManager.instance.Player2MustCapture = false;

                        instanciationReussie1 = true;
                        instanciationReussie = true;
                   
                        // A name already on the Photon player wins over the input field. For
                        // example, with the input "abc" and an empty player name the result is
                        // "abc", but if the player is already named "xyz" the input is ignored.
                        // When both are empty, the side's default label is used.
                        if (inputField.text == string.Empty && PhotonNetwork.player.name == string.Empty)
                        {
                            playerName = "player 2";
                        }
                        else if(PhotonNetwork.player.name != string.Empty)
                        {
                            playerName = PhotonNetwork.player.name;
                        }
                        else 
                        {
                            playerName = inputField.text;
                        }
                        
                        // The chosen name goes onto the Photon player first, and the game manager
                        // then reads it back from there, so both hold the same value.
                        PhotonNetwork.player.name = playerName;
                        MyNetworkGameManager.instance.player2Name= PhotonNetwork.player.name;
                        inputField.gameObject.SetActive(false);
                        readyText.SetActive(false);
                        // GameObject.Find only locates active objects, so this lookup works once;
                        // after the quad is deactivated, a later repeat of this line could not
                        // find it.
                        GameObject.Find("Instantiate Quad").SetActive(false);
                }

                    // si il y a un joueur 2 présent dans salle je summon les piece du joueur 1
                    else if (ThereIsAplayerInRoom() == "PieceForPlayer2")
                    {
                        // This branch mirrors the one above: side 2 is present, so side 1 is
                        // spawned at the PiecesForPlayer1 slots and the name is stored as
                        // player1Name.
                        for (int i = 0; i < 12; i++)
                        {
                            PhotonNetwork.Instantiate(this.player1Prefab.name, GameObject.Find("PiecesForPlayer1").transform.GetChild(i).position, player1Prefab.transform.rotation, 0);
                        }

                        Debug.Log(PhotonNetwork.room.name);

                        //pret pour les captures
                        MyNetworkGameManager.instance.Player1MustCapture = false;
                        MyNetworkGameManager.instance.Player2MustCapture = false;

                        instanciationReussie1 = true;
                        instanciationReussie = true;

                        if (inputField.text == string.Empty && PhotonNetwork.player.name == string.Empty)
                        {
                            playerName = "player 1";
                        }
                        else if(PhotonNetwork.player.name != string.Empty)
                        {
                            playerName = PhotonNetwork.player.name;
                        }
                        else
                        {
                            playerName = inputField.text;
                        }
                        PhotonNetwork.player.name = playerName;
                        MyNetworkGameManager.instance.player1Name = PhotonNetwork.player.name;
                        inputField.gameObject.SetActive(false);
                        readyText.SetActive(false);
                        GameObject.Find("Instantiate Quad").SetActive(false);
                }
                   //sinon en fonction de qui est en mastercliet je summon les piece
                    else if (ThereIsAplayerInRoom() == null)
                    {
                        // With no pieces in the scene, the master-client role breaks the tie, so
                        // two clients joining an empty board spawn different sides.
                        if (PhotonNetwork.isMasterClient)
                        {
                            for (int i = 0; i < 12; i++)
                            {
                                PhotonNetwork.Instantiate(this.player1Prefab.name, GameObject.Find("PiecesForPlayer1").transform.GetChild(i).position, player1Prefab.transform.rotation, 0);
                            }
                            Debug.Log(PhotonNetwork.room.name);

                            //pret pour les captures
                            MyNetworkGameManager.instance.Player1MustCapture = false;
                            MyNetworkGameManager.instance.Player2MustCapture = false;

                            instanciationReussie1 = true;
                            instanciationReussie = true;

                            if (inputField.text == string.Empty && PhotonNetwork.player.name == string.Empty)
                            {
                                playerName = "player 1";
                            }
                            else if (PhotonNetwork.player.name != string.Empty)
                            {
                                playerName = PhotonNetwork.player.name;
                            }
                            else
                            {
                                playerName = inputField.text;
                            }
                            
                            PhotonNetwork.player.name = playerName;
                            MyNetworkGameManager.instance.player1Name = PhotonNetwork.player.name;
                            inputField.gameObject.SetActive(false);
                             readyText.SetActive(false);
                        GameObject.Find("Instantiate Quad").SetActive(false);
                    }
                        else
                        {
                            // A non-master client facing an empty board takes side 2.
                            for (int i = 0; i < 12; i++)
                            {
                                PhotonNetwork.Instantiate(this.player2Prefab.name, GameObject.Find("PiecesForPlayer2").transform.GetChild(i).position, player2Prefab.transform.rotation, 0);
                            }

                            Debug.Log(PhotonNetwork.room.name);

                            //pret pour les captures
                            MyNetworkGameManager.instance.Player1MustCapture = false;
                            MyNetworkGameManager.instance.Player2MustCapture = false;

                            instanciationReussie1 = true;
                            instanciationReussie = true;

                            if (inputField.text == string.Empty && PhotonNetwork.player.name == string.Empty)
                            {
                                playerName = "player 2";
                            }
                            else if (PhotonNetwork.player.name !=string.Empty)
                            {
                                playerName = PhotonNetwork.player.name;
                            }
                            else
                            {
                                playerName = inputField.text;
                            }
                                
                            PhotonNetwork.player.name = playerName;
                            MyNetworkGameManager.instance.player2Name = PhotonNetwork.player.name;
                            inputField.gameObject.SetActive(false);
                            readyText.SetActive(false);
                        GameObject.Find("Instantiate Quad").SetActive(false);
                    }
                    }
                #endregion
                break;
            // This case duplicates case 0 line for line. Any change made to either case must be
            // made to both, or the two InstantiateType values will behave differently.
            case 1:
                //pour le PVP
                #region ici je dois gérer les conflits d'instanciation
                // si il y a un joueur 1 présent dans salle je summon les piece du joueur 2
                if (ThereIsAplayerInRoom() == "PieceForPlayer1")
                {
                    // Side 1 is present, so side 2 is spawned at the PiecesForPlayer2 slots.
                    for (int i = 0; i < 12; i++)
                    {
                        PhotonNetwork.Instantiate(this.player2Prefab.name, GameObject.Find("PiecesForPlayer2").transform.GetChild(i).position, player2Prefab.transform.rotation, 0);
                    }

                    Debug.Log(PhotonNetwork.room.name);

                    //pret pour les captures
                    MyNetworkGameManager.instance.Player1MustCapture = false;
                    MyNetworkGameManager.instance.Player2MustCapture = false;

                    instanciationReussie1 = true;
                    instanciationReussie = true;

                    if (inputField.text == string.Empty && PhotonNetwork.player.name == string.Empty)
                    {
                        playerName = "player 2";
                    }
                    else if (PhotonNetwork.player.name != string.Empty)
                    {
                        playerName = PhotonNetwork.player.name;
                    }
                    else
                    {
                        playerName = inputField.text;
                    }
                    
                    PhotonNetwork.player.name = playerName;
                    MyNetworkGameManager.instance.player2Name = PhotonNetwork.player.name;
                    inputField.gameObject.SetActive(false);
                    readyText.SetActive(false);
                        GameObject.Find("Instantiate Quad").SetActive(false);
                }

                // si il y a un joueur 2 présent dans salle je summon les piece du joueur 1
                else if (ThereIsAplayerInRoom() == "PieceForPlayer2")
                {
                    // Side 2 is present, so side 1 is spawned at the PiecesForPlayer1 slots.
                    for (int i = 0; i < 12; i++)
                    {
                        PhotonNetwork.Instantiate(this.player1Prefab.name, GameObject.Find("PiecesForPlayer1").transform.GetChild(i).position, player1Prefab.transform.rotation, 0);
                    }

                    Debug.Log(PhotonNetwork.room.name);
                    //pret pour les captures
                    MyNetworkGameManager.instance.Player1MustCapture = false;
                    MyNetworkGameManager.instance.Player2MustCapture = false;

                    instanciationReussie1 = true;
                    instanciationReussie = true;

                    if (inputField.text == string.Empty && PhotonNetwork.player.name == string.Empty)
                    {
                        playerName = "player 1";
                    }
                    else if (PhotonNetwork.player.name != string.Empty)
                    {
                        playerName = PhotonNetwork.player.name;
                    }
                    else
                    {
                        playerName = inputField.text;
                    }
                    PhotonNetwork.player.name = playerName;
                    MyNetworkGameManager.instance.player1Name = PhotonNetwork.player.name;
                    inputField.gameObject.SetActive(false);
                    readyText.SetActive(false);
                        GameObject.Find("Instantiate Quad").SetActive(false);
                }
                //sinon en fonction de qui est en mastercliet je summon les piece
                else if (ThereIsAplayerInRoom() == null)
                {
                    // The same master-client tie-break as case 0 decides the side here.
                    if (PhotonNetwork.isMasterClient)
                    {
                        for (int i = 0; i < 12; i++)
                        {
                            PhotonNetwork.Instantiate(this.player1Prefab.name, GameObject.Find("PiecesForPlayer1").transform.GetChild(i).position, player1Prefab.transform.rotation, 0);
                        }
                        Debug.Log(PhotonNetwork.room.name);

                        //pret pour les captures
                        MyNetworkGameManager.instance.Player1MustCapture = false;
                        MyNetworkGameManager.instance.Player2MustCapture = false;

                        instanciationReussie1 = true;
                        instanciationReussie = true;

                        if (inputField.text == string.Empty && PhotonNetwork.player.name == string.Empty)
                        {
                            playerName = "player 1";
                        }
                        else if (PhotonNetwork.player.name != string.Empty)
                        {
                            playerName = PhotonNetwork.player.name;
                        }
                        else
                        {
                            playerName = inputField.text;
                        }
                        
                        PhotonNetwork.player.name = playerName;
                        MyNetworkGameManager.instance.player1Name = PhotonNetwork.player.name;
                        inputField.gameObject.SetActive(false);
                        readyText.SetActive(false);
                            GameObject.Find("Instantiate Quad").SetActive(false);
                    }
                    else
                    {
                        // A non-master client facing an empty board takes side 2, again needing
                        // twelve children under PiecesForPlayer2.
                        for (int i = 0; i < 12; i++)
                        {
                            PhotonNetwork.Instantiate(this.player2Prefab.name, GameObject.Find("PiecesForPlayer2").transform.GetChild(i).position, player2Prefab.transform.rotation, 0);
                        }

                        Debug.Log(PhotonNetwork.room.name);

                        //pret pour les captures
                        MyNetworkGameManager.instance.Player1MustCapture = false;
                        MyNetworkGameManager.instance.Player2MustCapture = false;
                        instanciationReussie1 = true;
                        instanciationReussie = true;

                        if (inputField.text == string.Empty && PhotonNetwork.player.name == string.Empty)
                        {
                            playerName = "player 2";
                        }
                        else if (PhotonNetwork.player.name != string.Empty)
                        {
                            playerName = PhotonNetwork.player.name;
                        }
                        else
                        {
                            playerName = inputField.text;
                        }
                        
                        PhotonNetwork.player.name = playerName;
                        MyNetworkGameManager.instance.player2Name = PhotonNetwork.player.name;
                        inputField.gameObject.SetActive(false);
                        readyText.SetActive(false);
                            GameObject.Find("Instantiate Quad").SetActive(false);
                    }
                }
                #endregion
                break;


        }

        
    }

    /// <summary>
    /// Returns the name of the first cube-tagged object in the scene, or null when there are none
    /// or the player list is empty. OnClick may call this up to three times per click, and each
    /// call searches the scene again. The result only reflects one object, so a scene holding
    /// pieces from both sides reports whichever comes back first.
    /// </summary>
    string ThereIsAplayerInRoom()
    {
        // si il y a des joueurs dans la salle
        if (PhotonNetwork.playerList.Length>0)
        {
            GameObject[] allsTargets = GameObject.FindGameObjectsWithTag("cube");

            // An empty scene returns null, which sends OnClick to the master-client tie-break.
            if (allsTargets.Length>0)
            {
                return allsTargets[0].name;
            }
            else
            {
                return null;
            }
         
        }else
        {
            // This is reached only when the player list is empty; OnClick then matches its
            // null-branch as well.
            return null;
        }
    }
        
    
}
