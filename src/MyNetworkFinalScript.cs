/*
 * Fills the end-of-match screen of a networked game from the static end-of-match values on
 * MyNetworkGameManager, and spins the winner's image each frame. Start sends the GameOver RPC
 * through the Photon server to all players, buffered so that players who join later also receive
 * it. The public methods disconnect, quit the application, or return to IntroScene with
 * Intro.restart set.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PhotonView))]
public class MyNetworkFinalScript : Photon.MonoBehaviour {
	public GameObject player1WinImage;
	public GameObject player2winImage;
	public GameObject NoWinnerImage;
	[SerializeField] private Button  GoBackButton;
	[SerializeField] private Button  ReplayButton;
	[SerializeField] private Button  ExitButton;
	[SerializeField] private Text  scoreText1;
    [SerializeField] private Text  scoreText2;
    [SerializeField] private Text  PointsText1;
	[SerializeField] private Text  PointsText2;
	[SerializeField] private Text  CreditsText;
	[SerializeField] private Text  Player1Label;
	[SerializeField] private Text  Player2Label;
	[SerializeField] private Text  BestScoreText;
	[SerializeField] private Text  BonusText1;
	[SerializeField] private Text  BonusText2;
	[SerializeField] private float rotateSpeed=1f;

	// Use this for initialization
	void Start () {
	

		// Sent through the server to everyone, including the sender, so each client fills its
		// labels from its own static values.
		photonView.RPC ("GameOver", PhotonTargets.AllBufferedViaServer);

		 
	}


	[PunRPC]
	void GameOver(){
		Player1Label.text = MyNetworkGameManager.player1nameAtEnd;
		Player2Label.text = MyNetworkGameManager.player2nameAtEnd;
		scoreText1.text=MyNetworkGameManager.player1scoreAtEnd.ToString();
		scoreText2.text=MyNetworkGameManager.player2scoreAtEnd.ToString();
		BonusText1.text="+ "+MyNetworkGameManager.bonus1AtEnd.ToString();
		BonusText2.text=MyNetworkGameManager.bonus2AtEnd.ToString()+" +";
		BestScoreText.text=MyNetworkGameManager.highScoreAtEnd.ToString();
		// Equal scores, including 0 against 0, fall through to the no-winner message.
		if (MyNetworkGameManager.player1scoreAtEnd > MyNetworkGameManager.player2scoreAtEnd) {
			CreditsText.text = "congratulations  "+MyNetworkGameManager.player1nameAtEnd+" you Won!!!!";
		} else if (MyNetworkGameManager.player2scoreAtEnd >MyNetworkGameManager.player1scoreAtEnd) {
			CreditsText.text = "congratulations  "+MyNetworkGameManager.player2nameAtEnd+" you Won!!!!";
		} else {
			CreditsText.text = "oh!!! No Winner...";
		}
		
	}

	/// <summary>
	/// Called from Update: shows the winner's image and rotates it around this object's up axis at
	/// 360 * rotateSpeed degrees per second. On a tie, neither image is touched.
	/// </summary>
	private void rotate()
	{
        if (MyNetworkGameManager.player1scoreAtEnd > MyNetworkGameManager.player2scoreAtEnd)
        {
            player1WinImage.SetActive(true);
            player1WinImage.transform.Rotate(transform.up,360*rotateSpeed*Time.deltaTime);
        }
        else if (MyNetworkGameManager.player2scoreAtEnd > MyNetworkGameManager.player1scoreAtEnd)
        {
            player2winImage.SetActive(true);
            player2winImage.transform.Rotate(transform.up, 360 * rotateSpeed * Time.deltaTime);
        }
        else
        {
            
        }
		
	}

	public void DisconnectPlayers(){
		foreach (PhotonPlayer pl in PhotonNetwork.playerList)
		{
			PhotonNetwork.Disconnect();
		}

	}

	public void Exit(){
		
		Application.Quit ();
		
	}

	public void ReStart(){
		PhotonNetwork.Disconnect();
		Application.LoadLevel("IntroScene");
		Intro.restart = true;

	}

	void Update () {
		rotate();
	}
}
