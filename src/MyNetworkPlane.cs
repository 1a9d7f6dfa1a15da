using UnityEngine;

/// <summary>
/// A point of the online board, or a slot of a reserve or prison: a Plane, whose item is the cow
/// on it, with the PhotonView whose view ID names the point in the RPCs. A click on a free point in
/// this player's turn makes it the Target that OnClickRequestOwnership.Update sends the move to:
/// while cows are still to be placed, the next cow of the reserve comes to it; after that, the
/// selected cow comes from a neighbouring point, or from anywhere when its side has three cows left.
/// </summary>
public class MyNetworkPlane : Plane
{
    public static GameObject Target;

    public PhotonView photonView
    {
        get { return GetComponent<PhotonView>(); }
    }

    void OnClick()
    {
        MyNetworkGameManager manager = MyNetworkGameManager.instance;
        if (!OnClickRequestOwnership.playersCanPlay || tag != "Position" || item || PhotonNetwork.player.ID != manager.hand || manager.Player1MustCapture || manager.Player2MustCapture)
            return;

        if (!manager.PlayerCanMoveOnTheBoard())
        {
            Target = gameObject;
            OnClickRequestOwnership.moveAtBegining = true;
        }
        else if (OnClickRequestOwnership.Target)
        {
            GameObject cow = OnClickRequestOwnership.Target;
            if (manager.NbPiecesRestantes(cow.name) == 3 || !manager.BadMovementOnTheBoardFor(cow.transform.parent.gameObject, gameObject))
                Target = gameObject;
        }
    }
}
