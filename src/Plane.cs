using UnityEngine;

/// <summary>
/// A point of the board or a slot of a reserve or prison. pos numbers it: reserve slots 0 to 11,
/// board points 12 to 35. item is the cow standing on it, its first child, or null when free.
/// depart and arrivee are the two ends of the last move.
/// </summary>
public class Plane : MonoBehaviour
{
    public int pos;
    public bool badMovement;
    public static GameObject depart;
    public static GameObject arrivee;

    public GameObject item
    {
        get { return transform.childCount > 0 ? transform.GetChild(0).gameObject : null; }
    }
}
