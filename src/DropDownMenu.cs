using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DropDownMenu : MonoBehaviour {

	// Room list from photon connection
	private List<string> RoomNameList = new List<string>();

	[SerializeField]
	private GameObject buttonPrefab;
	[SerializeField]
	private Transform menuPanel;
	private bool join = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Fonction used to enter the connection panel by clicking on play tournament
	public void JoinRoomButton(){
		// This only shows the panel. No room is joined here.
		menuPanel.gameObject.SetActive (true);
		join = true;
	}

	private void JoinThisRoom(string p){
		// The room is chosen by its name p.
		PhotonNetwork.JoinRoom (p);
	}
}
