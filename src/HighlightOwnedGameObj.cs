using UnityEngine;

/// <summary>
/// The marker of the last move: it stands on objectToHightLight, the last moved cow or the point a
/// captured cow left, once highlight is raised.
/// </summary>
public class HighlightOwnedGameObj : MonoBehaviour
{
    public static bool highlight;
    public static GameObject objectToHightLight;

    void Update()
    {
        if (highlight && objectToHightLight)
        {
            transform.position = objectToHightLight.transform.position;
        }
    }
}
