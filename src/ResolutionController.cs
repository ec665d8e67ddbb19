using UnityEngine;

/// <summary>
/// Splash scene: sets the saved resolution, fades the logo in and out, then loads scene 1.
/// </summary>
public class ResolutionController : MonoBehaviour {
	public static int width,height;	// Screen width & height
	public Texture2D logo;			// Logo for loading screen
	float alpha = 0f;				// Current logo opacity
	float timePassed =0f;			// On-loading screen time pass
	float timeToWait = 8f;			// Wait for this long to continue loading


	// Initialization
	void Start () {
		// The native size is captured once, so every later change is measured from it and not from
		// an already reduced size.
		width = Screen.width;	// Saving width 
		height = Screen.height;	// Saving height
		// A stored 0 means no value yet: a first start, or one after Reset.
		if(PlayerPrefs.GetInt("Resolution") == 0){
			Debug.Log("nullResolution "+PlayerPrefs.GetInt("Resolution"));
			ChangeResolution(4);
			PlayerPrefs.SetInt("Resolution",4);
			Save.SaveBool("Sound",true);
		} else {
			ChangeResolution(PlayerPrefs.GetInt("Resolution"));
		}
		Invoke ("LoadWithDelay", timeToWait);
	}

	void FixedUpdate(){
		timePassed += Time.fixedDeltaTime;
		// The logo fades in by 0.02 per step until just under half the wait, then fades out; alpha
		// is not clamped.
		alpha += 0.02f * (timePassed > timeToWait * 0.48f ? -1 : 1 );
	}

	void OnGUI(){
		// Setting logo opacity
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		// resize, display Loader
		GUI.DrawTexture (new Rect (Screen.width / 2 - Screen.height/2f , 0, Screen.height, Screen.height), logo);
	}

	// Loading with delay
	void LoadWithDelay(){
		Application.LoadLevel (1);
	}

	// Change resolution
	public static void ChangeResolution(int value){
		if( SystemInfo.supportsGyroscope){
			// Only applied on devices reporting a gyroscope; 1920x1080 with value 4 becomes
			// 1440x810.
			Screen.SetResolution (width - width/ value,height - height/ value , true);
			}
	}
}
