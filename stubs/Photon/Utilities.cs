// Stand-in for the parts of Photon PUN's utilities that the online scene carries: connecting and
// joining a random room (creating one when none is open), a mouse click on a world object sent to
// it as the message OnClick, and the players' colour names.
using UnityEngine;

/// <summary>Connects when the scene starts and joins any open room, or creates one.</summary>
public class ConnectAndJoinRandom : MonoBehaviour
{
    void Start() { PhotonNetwork.ConnectUsingSettings("1.0"); }
    void OnConnectedToMaster() { PhotonNetwork.JoinRandomRoom(); }
    void OnPhotonRandomJoinFailed() { PhotonNetwork.CreateRoom(null); }
}

/// <summary>Sends OnClick to the object under the mouse when button 0 goes down.</summary>
public class InputToEvent : MonoBehaviour
{
    void Update()
    {
        RaycastHit hit;
        if (!Input.GetMouseButtonDown(0) || !Camera.main) return;
        // What arrived before the click is handled before it.
        PhotonNetwork.Dispatch();
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) hit.collider.gameObject.SendMessage("OnClick");
    }
}

public static class PlayerVariables
{
    static readonly string[] colorNames = { "grey", "white", "blue", "red", "green", "yellow" };
    public static string GetColorName(int playerId) { return colorNames[Mathf.Abs(playerId) % colorNames.Length]; }
}
