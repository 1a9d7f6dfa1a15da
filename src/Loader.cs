using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows a loading overlay with a progress bar and percentage text while a scene loads
/// asynchronously.
/// </summary>
public class Loader : MonoBehaviour
{
    public string unityLevelName;
    public string screenLevelName;
    public GameObject background;
    public GameObject logo;
    public GameObject levelText;
    public GameObject loadingBar;
    public GameObject loadinglevelText;
    public int loadProgress = 0;
    
    // Start is called before the first frame update
    void Start()
    {
        background.SetActive(false);
        logo.SetActive(false);
        levelText.SetActive(false);
        loadingBar.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   /// <summary>
   /// unityLevelName is the scene to load and screenLevelName is the caption shown on the overlay.
   /// The bar and text are found by the tags "progressBar" and "text" after the overlay is
   /// activated, because inactive objects are not returned by tag lookup.
   /// </summary>
   public IEnumerator displayLoadingScreen(string unityLevelName, string screenLevelName)
	{
    	background.SetActive(true);
        logo.SetActive(true);
        levelText.SetActive(true);
    	loadingBar.SetActive(true);
		
		GameObject pb = GameObject.FindGameObjectWithTag("progressBar");	
		GameObject text = GameObject.FindGameObjectWithTag("text");
	
        // loadProgress is in percent, the bar's X scale from 0 to 1 as in the loop below.
        pb.transform.localScale = new Vector3(loadProgress / 100f, pb.transform.localScale.y, pb.transform.localScale.z);
        loadinglevelText.GetComponent<Text>().text = screenLevelName;
        text.GetComponent<Text>().text = "Loading Progress " + loadProgress + " %";

        AsyncOperation async = Application.LoadLevelAsync (unityLevelName);

		// while the scene hasn't fully loaded, keep displaying the loading screen
		while (!async.isDone) {
            
            // Converts to percent. Unity's async progress usually stops near 0.9 until activation,
            // so the text can read 90 % just before the switch.
            loadProgress = (int)(async.progress * 100);
            text.GetComponent<Text>().text = "Loading Progress " + loadProgress + " %";
            pb.transform.localScale = new Vector3(async.progress, pb.transform.localScale.y, pb.transform.localScale.z);
			yield return null;		
		}
        // These lines only run if this object survives the scene change.
        background.SetActive(false);
        logo.SetActive(false);
        levelText.SetActive(false);
        loadingBar.SetActive(false);
	}
}
