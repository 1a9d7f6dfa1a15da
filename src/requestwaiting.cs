using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the coins, name and date of one coin request row.
/// </summary>
public class requestwaiting : MonoBehaviour {
	public Text coins;
	public Text name;
	public Text date;
}
