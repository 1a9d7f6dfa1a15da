using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds the parts of one reply row, with accept and refuse buttons.
/// </summary>
public class eltreply : MonoBehaviour {

	public Image image;
	public Text name ;
	public Text id ;
	public Button accept ;
	public Button refuse ;

	public Text coins;
	public Text date;



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
