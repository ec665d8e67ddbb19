using UnityEngine;

public class ModelSwitcher : MonoBehaviour {
	public Transform[] models;
	public static int currentModel;
	public static float steering = 1.0f;
	// Initialization
	void Start () {
		Init ();
		CheckModel ();
		SetModel ();
	}
	
	// Check Model if there is no model saved inside PlayerPrefs return default model 0
	public void CheckModel(){
		// GetInt returns 0 for a missing key, so a first launch already lands on model 0; the
		// check only guards against a negative stored value.
		if (PlayerPrefs.GetInt ("SelectedModel") < 0) {
			currentModel = 0;
		} else
			currentModel = PlayerPrefs.GetInt ("SelectedModel");
	}
	
	// Sets model and its characteristics
	public void SetModel(){
		// Exactly one model stays active, and the shared steering value always comes from the
		// active one.
		for (int i = 0; i < models.Length; i++) {
			if(i!=currentModel){
				models[i].active = false;
			}
			else{
				models[i].active = true;
				// Field 3 of the stored record holds steering; that record must already exist,
				// which Init ensures when it runs first in Start.
				steering = float.Parse(Load.LoadStringArray("M"+i)[3]);
			}
		}
	}
	
	// Initialize models with their characteristics
	public void Init(){
		// One array is reused for every model, so each case has to fill all five fields.
		string[] modelsInfo = new string[5]; // Array for model info
		
		for(int i =0;i < 3; i++)
		{
			switch(i){
			case 0:		// Default Cube character
				modelsInfo[0] = "" + i;			// Model number
				modelsInfo[1] = "cube";			// Model name
				modelsInfo[2] = "" + 100;		// Model price
				modelsInfo[3] = "" + 1;			// Model steering
				modelsInfo[4] = "True";		// Paid if true
				break;
				
			case 2:		// Icosahedr character
				modelsInfo[0] = "" + i;
				modelsInfo[1] = "icosahedr";
				modelsInfo[2] = "" + 200;
				modelsInfo[3] = "" + 1.25f;
				modelsInfo[4] = "False";
				break;
				
			case 1:		// Dodecahedr character
				modelsInfo[0] = "" + i;
				modelsInfo[1] = "dodecahedr";
				modelsInfo[2] = "" + 300;
				modelsInfo[3] = "" + 1.50f;
				modelsInfo[4] = "False";
				break;
			}
			
			
			// Only writes defaults when no record exists, so bought flags and saved data are never
			// overwritten.
			if(Load.LoadStringArray("M"+modelsInfo[0])==null)
				Save.SaveStringArray("M"+modelsInfo[0], modelsInfo);
		}
	}
}
