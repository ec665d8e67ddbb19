/*
 * Plays runs through the test commands and checks movement, the track, steering, crystals,
 * crashes, pause and sound against the numbers that the scripts' rules give. Positions are read
 * off transforms found by name, and angles round the tube come from atan2 of the z and y
 * coordinates, with 30 degrees between neighbouring lines. The crash and pause tests chain several
 * runs, so their later asserts depend on the PlayerPrefs that an earlier Restart or Quit wrote.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the run: movement, track, steering, crystals, crash, pause and sounds.</summary>
public class RunTests {
	static PlayerController Player { get { return Game.Get<PlayerController>("Player"); } }
	static CubeController Cube { get { return Game.Get<CubeController>("Cube"); } }

	/// <summary>The line of the tube that a spawned object sits on.</summary>
	static int Line(Transform t) {
		// Rounds the angle to whole 30-degree steps and wraps negatives into 0..11: an angle of
		// -30 gives -1, then 11.
		int line = (int)System.Math.Round(Mathf.Atan2(-t.position.z, -t.position.y) * Mathf.Rad2Deg / 30);
		return (line + 12) % 12;
	}

	[Fact]
	public void RunMovesAlongThePathAndSpeedsUp() {
		Game.Start();
		Game.ToMenu();
		// The run is timed from one fixed step after the click.
		double start = Engine.time + Time.fixedDeltaTime;
		Game.Do("click START!");
		Game.ToSafeLine();
		// Facing along +x makes the forward and z checks below exact.
		Player.transform.rotation = Quaternion.identity;
		Game.Do("wait 10");
		float elapsed = (float)(Engine.time - start);
		Assert.Equal(1, Player.transform.forward.x, 3);
		Assert.Equal(0, Player.transform.position.z, 2);
		// The speed rises as 6 + 4t/60, so the distance is its integral, 6t + t²/30: at t = 10
		// that is 60 + 3.33 = 63.3.
		Assert.Equal(6 * elapsed + elapsed * elapsed / 30, Player.distance, 0);
		Assert.Equal(6 + elapsed * 4 / 60, GameRules.GetCurrentSpeed(), 2);
		Assert.Equal(60 + elapsed * 40 / 60, Camera.main.fieldOfView, 1);
		Assert.Equal(0.95f + elapsed * 0.1f / 60, Game.Get<AudioSource>("Sound").pitch, 3);
		Assert.Equal((int)(50 + elapsed * 50 / 60), GameRules.GetCurrentObstacleSpawnPercent());
		Assert.Equal((int)(25 + elapsed * 75 / 60), GameRules.GetCurrentOctaedrSpawnPercent());
	}

	[Fact]
	public void PassedSectionMovesAheadWithNewObstaclesAndRepaintedTrails() {
		Game.Start();
		Game.ToRun();
		Game.ToSafeLine();
		Transform section = GameObject.Find("Section0").transform, obstacles = section.FindChild("Obstacles");
		Game.Do("wait 1.5");
		Assert.Contains(obstacles.children, o => o.tag == "EnemyCube");
		Assert.Contains(obstacles.children, o => o.tag == "coin");
		// Steps 0.1 s at a time, up to 10 s, until the section jumps ahead; at that point it must
		// stand at x = 120, emptied and repainted.
		for (int i = 0; i < 100 && section.position.x < 1; i++)
			Game.Do("wait 0.1");
		Assert.Equal(new Vector3(120, 0, 0), section.position);
		Assert.Equal(0, obstacles.childCount);
		Renderer[] quads = section.FindChild("Lines").children.SelectMany(l => l.children).Select(q => q.renderer).ToArray();
		Assert.All(quads, q => Assert.Equal(Scenes.track, q.material.color));
		Game.Do("wait 1.9");
		// 1.9 s later, new obstacles must fill the even lines and crystals the odd ones.
		Assert.All(obstacles.children, o => Assert.Equal(o.tag == "EnemyCube" ? 0 : 1, Line(o) % 2));
		Assert.Contains(obstacles.children, o => o.tag == "EnemyCube" && o.position.x > 120);
		Assert.Contains(quads, q => !q.material.color.Equals(Scenes.track));
	}

	[Fact]
	public void SteeringTurnsThirtyDegreesAtTheModelsSteering() {
		Game.Start();
		PlayerPrefs.SetInt("SelectedModel", 2);
		Game.ToRun();
		Transform pivot = GameObject.Find("Pivot").transform;
		// The pivot's up vector, measured in the y-z plane, gives the current turn.
		System.Func<float> angle = () => Mathf.Atan2(pivot.up.z, pivot.up.y) * Mathf.Rad2Deg;
		// A 0.02 s press on model 2, whose steering is 1.25, must finish a whole 30-degree turn
		// within 0.24 s.
		Game.Do("hold D 0.02", "wait 0.24");
		Assert.Equal(30, angle(), 1);
		Game.Do("wait 1");
		Assert.Equal(30, Game.CubeAngle(), 0);
		Assert.Equal(1.4f, Mathf.Sqrt(Cube.transform.position.y * Cube.transform.position.y + Cube.transform.position.z * Cube.transform.position.z), 1);
		Game.Do("hold A 0.02", "wait 0.24");
		Assert.Equal(0, angle(), 1);
		// Touch input must steer just as the keys do, going from 0 to -30 degrees.
		Game.Do("touch left 0.02", "wait 0.24");
		Assert.Equal(-30, angle(), 1);
		Game.Do("touch right 0.02", "wait 0.24");
		Assert.Equal(0, angle(), 1);
	}

	[Fact]
	public void CrystalsAddCrAndGo() {
		Game.Start();
		Game.ToRun();
		Game.ToSafeLine();
		Game.Do("wait 15");
		Assert.True(Cube.coins > 0);
		Assert.Equal(Cube.coins, Game.Count("[sound] crystal"));
		// Collected crystals must be gone, so none is left within 0.6 of the cube.
		Assert.DoesNotContain(Game.All("coin"), c => (c.transform.position - Cube.transform.position).magnitude < 0.6f);
	}

	/// <summary>
	/// Steps 0.1 s at a time for up to 60 s until the death flag is set, then returns the distance
	/// reached.
	/// </summary>
	static float CrashRun() {
		for (int i = 0; i < 600 && !CubeController.isDeathEvent; i++)
			Game.Do("wait 0.1");
		Assert.True(CubeController.isDeathEvent);
		return Player.distance;
	}

	[Fact]
	public void CrashStopsTheRunAndSavesItOnce() {
		Game.Start();
		PlayerPrefs.SetInt("AllCoins", 5);
		Game.ToRun();
		float first = CrashRun();
		int coins = Cube.coins;
		Game.Do("wait 1");
		Assert.Equal(first, Player.distance);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Game.Count("[sound] crash"));
		Assert.Contains("[ad] banner shown", Game.log.ToString());
		// Best Distance reads 0 because nothing has been saved yet; Restart then saves the run,
		// with coins added to the 5 already held.
		Assert.Contains("Crashed\nBest Distance: 0\nDistance: " + (int)first + "\nCR: " + coins + "\n[Restart]\n[Quit]", Game.Screen);
		Game.Do("click Restart");
		Assert.Equal(new[] { (int)first, (int)first, 5 + coins }, new[] { PlayerPrefs.GetInt("BestDistance"), PlayerPrefs.GetInt("CurrDistance"), PlayerPrefs.GetInt("AllCoins") });
		Assert.Equal("[pause]", Game.Screen);
		float second = CrashRun();
		int more = Cube.coins;
		Game.Do("click Quit");
		Assert.Equal(new[] { (int)System.Math.Max(first, second), (int)second, 5 + coins + more }, new[] { PlayerPrefs.GetInt("BestDistance"), PlayerPrefs.GetInt("CurrDistance"), PlayerPrefs.GetInt("AllCoins") });
		// One stats save for each run: one at Restart and one at Quit.
		Assert.Equal(2, Game.Count("Stats_ sets"));
		Assert.Contains("[START!]", Game.Screen);
	}

	[Fact]
	public void PauseStopsShowsStatsAndResumesRestartsOrQuits() {
		Game.Start();
		// A best of 10000 can't be beaten in this run, so it must stay unchanged after Restart.
		PlayerPrefs.SetInt("BestDistance", 10000);
		Game.ToRun();
		Game.ToSafeLine();
		Game.Do("wait 5", "click pause");
		float distance = Player.distance;
		Assert.Equal(0, Time.timeScale);
		// The pause screen writes "Best Distance" and "Distance" without the colons that the crash
		// screen uses.
		Assert.Contains("Best Distance 10000\nDistance " + (int)distance + "\nCR: " + Cube.coins + "\n[Continue]\n[Restart]\n[Quit]", Game.Screen);
		Assert.Contains("[ad] banner shown", Game.log.ToString());
		Game.Do("wait 1");
		Assert.Equal(distance, Player.distance);
		Game.Do("click Continue", "wait 0.5");
		Assert.Contains("[ad] banner hidden", Game.log.ToString());
		Assert.Equal("[pause]", Game.Screen);
		Assert.True(Player.distance > distance);
		distance = Player.distance;
		int coins = Cube.coins;
		Game.Do("click pause", "click Restart");
		Assert.Equal(new[] { 10000, (int)distance, coins }, new[] { PlayerPrefs.GetInt("BestDistance"), PlayerPrefs.GetInt("CurrDistance"), PlayerPrefs.GetInt("AllCoins") });
		Assert.True(Player.distance < 2);
		Game.Do("wait 1", "click pause", "click Quit");
		Assert.Equal(2, Game.Count("Stats_ sets"));
		Assert.Contains("[START!]", Game.Screen);
	}

	[Fact]
	public void SoundsPlayUnlessMuted() {
		Game.Start();
		Game.ToRun();
		Game.ToSafeLine();
		Game.Do("wait 1", "click pause", "click Quit");
		Assert.Equal(new[] { 1, 1 }, new[] { Game.Count("[sound] pause"), Game.Count("[sound] click") });
		// Only two of these four clicks log a click sound, because Sound turns on muting.
		Game.Do("click Options", "click Sound", "click Back", "click START!");
		Assert.Equal(3, Game.Count("[sound] click"));
		int crystals = Game.Count("[sound] crystal");
		Game.ToSafeLine();
		Game.Do("wait 10", "click pause", "click Continue");
		Assert.True(Cube.coins > 0);
		// While muted, pause, click and crystal sounds add nothing to the log, even though
		// crystals are still collected.
		Assert.Equal(new[] { 1, 3, 0 }, new[] { Game.Count("[sound] pause"), Game.Count("[sound] click"), Game.Count("[sound] crystal") - crystals });
	}
}
