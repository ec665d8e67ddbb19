/*
 * Draws the in-game IMGUI overlay. While the player is alive it shows a pause button that opens a
 * pause panel; once CubeController's static death flag is set it shows a Crashed panel instead.
 * Both panels freeze time with timeScale 0, turn on admob and show best distance, current distance
 * and coins. Restart and Quit save stats through SetStats before loading a scene. Pause also sets
 * timeScale back to 1 on each GUI pass while the game is unpaused.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour {
	public Texture2D pause;

	bool isPause;

	float defaultFontSize;

	public Transform player;

	public AdmobIngameController admob;

	void Start () {
		// Font sizes scale with screen height; integer division gives, for example, 1080/30 = 36.
		defaultFontSize = Screen.height / 30;
	}

	void OnGUI(){
		if (!CubeController.isDeathEvent){
			GUI.skin.button.fontSize = (int)defaultFontSize;
			
			GUI.skin.label.fontSize = (int)(defaultFontSize * 2.5f);
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			
			// The button is hidden while paused, so only Continue can unpause.
			if (!isPause)
				if (GUI.Button(new Rect(Screen.width - Screen.height * 0.15f, Screen.height * 0.01f, Screen.height * 0.15f, Screen.height * 0.15f), pause, GUIStyle.none)){
					isPause = !isPause;
					SoundController.Instance.PlayPause();
				}
			// Called on every GUI pass, not only when paused, so it keeps timeScale at 1 while
			// unpaused.
			Pause();
		}
		
		// Sits outside the alive branch, so the crash panel is drawn once the flag is set while
		// the pause UI is skipped.
		DeathEvent();
	}


	void Pause(){
		if (isPause){
			admob.Activate();
			GUI.skin.label.fontSize = (int)defaultFontSize * 2;
			// A full-screen box at about 59% alpha (150/255) dims the game, then a centred box
			// half the screen wide holds the panel.
			GUI.color = new Color(1, 1, 1, 150 / 255f);
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
			GUI.color = new Color(255, 255, 255, 255);
			
			// Freezing time stops FixedUpdate-driven gameplay while the panel is shown.
			Time.timeScale = 0;
			GUI.Box(new Rect(Screen.width / 2 - Screen.width / 4, 0, Screen.width / 2, Screen.height), string.Empty);
			
			GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.2f, Screen.height * 0.05f, Screen.width * 0.4f, Screen.height * 0.15f), "Best Distance " + PlayerPrefs.GetInt("BestDistance"));
			// Distance comes from a PlayerController on this same object, while coins come from
			// the CubeController on the player transform.
			GUI.Label(new Rect(Screen.width / 4, Screen.height * 0.15f, Screen.width * 0.5f, Screen.height * 0.15f), "Distance " + (int)(GetComponent<PlayerController>().distance));
			GUI.Label(new Rect(Screen.width / 4, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.15f), "CR: " + player.GetComponent<CubeController>().coins);
			
			GUI.skin.button.fontSize = (int)(defaultFontSize * 2);
			
			if (GUI.Button(new Rect(Screen.width / 2 - Screen.width * 0.2f, Screen.height * 0.375f, Screen.width * 0.4f, Screen.height * 0.15f), "Continue")){
				SoundController.Instance.PlayClick();
				isPause = !isPause;
				admob.Deactivate();
			}
			if (GUI.Button(new Rect(Screen.width / 2 - Screen.width * 0.15f, Screen.height * 0.55f, Screen.width * 0.3f, Screen.height * 0.15f), "Restart")){
				SoundController.Instance.PlayClick();
				// Stats are saved before the scene load replaces this scene's objects.
				SetStats();
				Application.LoadLevel("Scene");
			}
			
			if (GUI.Button(new Rect(Screen.width / 2 - Screen.width * 0.1f, Screen.height* 0.725f, Screen.width * 0.2f, Screen.height * 0.15f), "Quit")){
				SoundController.Instance.PlayClick();
				SetStats();
				Application.LoadLevel("MainMenu");
			}
		}else{
			Time.timeScale = 1;

		}
	}

	void DeathEvent(){
		if (CubeController.isDeathEvent){
			Time.timeScale = 0;
			admob.Activate();

			
			GUI.color = new Color(1, 1, 1, 150 / 255f);
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
			GUI.color = new Color(255, 255, 255, 255);

			Time.timeScale = 0;
			GUI.Box(new Rect(Screen.width / 2 - Screen.width / 4, 0, Screen.width / 2, Screen.height), string.Empty);
			GUI.Box(new Rect(Screen.width / 2 - Screen.width / 4, 0, Screen.width / 2, Screen.height), string.Empty);
			GUI.skin.label.fontSize = (int)(defaultFontSize * 4);
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			
			GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.25f, Screen.height * 0.05f, Screen.width * 0.5f, Screen.height * 0.15f), "Crashed");
			
			GUI.skin.label.fontSize = (int)(defaultFontSize * 2);
			GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.2f, Screen.height * 0.18f, Screen.width * 0.4f, Screen.height * 0.15f), "Best Distance: " + PlayerPrefs.GetInt("BestDistance"));
			GUI.Label(new Rect(Screen.width / 2 - Screen.height * 0.25f, Screen.height * 0.325f, Screen.height * 0.5f, Screen.height * 0.15f), "Distance: " + (int)(GetComponent<PlayerController>().distance));
			GUI.Label(new Rect(Screen.width / 2 - Screen.height * 0.25f, Screen.height * 0.45f, Screen.height * 0.5f, Screen.height * 0.15f), "CR: " + player.GetComponent<CubeController>().coins);
			
			GUI.skin.button.fontSize = (int)(defaultFontSize * 2);
			if (GUI.Button(new Rect(Screen.width / 2 - Screen.width * 0.2f, Screen.height * 0.56f, Screen.width * 0.4f, Screen.height * 0.15f), "Restart")){
				SoundController.Instance.PlayClick();
				SetStats();
				Application.LoadLevel("Scene");
			}
			
			if (GUI.Button(new Rect(Screen.width / 2 - Screen.width * 0.1f, Screen.height* 0.73f, Screen.width * 0.2f, Screen.height * 0.15f), "Quit")){
				SoundController.Instance.PlayClick();
				SetStats();
				Application.LoadLevel("MainMenu");
			}
		}
	}

	public void SetStats(){
		Debug.Log("Stats_ sets");
		// BestDistance only goes up: a distance of 120 against a stored 100 stores 120, while 90
		// leaves 100. A missing key reads as 0.
		if ((int)GetComponent<PlayerController>().distance > PlayerPrefs.GetInt("BestDistance")){
			PlayerPrefs.SetInt("BestDistance", (int)GetComponent<PlayerController>().distance);
		}
		PlayerPrefs.SetInt("CurrDistance", ((int)GetComponent<PlayerController>().distance));
		
		// AllCoins builds up across runs by adding this run's coins to the stored total.
		PlayerPrefs.SetInt("AllCoins", PlayerPrefs.GetInt("AllCoins") + player.GetComponent<CubeController>().coins);
	}
}
