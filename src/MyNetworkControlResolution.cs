/*
 * Each frame, rescales and repositions the object named "Game" by the ratio of the screen's
 * width/height aspect to the 1005x488 reference aspect.
 */
using UnityEngine;

public class MyNetworkControlResolution : MonoBehaviour {

private float initialrapport;
	private float screenwidth;
	private float screenheight;
	private float rapportwidth;
	private float rapportheight;

	private int t;

	private  float initialwidth= 1005f;
	private  float initialheight = 488f;

	private  Vector3 intialplanep = new Vector3 (0.6774919f,1f,0.6724843f);
	private  Vector3 intialposition = new Vector3(0.15f,-0.02f,0.14f);

	// Use this for initialization
	void Start () {
		screensize ();
	}

	public void screensize()
	{
		 initialrapport = initialwidth / initialheight;
		 screenwidth = Screen.width;
		 screenheight = Screen.height;
		float rapport = screenwidth/screenheight;

		GameObject jeu = GameObject.Find ("Game");
		// Example: a 1920x1080 screen gives 1.778 / 2.059 ≈ 0.863, so the x scale becomes about
		// 0.585.
		jeu.transform.localScale = new Vector3 (intialplanep.x*rapport/initialrapport ,intialplanep.y*rapport/initialrapport ,intialplanep.z*rapport/initialrapport);
		jeu.transform.position = new Vector3 (intialposition.x*rapport/initialrapport ,intialposition.y*rapport/initialrapport ,intialposition.z*rapport/initialrapport);
	}

	// Update is called once per frame
	void Update () {
		screensize ();
	}
}
