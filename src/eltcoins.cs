/*
 * Holds scene references to texts, an image, four buttons and a coins input field, with no logic
 * of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class eltcoins : MonoBehaviour {

	public Image image;
	public Text name ;
	public Text id ;

	public Button ask ;
	public Button share ; 

	public Button sendshare;
	public Button sendask ;

	public Text endmessage;

	public InputField coins; 



}
