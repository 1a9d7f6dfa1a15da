using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the score, coins and date of one past game row.
/// </summary>
public class eltparty : MonoBehaviour {
	public Text score;
	public Text coins;
	public Text date;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
