using System.Collections.Generic;
using UnityEngine;

/**
 * The colours of both sides, the computer's reserve, the turn state and the scene's MachinePlayer.
 * player-1 --> robot ("Vert", pieces "PieceForPlayer1", reserve "PiecesForPlayer1")
 * player-2 --> human ("Rouge", pieces "PieceForPlayer2")
 */
public partial class MachinePlayer : MonoBehaviour {

	private static MachinePlayer _instance;

	/// <summary>
	/// Against the computer (PlayerManager.machinepaying), plays player 1's turn whenever the hand
	/// is player 1's, through the nextPlay of the player's level (level 1 plays nextPlay0, level 5
	/// nextPlay4). The turn goes back to player 2 before the move, so the game-over check that
	/// ends each nextPlay sees player 2 as the side to move.
	/// </summary>
	void Update() {
		if (!GameManager.instance.machinepaying || GameManager.instance.hand != 1 || scriptbutton.isPaused
			|| scriptbutton.testover == 1 || GameManager.instance.astuceDisplay || GameManager.instance.isGameOver) {
			return;
		}
		GameManager.instance.hand = 2;
		switch (level) {
			case 2: nextPlay1(); break;
			case 3: nextPlay2(); break;
			case 4: nextPlay3(); break;
			case 5: nextPlay4(); break;
			default: nextPlay0(); break;
		}
	}

	/// <summary>
	/// The scene's MachinePlayer, found on first access and kept afterwards.
	/// </summary>
	public static MachinePlayer instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<MachinePlayer>();
			}
			return _instance;
		}
	}

	// Colour names as GameManager.VoisinsDeCouleur and ColouredCouple expect them.
	public string MyColour = "Vert";
	public string OppositeColour = "Rouge";

	// Piece names, as CanMakeAtrio compares them with the name of the cow on a point.
	public string MyColourName = "PieceForPlayer1";
	public string OppositeColourName = "PieceForPlayer2";

	// Set when the chosen board move opens one of our mills; the nextPlay methods then call
	// traitementIfTrio before moving and clear it.
	public bool willBreak = false;

	// True while the piece being moved is a captured one; move() or the Capture method clears it.
	public bool tourCapture = false;

	// Set by move() once a capture has been made.
	public bool justCaptured = false;

	// The last piece moved, and the one moved before it.
	public GameObject lastMoved = null;
	public GameObject before = null;

	// Time since the computer last played; move() restarts it.
	public float TimeFromLastPlay = 0f;

	/// <summary>
	/// The game level being played; level 2 turns on the extra placement choices in getMyNextMove.
	/// </summary>
	public int level {
		get {
			return PlayerManager.instance.level;
		}
	}

	/// <summary>
	/// How many opposite (red) cows stand in a mill. When it equals the number of red cows on the
	/// board, every red cow is in a mill and a cow in a mill may be captured.
	/// </summary>
	public int nbTriosRouges {
		get {
			int nb = 0;
			foreach (GameObject position in ColouredPositions(OppositeColour)) {
				if (GameManager.instance.Mill(position)) {
					nb++;
				}
			}
			return nb;
		}
	}

	private List<GameObject> _myBackCoins;

	/// <summary>
	/// The computer's cows still in its reserve, "PiecesForPlayer1". Filled from the reserve slots on
	/// first access; the nextPlay methods remove each cow they place.
	/// </summary>
	public List<GameObject> MyBackCoins {
		get {
			if (_myBackCoins == null) {
				_myBackCoins = new List<GameObject>();
				GameObject reserve = GameObject.Find("PiecesForPlayer1");
				if (reserve != null) {
					for (int i = 0; i < reserve.transform.childCount; i++) {
						Transform slot = reserve.transform.GetChild(i);
						if (slot.childCount > 0) {
							_myBackCoins.Add(slot.GetChild(0).gameObject);
						}
					}
				}
			}
			return _myBackCoins;
		}
	}

	/// <summary>
	/// Returns a new list of the board points holding a cow of the given colour: "Vert" for
	/// PieceForPlayer1, "Rouge" for PieceForPlayer2, in any letter case (getOppositeColour gives
	/// "VERT" and "ROUGE"). Any other value is taken as a piece name.
	/// </summary>
	public List<GameObject> ColouredPositions(string colour) {
		List<GameObject> toReturn = new List<GameObject>();
		string pieceName = colour;
		if (colour.ToUpper() == "VERT") {
			pieceName = "PieceForPlayer1";
		} else if (colour.ToUpper() == "ROUGE") {
			pieceName = "PieceForPlayer2";
		}

		foreach (GameObject position in GameManager.instance.PositionsTemp) {
			Plane plane = position.GetComponent<Plane>();
			if (plane != null && plane.item != null && plane.item.name.ToUpper() == pieceName.ToUpper()) {
				toReturn.Add(position);
			}
		}
		return toReturn;
	}

}
