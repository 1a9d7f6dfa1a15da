using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using System.IO;

public class CountriesFonctions : MonoBehaviour {


	// defining the drop box dry components
	[SerializeField] private Dropdown dropDownCountry;
	[SerializeField] private Text dropDownCountryLabel ;
	[SerializeField] private Text textCode;
	[SerializeField] private string dropDownCountryInitialString;
	private Dropdown.OptionData item;
	private bool countryChecked = false;
	private Text countryText;

	// varible list that store the information extracted from the Json file
	public string fileName;
	public static int nbrOfCountries;
	public static JSONNode json;
	/// <summary>
	/// Static, so it outlives this component; every Start fills it anew.
	/// </summary>
	public static List<Country> countriesList = new List<Country>(); 

	// Use this for initialization
	void Start () {

		// the json file is parsed to JSON class
		string jsonString = Read();
		// Countries are read from the "pays" array, each with "name" and "tel_prefix" fields.
		json = JSON.Parse(jsonString);

		// Getting the number of countries
		nbrOfCountries = json["pays"].Count;
		print ("nombre de pays " + nbrOfCountries);
		print ("pays 1: " + json ["pays"] [0] ["name"].Value);

		/* Loop to store the diffrents elements of the json file in Country class */
		countriesList.Clear();
		for(int i = 0; i < nbrOfCountries ;i++){
			
			Country c = new Country (json["pays"][i]["name"].Value,json["pays"][i]["tel_prefix"].Value);
			countriesList.Add(c);
		}

		// Chargement des elements (les pays) dans la liste déroulante
		chargeDomains ();
	}
	
	// Update is called once per frame
	void Update () {
		
		// stocker la chaine selectionée dans un String
		// Get the string chosen from the drowpown menu
		string s = dropDownCountry.transform.GetChild(0).GetComponent<Text>().text;

		// Check if the country has been chosen 
		if(s == dropDownCountryInitialString) {
			// While the label still shows the initial text, no lookup is made and the code text is
			// left as it is.
			return;
		}

		// Make a selection (Select a country) 
		Country selection = countriesList.Find(delegate (Country x) {return x.name == s; });
		// The change the phone prefix
		textCode.text = "+" + selection.tel_prefix;
		return;

	}

	/*------------------------------------------------------ Fonctions ------------------------------------------------------*/
	/*--------------------------------------------------------------------------------------------------*/

	// Read and pares the json file
	string Read (){
		// The file is looked for next to the application data, under the name set in the
		// inspector.
		StreamReader r = new StreamReader (Application.dataPath+"/"+fileName);
		string jsonString = r.ReadToEnd();
		r.Close();
		return(jsonString);
	}

	// Loop used to charge all countries in the drop box menu (countriesList)
	private void chargeDomains()
	{
		foreach (Country element in countriesList) {
			// The selection is later found by label text and Find takes the first match, so
			// country names must be unique.
			dropDownCountry.options.Add (new Dropdown.OptionData () { text = element.name });
		}
	}

	void dropDownCountryValueChangedHandler(Dropdown target) {
		Debug.Log("selected: "+target.value);
	}
}
