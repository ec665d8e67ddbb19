using UnityEngine;

/// <summary>
/// Drives the whole menu as a state machine redrawn every OnGUI call; currentState is static, so
/// the chosen screen survives a scene reload.
/// </summary>
public class MainMenuManager : MonoBehaviour {
	public enum mainMenuState {main, shopMain, shopModels, options, quality};
	public int credits;                 // Player credits
	public Texture2D buttonNormal;      // Standard button texture
	public Texture2D boxNormal;         // Standard box texture
	public Texture2D buttonFocused;     // Pressed button texture
	public Font mainFont;               // Main menu font
	public ModelSwitcher models;        // Player ships class reference
	private float defaultFontSize;      // 폰트 크기
	public static int bestDistance;     // 플레이어의 가장 긴 시간의 거리 저장
	public static int currDistance;     // 현재 거리
	public static bool soundState = false; // 사운드ON / OFF 상태
	private int currentModel;           // 현재 모델
	private  int price;                 // 현재 모델 가격
	private  float steering;            // 현재 모델 시동 핸들링
	private bool paid;                  // 현재 모델은 기본값
	public string[] modelsInfo = new string[5];			// Массив информации о модели
	public ColorSwitcher textColor;		// Управление цветом Текста(дистанция)
	private float textAlpha = 1.0f;		// Изменение вкл / выкл дистанция
	// Текущие меню
	public static mainMenuState currentState = mainMenuState.main;	
	private GUISkin defaultSkin;		// GUI скин(для проверки)

	// Инициализация
	void Start () {

		// A missing key reads as 0 credits.
		credits = PlayerPrefs.GetInt("AllCoins");
		
		Initialize ();
		// Both reads use the same "Sound" key: soundState true is sound on, so mute is its opposite.
		soundState = Load.LoadBool ("Sound");
		SoundController.Instance.mute = !Load.LoadBool ("Sound");
	}

	// Обновление
	void FixedUpdate(){
		// Clamping before the step keeps alpha in 0..1 on the next frame; the value written below
		// can overshoot by one step, e.g. 1.0 + 0.1 = 1.1.
		textAlpha = Mathf.Clamp01 (textAlpha);						// Установка дистанция никогда не больше чем 100%
		if (currentState == mainMenuState.shopModels)			
			textAlpha -= 0.2f;										// Если вы меняете модели textColor будет исчезать очень быстро
		else
			textAlpha += 0.1f;										// Иначе останемся это
		// Fading at 0.2 per fixed step takes five steps from opaque to clear, and fading back in
		// at 0.1 takes ten.
		textColor.current.a = textAlpha;							// Назначить текущую textAlpha цвету

	}
	
	// Отображение GUI(Interface)
	void OnGUI(){
		// Styles below are written straight into the shared skin object, so their changes persist
		// across frames; restoring the reference at the end does not undo them.
		defaultSkin = GUI.skin;
		// Назначить все свойства GUI
		GUI.skin.button.normal.background = buttonNormal;
		GUI.skin.button.hover.background = buttonFocused;
		GUI.skin.button.focused.background = buttonFocused;
		GUI.skin.button.active.background = buttonFocused;
		
		GUI.skin.box.normal.background = boxNormal;
		
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;

		// Установка размера текста в зависимости от текусего разрешения
		defaultFontSize = Screen.height / 20;
		
		GUI.skin.font = mainFont ;
		// Sizes scale with screen height: at 1080 px the base is 54, buttons 70 and labels 59.
		GUI.skin.button.fontSize = (int)(defaultFontSize * 1.3f);
		GUI.skin.label.fontSize = (int)(defaultFontSize * 1.1f);
		
		switch (currentState){
			///	main menu 
		case mainMenuState.main:

			// Кнопка Start
			GUI.skin.button.fontSize = (int)(defaultFontSize * 1.75f); // Установка размера текста в зависимости от текусего разрешения
			// Every rect is measured in screen heights, so the layout keeps its proportions on any
			// aspect ratio.
			if (GUI.Button (new Rect (Screen.width / 2 - Screen.height * .48f, Screen.height * .7f, Screen.height * .6f, Screen.height * .15f), "START!")) {
					print ("You clicked the Start button!");
					Application.LoadLevel ("Scene");
			}

			GUI.skin.button.fontSize = (int)(defaultFontSize * 1.3f); // Установка размера текста в зависимости от текусего разрешения

			// Кнопка магазина
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.3f, Screen.height *.4f, Screen.height * .12f), "Shop")) {
				currentState = mainMenuState.shopMain;
                SoundController.Instance.PlayClick(); // Play sound effect
			}

			// Кнопка Параметров
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.45f, Screen.height *.4f, Screen.height * .12f), "Options")) {
				currentState = mainMenuState.options;
                SoundController.Instance.PlayClick(); // Play sound effect
			}

			// Кнопка Выход
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.6f, Screen.height *.4f, Screen.height * .12f), "Quit")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                Application.Quit ();
			}

			// Показать текст лучшее расстояние,текущее расстояние,очки
			GUI.Label (new Rect (Screen.width - Screen.height * .5f, Screen.height * .005f, Screen.height *.5f, Screen.height * .15f), "Best Distance: "+ bestDistance);
			GUI.Label (new Rect (Screen.width - Screen.height * .5f, Screen.height * .08f, Screen.height * .5f, Screen.height * .15f), "Distance: " + currDistance);
			GUI.Label (new Rect (Screen.width - Screen.height * .5f, Screen.height * .15f, Screen.height *.5f, Screen.height * .15f), "CR: "+ credits);

			break;

			/// ShopMain
		case mainMenuState.shopMain:
			// shopMain acts only as a one-frame entry step: it locks the falling objects, loads
			// model 0 and jumps straight to shopModels, so its buttons are drawn for a single
			// frame at most.
			FallingObjController._lock = true;
			SelectModel(0);	// Установить по умолчанию модель куб когда мы выходим из главного меню
			currentState = mainMenuState.shopModels; // Перейти к составу магазина Модели
			
			GUI.Label (new Rect (Screen.width - Screen.height * .5f, Screen.height * .01f, Screen.height *.5f, Screen.height * .15f), "SHOP");
			GUI.Label (new Rect (Screen.width - Screen.height * .5f, Screen.height * .15f, Screen.height * .5f, Screen.height * .15f), "Select Upgrade");

			//Кнопка модели
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.3f, Screen.height *.4f, Screen.height * .12f), "MODELS")){
				SoundController.Instance.PlayClick(); // Play sound effect
				currentState = mainMenuState.shopModels;
            }

			// Кнопка Статистика
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.45f, Screen.height *.4f, Screen.height * .12f), "STATS")){
                SoundController.Instance.PlayClick(); // Play sound effect
            }

			// Кнопка Цвета
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.6f, Screen.height *.4f, Screen.height * .12f), "COLORS")){
                SoundController.Instance.PlayClick(); // Play sound effect
            }

			// Кнопка назад
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.75f, Screen.height *.4f, Screen.height * .12f), "Back")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                currentState = mainMenuState.main;
			}
			break;
			
			
			/// Магазин состав
		case mainMenuState.shopModels:
			GUI.skin.button.fontSize = (int)defaultFontSize;
			GUI.skin.label.fontSize = (int)(defaultFontSize * 1.5f);

			// steering stays 0 until SelectModel has run, so the price, stats and buy button
			// appear only after a model is loaded.
			if (steering >= 1) {
				if(!paid)
					GUI.Label (new Rect (Screen.width * .15f, Screen.height * .01f, Screen.width *.5f, Screen.height * .15f), "PRISE: "+price + " CR");
				// A whole steering value such as 1 gets ".0" appended to read "1.0"; fractional
				// values like 1.25 print as they are.
				GUI.Label (new Rect (Screen.width * .15f, Screen.height * .13f, Screen.width *.5f, Screen.height * .15f), "STEERING: "+ steering + (steering>1?string.Empty:".0"));

				GUI.skin.label.fontSize = (int)(defaultFontSize * 1.3f);
				GUI.Label (new Rect (Screen.width - Screen.height * .5f, Screen.height * .03f, Screen.height *.5f, Screen.height * .15f), "CR: "+ credits);
				
				GUI.skin.label.fontSize = (int)defaultFontSize;
			}

			// Кнопка куб
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.15f, Screen.height *.4f, Screen.height * .12f), "Cube")) {
				SoundController.Instance.PlayClick(); // Play sound effect
                SelectModel(0);
			}

			// Кнопка додекаэдр
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.3f, Screen.height *.4f, Screen.height * .12f), "Dodecahedr")) {
				SelectModel(1);
                SoundController.Instance.PlayClick(); // Play sound effect
            }

			// Кнопка икосаэдр
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.45f, Screen.height *.4f, Screen.height * .12f), "Icosahedr")) {
                SoundController.Instance.PlayClick(); // Play sound effect
				SelectModel(2);
			}

			GUI.skin.button.fontSize = (int)(defaultFontSize * 1.3f);

			if(steering >= 1)
				// Кнопка Купить/Применить
				if (GUI.Button (new Rect (Screen.width / 2 - Screen.height *.38f, Screen.height *.55f, Screen.height *.4f, Screen.height * .12f), paid?"APPLY":"BUY")) {
                    SoundController.Instance.PlayClick(); // Play sound effect
                    if (!paid) {
						// On too few credits nothing is charged and the model stays unpaid.
						if(credits >= price){
							credits -= price;
							PlayerPrefs.SetInt("AllCoins", credits);
							// Field 4 is the paid flag; bool.Parse accepts "true" and "True"
							// alike.
							modelsInfo[4] = "true";
							// The key "M" plus the model number matches the key SelectModel and
							// ModelSwitcher read from.
							Save.SaveStringArray("M" + modelsInfo[0], modelsInfo);
							paid = true;
							// Buying also applies the model, so a purchase and its selection are
							// saved together.
							PlayerPrefs.SetInt("SelectedModel",ModelSwitcher.currentModel);
							models.SetModel();
						} 
						else {
							Debug.Log("insufishent funds");
						}
					} else {
						PlayerPrefs.SetInt("SelectedModel",ModelSwitcher.currentModel);
						models.SetModel();
					}
				}
			
			// Кнопка назад
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.6f, Screen.height *.4f, Screen.height * .12f), "Back")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                // Leaving the shop reverts any model only previewed back to the last applied one
                // and unlocks the falling objects.
                ModelSwitcher.currentModel = PlayerPrefs.GetInt("SelectedModel");
				models.SetModel ();
				currentState = mainMenuState.main;
				FallingObjController._lock = false;
			}
			break;
			
			
		case mainMenuState.options:
			GUI.Label (new Rect (Screen.width - Screen.height * .5f, Screen.height * .0005f, Screen.height *.5f, Screen.height * .15f), "OPTIONS");
			GUI.Label (new Rect (Screen.width - Screen.height * .5f, Screen.height * .065f, Screen.height * .5f, Screen.height * .15f), "Sound : "+(soundState?"ON":"OFF"));

			//Кнопка качество
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.16f, Screen.height *.4f, Screen.height * .12f), "Quality")) {
				currentState = mainMenuState.quality;
                SoundController.Instance.PlayClick(); // Play sound effect
            }

			//Кнопка звук
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.31f, Screen.height *.4f, Screen.height * .12f), "Sound")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                // The flag is saved first and the mute state read back from storage, so the stored
                // and live values cannot drift apart.
                soundState = !soundState;
				Save.SaveBool("Sound",soundState);
				SoundController.Instance.mute = !Load.LoadBool("Sound");
				print ("You clicked the Shop button!");
			}
			
			// кнопка сброс
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.46f, Screen.height *.4f, Screen.height * .12f), "Reset")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                // Wiping every key also clears Resolution, so the next launch runs the first-start
                // branch in ResolutionController again.
                PlayerPrefs.DeleteAll ();
				Application.Quit ();
			}
			// Кнопка назад
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.61f, Screen.height *.4f, Screen.height * .12f), "Back")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                currentState = mainMenuState.main;
			}
		
			break;

		case mainMenuState.quality:
			GUI.Label (new Rect (Screen.width - Screen.height * .5f, Screen.height * .01f, Screen.height * .5f, Screen.height * .15f), "Select resolution");

			//Кнопка High
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.15f, Screen.height *.4f, Screen.height * .12f), "High")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                // The value is a divisor: 8 keeps 7/8 of the native size, 4 keeps 3/4 and 2 keeps
                // half.
                ResolutionController.ChangeResolution (8);
				PlayerPrefs.SetInt ("Resolution", 8);
			}
			
			// Кнопка Midle
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.3f, Screen.height * .4f, Screen.height * .12f), "Medium")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                ResolutionController.ChangeResolution (4);
				PlayerPrefs.SetInt ("Resolution", 4);
			}

			// Кнопка Low
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.45f, Screen.height *.4f, Screen.height * .12f), "Low")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                ResolutionController.ChangeResolution (2);
				PlayerPrefs.SetInt ("Resolution", 2);
			}

			// НКнопка назад
			if (GUI.Button (new Rect (Screen.width - Screen.height * .45f, Screen.height *.6f, Screen.height *.4f, Screen.height * .12f), "Back")) {
                SoundController.Instance.PlayClick(); // Play sound effect
                currentState = mainMenuState.options;
			}
			break;
		}

		GUI.skin = defaultSkin;
	}
	
	
	/// <summary>
	/// Loads the stored record for a model and previews it; the record must hold five fields, or
	/// the index and parse calls throw.
	/// </summary>
	private void SelectModel(int index){
		modelsInfo = Load.LoadStringArray ("M" + index);		// Получить модель данными с PlayerPrefs массива 
		currentModel = int.Parse (modelsInfo [0]);				// Номер модели
		price = int.Parse (modelsInfo [2]);							// Цена модели
		steering = float.Parse (modelsInfo [3]);					// Model steering 
		paid = bool.Parse (modelsInfo [4]);						// Проверьте, куплена ли модель
		
		// The index passed in, not field 0, chooses which model object is shown.
		ModelSwitcher.currentModel = index;					// Назначить текущей модели выбранной модели
		Debug.Log ("Model changet to 0 model in array, to reset defaul model reset charactaristics." +
		                                                "Price - " + price + " Steering - " + steering + " paid - " + paid);
		models.SetModel ();									// Задать модель на основе ModelSwicther class
	}

	// сброс значений
	public static void Initialize(){
		// Restores normal time in case the previous scene left the game paused or slowed.
		Time.timeScale = 1.0f;					// Начальная иврвя масштабирования - 1
		bestDistance = PlayerPrefs.GetInt ("BestDistance");		// Лучшее расстояние прошлой игры
		currDistance = PlayerPrefs.GetInt ("CurrDistance");		// Проехали расстояние предыдущей игры
	}
}
