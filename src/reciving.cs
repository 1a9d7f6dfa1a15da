using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the coins, name and date of one received invitation coins row.
/// </summary>
public class reciving : MonoBehaviour {
	public Text coins;
	public Text name;
	public Text date;
}
