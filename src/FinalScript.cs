/*
 * Shows each player's points for the level and total score from Player1 and Player2, names the
 * winner, and passes the chosen next step to PlayerManager.instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalScript : MonoBehaviour {
	[SerializeField]
	private Button GoBackButton;
	[SerializeField]
	private Button ReplayButton;
	[SerializeField]
	private Button ExitButton;
	[SerializeField]
	private Text scoreText1;
	[SerializeField]
	private Text scoreText2;
	[SerializeField]
	private Text PointsText1;
	[SerializeField]
	private Text PointsText2;
	[SerializeField]
	private Text CreditsText;

	void Start() {
		scoreText1.text = Player1.pointsThisLevel.ToString();
		scoreText2.text = Player2.pointsThisLevel.ToString();

		PointsText1.text = Player1.score.ToString();
		PointsText2.text = Player2.score.ToString();

		// Only pointsThisLevel decides the winner; the scores are shown but not compared, and a
		// tie gives no winner.
		if (Player1.pointsThisLevel > Player2.pointsThisLevel) {
			CreditsText.text = "Congratulations Player 1 you Won!!!!";

		} else if (Player1.pointsThisLevel < Player2.pointsThisLevel)
		{
			CreditsText.text = "Congratulations Player 2 you Won!!!!";
		} else {
			CreditsText.text = "No Winner!!!!";
		}
	}

	/// <summary>
	/// Each button sets one PlayerManager flag and then calls saveGame, so the flag is in place
	/// before the save runs.
	/// </summary>
	public void GaBack() {
		PlayerManager.instance.menu = true;
		PlayerManager.instance.saveGame ();
	}

	/// <summary>
	/// Before signalling a replay, this resets testover, restores timeScale to 1 and clears
	/// machinepaying.
	/// </summary>
	public void Replay() {
		scriptbutton.testover = 0;
		Time.timeScale = 1;
		PlayerManager.machinepaying = false;
		PlayerManager.instance.replay = true;
		PlayerManager.instance.saveGame ();
	}

	public void Exit() {
		PlayerManager.instance.exit = true;
		PlayerManager.instance.saveGame ();
	}
}
