/*
 * Holds inspector references to two images and name and score texts, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class elementlearder : MonoBehaviour {


	public Image image1;
	public Text name;
	public Text score;

	public Image image2; 
}
