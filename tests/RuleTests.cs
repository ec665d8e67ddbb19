/*
 * Checks the limits and layout rules that the gameplay tests build on: the caps on difficulty,
 * where obstacles and crystals may spawn, and how model records and prefs are loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests {
	[Fact]
	public void GameRulesStopGrowingAtTheirMaximums() {
		Game.Start();
		Game.ToRun();
		Game.ToSafeLine();
		// 61 s is past the 60 s ramp, so every value sits at its cap; the speed, for example, goes
		// 6 + 4·61/60 ≈ 10.07 without a cap and must read 10.
		Game.Do("wait 61");
		Assert.False(CubeController.isDeathEvent);
		Assert.Equal(new[] { 10f, 100f, 1.05f, 100f, 100f }, new[] { GameRules.GetCurrentSpeed(), Camera.main.fieldOfView,
			Game.Get<AudioSource>("Sound").pitch, GameRules.GetCurrentObstacleSpawnPercent(), GameRules.GetCurrentOctaedrSpawnPercent() });
	}

	[Fact]
	public void ObstaclesKeepToEvenLinesWithTrailsAndCrystalsToEveryFourthQuad() {
		Game.Start();
		Game.ToRun();
		Game.ToSafeLine();
		Game.Do("wait 1.3");
		ObstacleController[] obstacles = Game.All("EnemyCube").Select(o => o.GetComponent<ObstacleController>()).ToArray();
		Assert.NotEmpty(obstacles);
		foreach (ObstacleController oc in obstacles) {
			// Obstacles must sit on even line indexes with at most two per line, each at its
			// quad's first child, and each with a six-quad trail painted away from the track
			// colour.
			Assert.Equal(0, oc.line.parent.children.IndexOf(oc.line) % 2);
			Assert.True(obstacles.Count(o => o.line == oc.line) <= 2);
			Transform quad = oc.line.GetChild(oc.quadNumber);
			Assert.Equal(0, (quad.GetChild(0).position - oc.transform.position).magnitude, 3);
			Assert.Equal(6, oc.trailLength);
			for (int i = 0; i < oc.trailLength; i++)
				Assert.NotEqual(Scenes.track, oc.line.GetChild(oc.quadNumber + i).renderer.material.color);
			Assert.Equal(Scenes.track, oc._defaultColor);
		}
		foreach (GameObject crystal in Game.All("coin"))
			Assert.Equal(0, (int)System.Math.Round(crystal.transform.position.x) % 4);
	}

	[Fact]
	public void ModelRecordsKeepWhatWasBought() {
		Game.Start();
		// A bought record and a selected model saved before the menu loads must survive it, with
		// the model's steering of 1.25 applied.
		Save.SaveStringArray("M2", new[] { "2", "icosahedr", "200", "1.25", "true" });
		PlayerPrefs.SetInt("SelectedModel", 2);
		Game.ToMenu();
		Assert.Equal("true", Load.LoadStringArray("M2")[4]);
		Assert.Equal("dodecahedr", Load.LoadStringArray("M1")[1]);
		Assert.Equal(1.25f, ModelSwitcher.steering);
		Assert.True(Game.Get<ModelSwitcher>("Models").models[2].active);
		Game.Do("click Shop", "click Icosahedr");
		Assert.Contains("[APPLY]", Game.Screen);
	}

	[Fact]
	public void LoadGivesNullAndFalseForWhatWasNeverSaved() {
		// Resets the engine without Game.Start, so no prefs are stored yet.
		Engine.Reset(null);
		Assert.Null(Load.LoadStringArray("M0"));
		Assert.False(Load.LoadBool("Sound"));
		Save.SaveStringArray("M0", new[] { "0", "cube" });
		Save.SaveBool("Sound", true);
		Assert.Equal(new[] { "0", "cube" }, Load.LoadStringArray("M0"));
		Assert.True(Load.LoadBool("Sound"));
	}
}
