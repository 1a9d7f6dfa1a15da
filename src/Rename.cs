using UnityEngine;

public class Rename : MonoBehaviour {

	public static bool renomageOK = false;
	// Use this for initialization
	int t = 0;
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		// Once one spawned piece name has been replaced, renaming stops and the shared static flag
		// is set.
		if (t != 1) {
			if (name == ("Player1Piece(Clone)")) {
				name = "PieceForPlayer1";
				t++;
			}
			if (name == ("Player2Piece(Clone)")) {
				name = "PieceForPlayer2";
				t++;
			}
			if(t == 1){
				renomageOK = true;
				Debug.Log("RENOMAGE OK.........................");
			}
		}

	}
}
