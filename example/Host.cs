// The example host: does the engine's part that the scripts leave to it. It builds the scenes in
// code, as the editor's scene files would hold them (placeholder art: names only), runs the frames,
// takes typed commands and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Read by BuildStart; muted gives the music object id -1.
	/// </summary>
	static bool muted;

	public static void Main (string[] args) {
		Start(args.Contains("--editor"), args.Contains("--muted"), "PlayerPrefs.txt");
		// Ends at end of input or once Application.Quit sets Engine.quit.
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Console.Write(Do(line));
	}

	// Starts the game afresh on the "Start" scene; prefs names the PlayerPrefs file (null: memory).
	public static void Start (bool editor, bool mute, string prefs) {
		// Reset also empties the scene table, so the scenes must be registered after it and before
		// Load.
		Engine.Reset();
		PlayerPrefs.Open(prefs);
		// The tests steer with keys in the editor run and with tilt otherwise.
		Application.platform = editor ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android;
		muted = mute;
		Engine.scenes["Start"] = BuildStart;
		Engine.scenes["Menu"] = BuildMenu;
		Engine.scenes["Level 1"] = BuildLevel;
		Engine.Load("Start");
	}

	// One command: tap X Y (pixels from the top left), tilt V, key A|D|none, wait S, screen.
	public static string Do (string command) {
		// A blank line gives no words and gets the help text.
		string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float v;
		// Missing or unreadable numbers leave v 0, so wait with no number runs no frames.
		float.TryParse(w.Length > 1 ? w[1] : "", NumberStyles.Float, CultureInfo.InvariantCulture, out v);
		switch (w.Length == 0 ? "" : w[0]) {
			// Y is flipped to the bottom-up mouse axis: tap 240 205 stores y 595, which GUI.Button
			// flips back to 205. Frame runs at once because it resets touchCount, so exactly one
			// frame sees the tap.
			case "tap": Input.Tap(v, UnityEngine.Screen.height - float.Parse(w[2], CultureInfo.InvariantCulture)); Engine.Frame(); break;
			// Stays for later frames; in the tests a positive value steers left.
			case "tilt": Input.acceleration = new Vector3(0, v, 0); break;
			case "key": Input.key = w[1] == "A" ? KeyCode.A : w[1] == "D" ? KeyCode.D : KeyCode.None; break;
			// Each frame is 1/60 s of game time: wait 0.1 runs 6 frames, wait 0.0167 runs 1.
			case "wait": for (int i = 0; i < Math.Round(v * 60) && !Engine.quit; i++) Engine.Frame(); break;
			case "screen": return Screen();
			default: return "commands: tap X Y, tilt V, key A|D|none, wait S, screen\n";
		}
		return "";
	}

	// The last frame's GUI items, each shown renderer with its screen point, and the sounds played
	// since the last call.
	static string Screen () {
		var s = new StringBuilder();
		foreach (string item in Engine.gui) s.AppendLine(item);
		foreach (GameObject o in Engine.objects.Where(o => o.renderer != null && o.renderer.enabled)) {
			Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
			// Y counts from the top, as taps do; a ninja mesh at the origin under the level camera
			// reads 240,560 z0.
			s.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:0},{2:0} z{3:0.#;-0.#;0} {4}", o.name, p.x, UnityEngine.Screen.height - p.y, o.transform.position.z, o.renderer.material.mainTexture.name));
		}
		// Each screen shows only the sounds played since the last one.
		if (Engine.sounds.Count > 0) s.AppendLine("sounds: " + string.Join(" ", Engine.sounds));
		Engine.sounds.Clear();
		return s.ToString();
	}

	static Texture2D Art (string name) { return new Texture2D { name = name }; }
	static GUISkin Skin (string name) { return new GUISkin { name = name }; }
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	static void BuildStart () {
		// Prefab goes before AddComponent, which sends Awake only to scene objects, so Musik.Awake
		// runs on the copy, after id has been cloned.
		GameObject music = Engine.Prefab(new GameObject("_Musik"));
		music.AddComponent<AudioSource>().clip = Clip("tune");
		music.AddComponent<Musik>().id = muted ? -1 : 0;
		new GameObject("Start").AddComponent<StartScene>().music = music;
	}

	static void BuildMenu () {
		// Any Awake on Menu runs inside AddComponent, before these fields are set; its Start on
		// the first Frame sees them.
		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		menu.skinMain = Skin("main");
		menu.skinHighScore = Skin("highScore");
		menu.skinHighScore2 = Skin("highScoreRight");
		menu.skinHelp = Skin("help");
		menu.skinAbout = Skin("about");
		menu.display = Art("background");
		menu.musicTexture = new[] { Art("musicOn"), Art("musicOff") };
		menu.enemy = Art("enemy");
		menu.cloud = Art("cloud");
	}

	/// <summary>
	/// The parent setter keeps world position, then localPosition overwrites it, so x, y and z
	/// become offsets from the parent.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z, GameObject parent = null) {
		var o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static Renderer Show (GameObject o, string art) {
		Renderer r = o.AddComponent<Renderer>();
		r.material.mainTexture = Art(art);
		return r;
	}

	static void Box (GameObject o, float width, float height, bool trigger) {
		Collider c = o.AddComponent<Collider>();
		c.size = new Vector3(width, height, 1);
		c.isTrigger = trigger;
	}

	static void BuildLevel () {
		GameObject ninja = Make("Ninja", 0, 0, 0);
		ninja.tag = "Player";
		ninja.AddComponent<AudioSource>();
		Box(ninja, .8f, 1, false);
		// At 80 px a unit, the ninja at y 0 shows 800 - (0 - 2 + 5) * 80 = 560 px from the top.
		CameraMove move = Make("Main Camera", 0, 2, -10).AddComponent<CameraMove>();
		move.gameObject.AddComponent<Camera>();
		move.player = ninja.transform;
		move.skin = Skin("hud");
		move.skin2 = Skin("pause");
		move.top = Art("top");
		move.musicTexture = new[] { Art("musicOff"), Art("musicOn") };
		move.stopStartTexture = new[] { Art("pause"), Art("play") };

		Player player = ninja.AddComponent<Player>();
		// Just inside the box's bottom edge at 0.5.
		player.ray = new[] { Make("Ray left", -.3f, -.45f, 0, ninja), Make("Ray right", .3f, -.45f, 0, ninja) };
		player.mesh = Make("Ninja mesh", 0, 0, 0, ninja);
		Show(player.mesh, "ninjaRight");
		player.goPower = Make("Wind", 0, -.8f, 0, ninja);
		Show(player.goPower, "windRight").enabled = false;
		player.moveSpeed = 10;
		player.jumpSpeed = 11;
		player.gravity = 20;
		player.audioJump = Clip("jump");
		player.audioDead = Clip("dead");
		player.moveTexture = new[] { Art("ninjaLeft"), Art("ninjaRight") };
		player.powerTexture = new[] { Art("windLeft"), Art("windRight") };
		player.skin = Skin("dead");
		player.display = Art("deadWindow");

		GameObject star = Make("Throwing Star", 0, 0, 0);
		star.AddComponent<AudioSource>().clip = Clip("star");
		Box(star, .4f, .4f, true);
		ThrowingStar thrown = star.AddComponent<ThrowingStar>();
		thrown.speed = 8;
		thrown.lookGO = Make("Look", 0, 0, 1, star);
		thrown.mesh = Make("Star mesh", 0, 0, 0, star);
		Show(thrown.mesh, "star");
		// Made a prefab after its children attach, so they leave the scene too; Copy points a
		// clone's lookGO and mesh at its own children.
		player.throwingStar = Engine.Prefab(star);

		// Two units apart, within the bounce's reach of 3; landable once the feet are above the
		// rays' reach. The third breaks, the fourth drifts.
		float[] xs = { 0, 0, 0, 0, -1.5f, 1.5f, 0, -1.5f, 1.5f };
		for (int i = 0; i < xs.Length; i++) {
			// Heights run -1, 1 … 15; at z 1 the box spans z 0.5 to 1.5, out of reach of rays at z
			// 0 that do not move in z.
			GameObject o = Make("Platform " + i, xs[i], i * 2 - 1, 1);
			o.tag = "Platform";
			Show(o, "platform");
			Box(o, 2, .2f, false);
			Platform platform = o.AddComponent<Platform>();
			platform.triggerPos = Make("Trigger " + i, 0, 1.2f, 0, o).transform;
			platform.destroy = i == 2;
			platform.move = i == 3;
			platform.speed = 5;
			platform.screenX = 100;
		}

		GameObject enemy = Make("Enemy", 2, 5, 0);
		enemy.tag = "Enemy";
		Box(enemy, .8f, 1, true);
		enemy.AddComponent<AudioSource>();
		Enemy foe = enemy.AddComponent<Enemy>();
		foe.dead = Clip("enemyHit");
		foe.mesh = Make("Enemy mesh", 0, 0, 0, enemy);
		Show(foe.mesh, "enemy");
		enemy.AddComponent<PlatformEnemy>().Move();

		GameObject power = Make("Power", -2, 3.5f, 0);
		power.tag = "Power";
		Show(power, "cloud");
		Box(power, 1, 1, true);
	}
}
