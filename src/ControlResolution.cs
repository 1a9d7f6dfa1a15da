using UnityEngine;

public class ControlResolution : MonoBehaviour
{

	/*
	 **Adapt the camera and screen resolution of the launcher application to
	 **the screen and the rapport designed with.
	 **Changeing the game object scale and position corresponding to the drawing area
	 */

	// rapport width-height designed initially
    float initialrapport;

	// Screen size
    float screenwidth ,
			screenheight;

	// Rapport of the both device width-height and the designed one 
    float rapportwidth,
           rapportheight;

	// Drawing area initial sizes
    float initialwidth = 1005f,
			initialheight = 488f;
	
	// Drawing area initial scale to the both targeted devices Samsung tab and Note 3
    Vector3 intialplanep = new Vector3(0.6774919f, 1f, 0.6724843f);

	// Drawing area initial position
    Vector3 intialposition = new Vector3(.15f, -0.02f, .14f);

	// Calling the automatic adjuster at the beginning of the application 
    void Start()
    {
        // Runs once only, so later screen or orientation changes are not followed unless
        // screensize is called again.
        screensize();
    }

	// Automatic adjuste to the screen size
    public void screensize() {

        // The designed ratio is 1005 / 488, about 2.06. On a 1920x1080 screen the ratio is 1.78,
        // so every factor below is multiplied by about 0.86.
        initialrapport = initialwidth / initialheight;
        screenwidth = Screen.width;
        screenheight = Screen.height;
        float rapport = screenwidth / screenheight;

        // Needs an object named "Game" to exist when this runs, or the next line throws.
        GameObject plane = GameObject.Find("Game");
        // All three axes, position included, use the same factor, so the area keeps its designed
        // proportions.
        plane.transform.localScale = new Vector3(intialplanep.x * rapport / initialrapport,
			                                     intialplanep.y * rapport / initialrapport, 
                                                 intialplanep.z * rapport / initialrapport);
        plane.transform.position = new Vector3(intialposition.x * rapport / initialrapport, 
			                                   intialposition.y * rapport / initialrapport,
                                               intialposition.z * rapport / initialrapport);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
