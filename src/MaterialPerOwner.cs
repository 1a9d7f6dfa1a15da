using UnityEngine;

// This class is attached to the prefab which is being
// controlled over the network

[RequireComponent(typeof(PhotonView))]
public class MaterialPerOwner : Photon.MonoBehaviour
{

    int assignedColorForUserId;

    Renderer m_Renderer;

    /// <summary>
    /// Caches the Renderer once. It stays null if the object has none.
    /// </summary>
    void Start()
    {
        // Get Renderer
        m_Renderer = GetComponent<Renderer>();
    }

    void Update()
    {
       
    }
   

}
