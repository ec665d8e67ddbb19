/*
 * Drives the built game through text commands and checks what the splash and each menu do, reading
 * the screen lines, the console log, PlayerPrefs and the scripts' statics. Each test begins with
 * Game.Start, then moves simulated time on with "wait" and presses buttons by their label with
 * "click". Asserts sit between steps, so each checks the state at that moment of the game. A test
 * may call Game.Start again to begin a fresh game within itself; the options test hands the same
 * temp file to both of its starts so the second can see what the first wrote.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, through the scenes that the example builds.</summary>
public class JobTests {
	/// <summary>
	/// Takes the third space-separated word of the first screen line and drops a trailing '&gt;': a
	/// line "a b 0.42&gt;" gives 0.42.
	/// </summary>
	static float LogoAlpha() { return float.Parse(Engine.screen[0].Split(' ')[2].TrimEnd('>')); }

	[Fact]
	public void SplashSavesFirstStartDefaultsFadesTheLogoAndLoadsTheMenu() {
		Game.Start();
		Game.Do("wait 1");
		// One second in, the splash has written the first-start defaults, and Resolution 4 goes
		// with a 1440x810 screen.
		Assert.Equal(4, PlayerPrefs.GetInt("Resolution"));
		Assert.True(Load.LoadBool("Sound"));
		Assert.Equal(new[] { 1440, 810 }, new[] { Screen.width, Screen.height });
		// The alpha must rise between 1 s and 3.5 s and fall by 7.5 s, with the splash still
		// showing before the menu appears after 8.1 s.
		float fadingIn = LogoAlpha();
		Game.Do("wait 2.5");
		Assert.True(LogoAlpha() > fadingIn);
		float top = LogoAlpha();
		Game.Do("wait 4");
		Assert.True(LogoAlpha() < top);
		Assert.StartsWith("<logo", Game.Screen);
		Game.Do("wait 0.6");
		Assert.Contains("[START!]", Game.Screen);
		Game.Start();
		// Setting Resolution to 8 before the first step checks that the splash applies a stored
		// value, giving 1680x945.
		PlayerPrefs.SetInt("Resolution", 8);
		Game.Do("wait 0.1");
		Assert.Equal(new[] { 1680, 945 }, new[] { Screen.width, Screen.height });
	}

	[Fact]
	public void MainMenuShowsTheSavedStatsStartsTheRunAndQuits() {
		Game.Start();
		// The stats are set before the menu loads, because the menu reads them when it appears.
		PlayerPrefs.SetInt("BestDistance", 120);
		PlayerPrefs.SetInt("CurrDistance", 80);
		PlayerPrefs.SetInt("AllCoins", 30);
		Game.ToMenu();
		Assert.Contains("Best Distance: 120\nDistance: 80\nCR: 30", Game.Screen);
		Game.Do("click START!");
		Assert.Equal("[pause]", Game.Screen);
		Assert.NotNull(GameObject.Find("Player"));
		Game.Start();
		Game.ToMenu();
		Game.Do("click Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ShopPreviewsBuysAppliesAndGoesBack() {
		Game.Start();
		PlayerPrefs.SetInt("AllCoins", 250);
		Game.ToMenu();
		// Record fields by index: 0 number, 1 name, 2 price, 3 steering, 4 bought flag.
		Assert.Equal(new[] { "0", "cube", "100", "1", "True" }, Load.LoadStringArray("M0"));
		Assert.Equal("False", Load.LoadStringArray("M1")[4]);
		Game.Do("click Shop");
		Assert.True(FallingObjController._lock);
		// Previewing a model already sets ModelSwitcher.steering, before any purchase.
		Game.Do("click Dodecahedr");
		Assert.Contains("PRISE: 300 CR\nSTEERING: 1.5", Game.Screen);
		Assert.Equal(1.5f, ModelSwitcher.steering);
		// 300 CR costs more than the 250 held, so nothing changes and BUY stays on screen.
		Game.Do("click BUY");
		Assert.Equal(250, PlayerPrefs.GetInt("AllCoins"));
		Assert.Equal("False", Load.LoadStringArray("M1")[4]);
		Assert.Contains("[BUY]", Game.Screen);
		Game.Do("click Icosahedr");
		Assert.Contains("PRISE: 200 CR\nSTEERING: 1.25", Game.Screen);
		// 250 - 200 leaves 50; the bought flag is stored as lowercase "true", unlike the default
		// record's "True".
		Game.Do("click BUY");
		Assert.Equal(50, PlayerPrefs.GetInt("AllCoins"));
		Assert.Equal("true", Load.LoadStringArray("M2")[4]);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedModel"));
		Assert.Contains("[APPLY]", Game.Screen);
		Assert.DoesNotContain("PRISE", Game.Screen);
		// APPLY on Cube saves model 0; the preview of Icosahedr that follows shows model 2 without
		// changing SelectedModel.
		Game.Do("click Cube", "click APPLY", "click Icosahedr");
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedModel"));
		ModelSwitcher models = Game.Get<ModelSwitcher>("Models");
		Assert.True(models.models[2].active);
		// Back restores the saved model, shows it and clears the lock that Shop set.
		Game.Do("click Back");
		Assert.Equal(0, ModelSwitcher.currentModel);
		Assert.True(models.models[0].active && !models.models[2].active);
		Assert.False(FallingObjController._lock);
		Assert.Contains("[Shop]", Game.Screen);
	}

	[Fact]
	public void OptionsToggleSoundSetQualityAndResetToAFirstStart() {
		string prefs = System.IO.Path.GetTempFileName();
		Game.Start(prefs);
		Game.ToMenu();
		Game.Do("click Options");
		Assert.Contains("Sound : ON", Game.Screen);
		Game.Do("click Sound");
		Assert.Contains("Sound : OFF", Game.Screen);
		Assert.False(Load.LoadBool("Sound"));
		Assert.True(SoundController.Instance.mute);
		Game.Do("click Sound");
		Assert.True(Load.LoadBool("Sound"));
		Assert.False(SoundController.Instance.mute);
		Game.Do("click Quality", "click High");
		// Each quality level pairs a screen size with the Resolution value it saves: High 8,
		// Medium 4, Low 2.
		Assert.Equal(new[] { 1680, 945, 8 }, new[] { Screen.width, Screen.height, PlayerPrefs.GetInt("Resolution") });
		Game.Do("click Medium");
		Assert.Equal(new[] { 1440, 810, 4 }, new[] { Screen.width, Screen.height, PlayerPrefs.GetInt("Resolution") });
		Game.Do("click Low");
		Assert.Equal(new[] { 960, 540, 2 }, new[] { Screen.width, Screen.height, PlayerPrefs.GetInt("Resolution") });
		Game.Do("click Back");
		Assert.Contains("OPTIONS", Game.Screen);
		Game.Do("click Reset");
		Assert.True(Engine.quit);
		Game.Start(prefs);
		Assert.False(PlayerPrefs.HasKey("Resolution"));
		Game.Do("wait 0.1");
		// After Reset the key is gone, and the first step must log "nullResolution 0" and fall
		// back to 1440.
		Assert.Contains("nullResolution 0", Game.log.ToString());
		Assert.Equal(1440, Screen.width);
	}

	[Fact]
	public void MenuBackgroundDropsCubesCyclesColoursAndFadesTheDistanceText() {
		Game.Start();
		Game.ToMenu();
		// Outside a run, both spawn percents read -1.
		Assert.Equal(-1, GameRules.GetCurrentObstacleSpawnPercent());
		Assert.Equal(-1, GameRules.GetCurrentOctaedrSpawnPercent());
		ColorSwitcher text = Game.Get<ColorSwitcher>("DistanceText");
		int colour = text.index;
		float lastX = float.NaN;
		// Over 20 steps of 0.75 s, each newest falling cube must land at a different rounded x
		// from the one before.
		for (int i = 0; i < 20; i++) {
			Game.Do("wait 0.75");
			GameObject newest = Game.All("Cube").Last();
			Assert.NotEqual(lastX, System.MathF.Round(newest.transform.position.x));
			lastX = System.MathF.Round(newest.transform.position.x);
		}
		Assert.InRange(Game.All("Cube").Count, 2, 4);
		Assert.NotEqual(Quaternion.identity.q, Game.All("Cube")[0].transform.rotation.q);
		// 15 s moves the colour index on by two steps round three, e.g. from 1 to 0.
		Assert.Equal((colour + 2) % 3, text.index);
		Color halo = Game.Get<ColorSwitcher>("Halo").current, light = Game.Get<Light>("Halo").color;
		// The halo light must follow the ColorSwitcher's current colour, within 0.05 on the summed
		// channels.
		Assert.InRange(light.r + light.g + light.b, halo.r + halo.g + halo.b - 0.05f, halo.r + halo.g + halo.b + 0.05f);
		Assert.NotEqual(new Color(1, 1, 1, 1), light);
		Game.Do("click Shop", "wait 1");
		Assert.True(Game.Get<Renderer>("DistanceText").material.color.a < 0.05f);
		Game.Do("click Back", "wait 2");
		Assert.True(Game.Get<Renderer>("DistanceText").material.color.a > 0.95f);
	}
}
