// The host's part: builds in code the objects of the three scenes that the scripts load, with blank
// placeholder art (named textures, font and clips), and registers them with the engine's stand-in.
using UnityEngine;

public static class Scenes {
	public static readonly Color track = new Color(0.2f, 0.6f, 1f);

	public static void Register() {
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Scene", Run);
	}

	static Texture2D Art(string name) { return new Texture2D { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static GameObject Make(string name, Transform parent, Vector3 localPosition) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	static SphereCollider Collide(GameObject go, float radius, bool isTrigger) {
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = isTrigger;
		return c;
	}

	static Color[] Palette() {
		return new[] { new Color(0, 0.8f, 1), new Color(1, 0.2f, 0.6f), new Color(0.4f, 1, 0.2f) };
	}

	// Scene 0: the logo, and the sounds that every later scene uses.
	static void Splash() {
		new GameObject("Loader").AddComponent<ResolutionController>().logo = Art("logo");
		GameObject sound = new GameObject("Sound");
		sound.AddComponent<AudioSource>().clip = Clip("music");
		SoundController sc = sound.AddComponent<SoundController>();
		sc.click = Clip("click");
		sc.pause = Clip("pause");
		sc.crystal = Clip("crystal");
		sc.deathEvent = Clip("crash");
	}

	// Scene 1: the menu over falling cubes and changing colours.
	static void MainMenu() {
		new GameObject("Rules").AddComponent<GameRules>().isMenu = true;

		ModelSwitcher models = new GameObject("Models").AddComponent<ModelSwitcher>();
		models.models = new Transform[3];
		for (int i = 0; i < 3; i++)
			models.models[i] = Make("" + i, models.transform, Vector3.zero).transform;

		GameObject text = new GameObject("DistanceText");
		text.AddComponent<Renderer>();
		ColorSwitcher textColor = text.AddComponent<ColorSwitcher>();
		textColor.avaibleColors = Palette();
		textColor.current = Palette()[0];

		GameObject halo = new GameObject("Halo");
		halo.AddComponent<Light>();
		ColorSwitcher haloColors = halo.AddComponent<ColorSwitcher>();
		haloColors.avaibleColors = Palette();
		haloColors.startFromRandomIndex = true;
		halo.AddComponent<HaloColorController>().cs = haloColors;

		MainMenuManager menu = new GameObject("Menu").AddComponent<MainMenuManager>();
		menu.buttonNormal = Art("button");
		menu.buttonFocused = Art("buttonFocused");
		menu.boxNormal = Art("box");
		menu.mainFont = new Font { name = "font" };
		menu.models = models;
		menu.textColor = textColor;

		// Spawn points above, the floor trigger below them.
		FallingObjController falling = new GameObject("Falling").AddComponent<FallingObjController>();
		Collide(falling.gameObject, 15, true).center = new Vector3(0, -25, 0);
		for (int i = 0; i < 3; i++)
			Make("SpawnPoint" + i, falling.transform, new Vector3(4 * i - 4, 0, 0));
		GameObject cube = new GameObject("FallingCube");
		cube.tag = "Cube";
		Collide(cube, 0.5f, false);
		CubeRotations turn = cube.AddComponent<CubeRotations>();
		turn.rotation = new Vector3(1, 2, 3);
		turn.translation = new Vector3(0, -0.1f, 0);
		Engine.Prefab(cube);
		falling.cube = cube.transform;
	}

	// Scene 2: the run down a tube of radius 2 along x. Each section is 40 long, with 12 lines of 40
	// quads round the path, 30 degrees apart; a quad's collider is a large sphere behind it, so that
	// the cube's ray meets a nearly flat wall.
	static void Run() {
		new GameObject("Rules").AddComponent<GameRules>();

		GameObject obstacle = new GameObject("Obstacle");
		obstacle.tag = "EnemyCube";
		obstacle.AddComponent<Renderer>();
		Collide(obstacle, 0.3f, true);
		obstacle.AddComponent<ObstacleController>()._color = new Color(1, 0.1f, 0.1f);
		Engine.Prefab(obstacle);
		GameObject crystal = new GameObject("Octaedr");
		crystal.tag = "coin";
		Collide(crystal, 0.3f, true);
		Engine.Prefab(crystal);

		GameObject spawner = new GameObject("Spawner");
		spawner.AddComponent<SectionSpawnManager>();
		PathPointInfo first = null, previous = null;
		for (int s = 0; s < 3; s++) {
			Transform section = Make("Section" + s, spawner.transform, new Vector3(40 * s, 0, 0)).transform;
			Collide(Make("End", section, new Vector3(40, 0, 0)), 0.25f, true);
			for (int p = 0; p < 4; p++) {
				GameObject point = Make("PathPoint", section, new Vector3(10 * p, 0, 0));
				point.tag = "PathPoint";
				Collide(point, 0.25f, true);
				PathPointInfo info = point.AddComponent<PathPointInfo>();
				if (previous)
					previous.nextPoint = point.transform;
				else
					first = info;
				previous = info;
			}
			Transform lines = Make("Lines", section, Vector3.zero).transform;
			Make("Obstacles", section, Vector3.zero);
			for (int l = 0; l < 12; l++) {
				Transform line = Make("Line" + l, lines, Vector3.zero).transform;
				line.localRotation = Quaternion.Euler(30 * l, 0, 0);
				for (int q = 0; q < 40; q++) {
					GameObject quad = Make("Quad", line, new Vector3(q, -2, 0));
					quad.AddComponent<Renderer>().material.color = track;
					Collide(quad, 5, false).center = new Vector3(0, -5, 0);
					Make("Anchor", quad.transform, new Vector3(0, 0.6f, 0));
				}
			}
			ObstacleSpawnManager spawn = lines.gameObject.AddComponent<ObstacleSpawnManager>();
			spawn.obstacles = new[] { obstacle.transform };
			spawn.octaedr = crystal.transform;
		}
		previous.nextPoint = first.transform;

		GameObject player = new GameObject("Player");
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		Collide(player, 0.25f, true);
		player.AddComponent<PlayerController>();
		InGameUI ui = player.AddComponent<InGameUI>();
		ui.pause = Art("pause");
		ui.admob = new GameObject("Admob").AddComponent<AdmobIngameController>();
		GameObject eye = Make("Main Camera", player.transform, new Vector3(0, 0.5f, -3));
		eye.tag = "MainCamera";
		eye.AddComponent<Camera>();

		// The pivot turns round the path; the cube rides the wall below it.
		Transform pivot = Make("Pivot", player.transform, Vector3.zero).transform;
		pivot.localRotation = Quaternion.Euler(0, -90, 0);
		AngleController angle = pivot.gameObject.AddComponent<AngleController>();
		GameObject cube = Make("Cube", pivot, new Vector3(0, -1.4f, 0));
		Collide(cube, 0.3f, true);
		CubeController cc = cube.AddComponent<CubeController>();
		cc.rayPoint = Make("RayPoint", pivot, Vector3.zero).transform;
		Transform model = Make("Model", cube.transform, Vector3.zero).transform;
		ModelSwitcher models = model.gameObject.AddComponent<ModelSwitcher>();
		models.models = new Transform[3];
		for (int i = 0; i < 3; i++)
			models.models[i] = Make("" + i, model, Vector3.zero).transform;
		angle.model = model;
		ui.player = cube.transform;
	}
}
