// The start: it plays the host's part that Unity plays for these scripts. When the engine stand-in asks for a
// scene, it builds that scene's objects as the scene would hold them; then it reads commands from standard input,
// one a line, and after each prints the scene's name and the text of every label that is shown. Art is left
// out: a label's text is its only look. Screen pixels are world units before the scene's camera.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each scene builder that adds buttons or labels calls AddCamera first, because Button and Label
/// hang their objects under eye, the camera built last.
/// </summary>
public static class Host {
	/// <summary>
	/// Still points at the last camera after a load removes it; the loading scenes build no buttons
	/// or labels, so they never read it.
	/// </summary>
	static Transform eye;

	public static void Main() {
		Console.WriteLine(Boot());
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line));
	}

	/// <summary>Launches the game: an empty engine, then the startLoading scene.</summary>
	public static string Boot() {
		// Reset leaves loader alone, and Frame calls loader whenever a load is pending, so the
		// loader has to be set before the first Step.
		Engine.Reset();
		Engine.loader = Build;
		// LoadLevel only records the name, and the scene is built at the end of the next frame.
		// Step keeps running frames while each one loads a scene, so the launch ends on the first
		// scene that loads nothing further.
		Application.LoadLevel("startLoading");
		Step(1);
		return Show();
	}

	/// <summary>click NAME, touch NAME PHASE [DX DY [SECONDS]], key NAME or wait SECONDS.</summary>
	public static string Run(string line) {
		// Repeated spaces are ignored. An empty line gives no words, so FirstOrDefault yields null
		// and the line is reported as unknown.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Only active objects can be aimed at. A hidden store panel or a missing name leaves
		// target null, and click or touch then falls to the unknown reply.
		var target = w.Length > 1 ? Engine.scene.FirstOrDefault(g => g.active && g.name == w[1]) : null;
		// ScreenPointToRay starts at the camera plus (x, y, 0) and runs along +z, so this offset
		// aims the ray through the target. Example: buttonPlay at (800, 80, 10) under a camera at
		// the origin gives a ray from (800, 80, 0) that meets its box at depth 9.5.
		Vector3 at = target == null ? default : target.transform.position - Camera.main.transform.position;
		switch (w.FirstOrDefault()) {
			case "click" when target != null:
				Input.mousePosition = at;
				Input.mouseButtonUp = true;
				Step(1);
				break;
			// The phase is read ignoring case, so "began" parses; any other word falls to the
			// unknown reply.
			case "touch" when target != null && w.Length > 2 && Enum.TryParse(w[2], true, out TouchPhase phase):
				Input.touches = new[] { new Touch { position = new Vector2(at.x + Number(w, 3), at.y + Number(w, 4)), phase = phase } };
				// The finger stays down for SECONDS worth of frames. "moved 0 60 1" holds it 60
				// pixels above the target for 1 / 0.02 = 50 frames; with no seconds the count is
				// 0, and Step still runs one frame.
				Step((int)Math.Round(Number(w, 5) / Time.deltaTime));
				Input.touches = new Touch[0];
				break;
			case "key" when w.Length > 1:
				Input.keyDown = w[1];
				Step(1);
				break;
			case "wait" when w.Length > 1:
				Step((int)Math.Round(Number(w, 1) / Time.deltaTime));
				break;
			default:
				return "unknown command or name: " + line;
		}
		return Show();
	}

	/// <summary>
	/// A missing or unreadable word counts as 0. The invariant culture makes "0.5" read the same in
	/// any locale.
	/// </summary>
	static float Number(string[] w, int i) => i < w.Length && float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;

	/// <summary>Runs the frames, at least one; a frame that loads a scene is followed by another, so the new
	/// scene has started before anything is shown.</summary>
	static void Step(int frames) {
		// Frames run for loads come on top of the count, so game time can pass beyond what was
		// asked for.
		for (int i = 0; i < Math.Max(frames, 1); i++)
			while (Engine.Frame()) { }
	}

	/// <summary>
	/// Labels are listed in scene order, which is the order Battle creates them in, so the HUD
	/// reads score, hp, enemies left, laser. Only each object's own active flag is checked, not its
	/// parents'.
	/// </summary>
	static string Show() => Application.loadedLevelName + ": " + string.Join(" | ", Engine.scene
		.Where(g => g.active).Select(g => g.GetComponent<exSpriteFont>()).Where(f => f != null && f.enabled).Select(f => f.text));

	static void Build(string scene) {
		switch (scene) {
			case "startLoading": Make("startLoading").AddComponent<startLoadingScript>(); break;
			case "menuToGame": Make("menuToGame").AddComponent<menuLoadGameScript>(); break;
			case "gameToMenu": Make("gameToMenu").AddComponent<gameLoadMenuScript>(); break;
			case "levelScreen": LevelScreen(); break;
			case "storeScreen": StoreScreen(); break;
			case "GTATANK": Battle(); break;
		}
	}

	static void LevelScreen() {
		AddCamera(0);
		var music = Make("music", tag: "music");
		music.AddComponent<playMusic>();
		music.AddComponent<AudioSource>();
		Label("title", "", 480, 560).AddComponent<levelScreenTitleScript>();
		var ui = Make("UILevelScreen").AddComponent<UILevelScreen>();
		ui.levelNumDisplay = Label("levelNum", "", 480, 320);
		ui.bestScoreDisplay = Label("bestScore", "", 480, 200);
		ui.newRecordDisplay = Label("newRecord", "new record", 700, 200);
		ui.buttonStartScreenPlay = Button("buttonStartScreenPlay", 480, 80);
		ui.buttonLevelLeft = Button("buttonLevelLeft", 300, 320);
		ui.buttonLevelRight = Button("buttonLevelRight", 660, 320);
	}

	static void StoreScreen() {
		AddCamera(0);
		var ui = Make("UIStoreScreen").AddComponent<UIStoreScreen>();
		ui.buttonPlay = Button("buttonPlay", 800, 80);
		ui.buttonBuy = Button("buttonBuy", 480, 80);
		ui.buttonItemLeft = Button("buttonItemLeft", 160, 320);
		ui.buttonItemRight = Button("buttonItemRight", 800, 320);
		// All item panels share one spot and only the speed panel starts active. Inactive panels
		// are neither shown nor hit by clicks.
		ui.item1Speed = Label("item1Speed", "speed: 200", 480, 320);
		ui.item2Hp = Label("item2Hp", "hp 300: 200", 480, 320, false);
		ui.item3Damage = Label("item3Damage", "damage: 200", 480, 320, false);
		ui.item4Reload = Label("item4Reload", "reload: 200", 480, 320, false);
		ui.item5Attack = Label("item5Attack", "range: 200", 480, 320, false);
		ui.item6Laser100 = Label("item6Laser100", "100 laser: 100", 480, 320, false);
		ui.item7Laser300 = Label("item7Laser300", "300 laser: 200", 480, 320, false);
		ui.item8All = Label("item8All", "all: 800", 480, 320, false);
		Label("totalCoins", "", 480, 560).AddComponent<totalCoinsDisplay>();
	}

	/// <summary>The field lies about the origin; the camera, with the touch areas and the HUD before it, far above.</summary>
	static void Battle() {
		// The camera's height puts the rays aimed at controls about 1000 units above the field
		// objects built here, running level along +z.
		AddCamera(1000);
		var hull = Make("playerTankDown", tag: "playerTankDown");
		Box(hull, 2, 2, 3);
		hull.AddComponent<AudioSource>();
		var player = hull.AddComponent<playerTank>();
		// The turret is a root object and not a child of the hull; its script is given the hull
		// instead.
		var up = player.tankUp = Make("tankUp", 0, 0.5f);
		up.AddComponent<playerTankUpScript>().playerTankDown = hull;
		player.firePovit = Make("firePovit", 0, 0, 2, up.transform);
		player.firePovit.AddComponent<Animation>();
		player.laserCenter1 = Make("laserCenter1", 0, 0, 0, up.transform).transform;
		player.laserCenter2 = Make("laserCenter2", 0, 0, 0, up.transform).transform;
		player.laserLine1 = Make("laserLine1", 0, 0, 10, player.laserCenter1);
		player.laserLine2 = Make("laserLine2", 0, 0, 10, player.laserCenter2);
		player.laserLine1.active = player.laserLine2.active = false;
		player.leftScreen = Button("leftScreen", 240, 320, 480, 640);
		player.rightScreen = Button("rightScreen", 720, 320, 480, 640);
		// The laser button overlaps rightScreen. At depth 9 its box starts at 8.5, against
		// rightScreen's 9.5, so a ray through both hits the laser button first.
		player.buttonLaser = Button("buttonLaser", 880, 80, 100, 100, 9);

		// Prefabs leave the scene at once, so they get no Start, Update or triggers; only their
		// copies made by Instantiate join the scene.
		var beHit = Engine.Prefab(Make("beHit"));
		beHit.AddComponent<ParticleSystem>();
		beHit.AddComponent<beHitScript>();
		var beDestroy = Engine.Prefab(Make("beDestroy"));
		beDestroy.AddComponent<ParticleSystem>();
		beDestroy.AddComponent<beDestroyScript>();
		// Both kinds of bullet are tagged, so that they pass through each other.
		player.bullet = Engine.Prefab(Box(Make("bullet", tag: "bullet"), 0.5f, 0.5f, 0.5f));
		var shot = player.bullet.AddComponent<bullet>();
		shot.beHit = beHit;
		shot.beDestroy = beDestroy;
		var enemyShotPrefab = Engine.Prefab(Box(Make("enemyBullet", tag: "bullet"), 0.5f, 0.5f, 0.5f));
		var enemyShot = enemyShotPrefab.AddComponent<enemyBullet>();
		enemyShot.beHit = beHit;
		enemyShot.beDestroy = beDestroy;

		var ui = Make("UI").AddComponent<UI>();
		foreach (var (x, z) in new[] { (0, 20), (-15, 30), (15, 30) }) {
			int n = ++ui.allEnemy;
			var tank = Make("enemyTank" + n, x, 0, z);
			var enemyHull = Box(Make("enemy" + n, 0, 0, 0, tank.transform, "enemy"), 2, 2, 3);
			enemyHull.AddComponent<Rigidbody>();
			// Faces -z, toward the player at the origin; the forward setter turns this into a yaw
			// of 180 degrees.
			enemyHull.transform.forward = new Vector3(0, 0, -1);
			var enemy = enemyHull.AddComponent<enemyTank>();
			enemy.bullet = enemyShotPrefab;
			enemy.enemyTankUp = Make("enemyTankUp" + n, 0, 0.75f, 0, tank.transform);
			enemy.firePovit = Make("firePovit", 0, 0, 2, enemy.enemyTankUp.transform);
			enemy.firePovit.AddComponent<Animation>();
		}
		var car = Box(Make("car", 12, 0, 10, tag: "car"), 3, 2, 3);
		Make("carBody", 0, 0, 0, car.transform);
		Box(Make("wall", -12, 0, 10), 1, 3, 8);

		var score = Label("score", "", 100, 600);
		score.tag = "scoreDisplay";
		score.AddComponent<scoreDisplayScript>();
		Label("hp", "", 300, 600).AddComponent<hpDisplayScript>().Tank = hull;
		Label("enemiesLeft", "", 500, 600).AddComponent<enemyLeftDisplayScript>().UI = ui;
		player.laserDisplay = Label("laser", "", 700, 600);
		player.laserDisplay.AddComponent<laserDisplayScript>();
		var bonus = Label("hpPlus", "+5 hp", 300, 560);
		// The object stays active but its font is disabled, so Show leaves "+5 hp" out until the
		// font is enabled.
		bonus.GetComponent<exSpriteFont>().enabled = false;
		bonus.AddComponent<hpPlus>();
		var hint = Label("hint", "destroy all enemies!", 480, 400);
		hint.AddComponent<Animation>();
		hint.AddComponent<fadeOut>();
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Box(GameObject g, float x, float y, float z) {
		g.AddComponent<Collider>().size = new Vector3(x, y, z);
		return g;
	}

	static void AddCamera(float height) {
		var g = Make("camera", 0, height, 0, null, "MainCamera");
		g.AddComponent<Camera>();
		eye = g.transform;
	}

	static GameObject Button(string name, float x, float y, float width = 120, float height = 60, float depth = 10) =>
		Box(Make(name, x, y, depth, eye), width, height, 1);

	/// <summary>
	/// Labels get no collider, so rays pass through them to the buttons behind.
	/// </summary>
	static GameObject Label(string name, string text, float x, float y, bool shown = true) {
		var g = Make(name, x, y, 10, eye);
		g.AddComponent<exSpriteFont>().text = text;
		g.active = shown;
		return g;
	}
}
