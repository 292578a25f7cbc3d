// The start: it does the host's part of Unity. It builds the two scenes that the editor would
// hold, then turns typed commands into button messages, swipes, keys and time.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the two scene builders and turns each command into PlayerLoop.Frame calls, inside
/// which all game code runs.
/// </summary>
public static class Program {
	/// <summary>
	/// Window objects that Status reports when active, in this order; an inactive or destroyed one
	/// is left out because GameObject.Find skips it.
	/// </summary>
	static readonly string[] windows = { "UI_Home", "UI_Mode", "UI_Play", "UI_Pause", "UI_GameComplete", "Tute_Window", "TimeBar" };

	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start() {
		// Invariant culture makes float.TryParse read "wait 0.1" and the status line print 0.00
		// with a dot on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Scene indices follow this order: Menu is 0 and BasketBallNew is 1, the numbers
		// LoadLevel(int) and LoadLevelAdditiveAsync take.
		PlayerLoop.scenes.Add(("Menu", Menu));
		PlayerLoop.scenes.Add(("BasketBallNew", BasketBallNew));
		// LoadLevel only queues the load; the frame below builds and wakes the Menu at its end,
		// and the following frame calls Start.
		Application.LoadLevel(0);
		PlayerLoop.Frame();
	}

	public static void Run(string command) {
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var verb = words.FirstOrDefault();
		if (verb == "send" && words.Length > 2) {
			// Every word between the verb and the last one is the object name, so names with
			// spaces work: "send Main Camera Shake" finds "Main Camera" and sends Shake.
			var name = string.Join(" ", words[1..^1]);
			PlayerLoop.Frame(() => {
				var target = GameObject.Find(name);
				if (target)
					target.SendMessage(words[^1]);
				else
					Console.WriteLine("no active object " + name);
			});
		} else if (verb == "swipe" && words.Length == 3 && float.TryParse(words[1], out var dx) && float.TryParse(words[2], out var dy)) {
			Swipe(dx, dy);
		} else if (verb == "key" && words.Length == 2 && Enum.TryParse<KeyCode>(words[1], out var key)) {
			// The key is down for exactly one frame: Frame copies keys to keysBefore at its end,
			// and removing it afterwards lets the next press count as new.
			Input.keys.Add(key);
			PlayerLoop.Frame();
			Input.keys.Remove(key);
		} else if (verb == "wait" && words.Length == 2 && float.TryParse(words[1], out var seconds)) {
			// Each frame adds 0.02 s times timeScale, so wait counts frames, not game time: "wait
			// 0.1" runs 5 frames, while "wait 0.01" rounds to zero and runs none.
			for (var i = Math.Round(seconds / 0.02); i > 0; i--)
				PlayerLoop.Frame();
		} else {
			Console.WriteLine("unknown command: " + command);
		}
		Console.WriteLine(Status());
	}

	// NGUI tells the touched object of the press, each drag and the release.
	static void Swipe(float dx, float dy) {
		var touch = GameObject.Find("Touch");
		if (!touch) {
			Console.WriteLine("no active object Touch");
			return;
		}
		// The touch starts at (360, 100) and moves a tenth of the swipe per frame: "swipe 0 384"
		// passes y 138.4, 176.8 and so on to 484 over ten drags, twelve frames in all with press
		// and release.
		Input.touch.position = new Vector2(360, 100);
		PlayerLoop.Frame(() => touch.SendMessage("OnPress", true));
		for (var i = 1; i <= 10; i++) {
			Input.touch.position = new Vector2(360 + dx * i / 10, 100 + dy * i / 10);
			PlayerLoop.Frame(() => touch.SendMessage("OnDrag", new Vector2(dx / 10, dy / 10)));
		}
		PlayerLoop.Frame(() => touch.SendMessage("OnPress", false));
	}

	static string Status() {
		var player = GameObject.Find("Player");
		// Time is printed to two decimals and the player's x and z to at most two; a dash stands
		// for an object that is not active.
		return string.Format("t {0:0.00} | scenes {1} | windows {2} | TimeValue {3} BallLeftText {4} BallScoreShow {5} | score {6} | player {7}",
			Time.time, string.Join(" ", PlayerLoop.loaded), string.Join(" ", windows.Where(w => GameObject.Find(w))),
			Shown("TimeValue"), Shown("BallLeftText"), Shown("BallScoreShow"), BallScript.scoreCount,
			player ? string.Format("x {0:0.##} z {1:0.##}", player.transform.position.x, player.transform.position.z) : "-");
	}

	static string Shown(string name) {
		var text = GameObject.Find(name);
		return text ? "\"" + text.GetComponent<Text>().text + "\"" : "-";
	}

	static void Menu() {
		var menu = new GameObject("MainMenu");
		menu.AddComponent<MainUImanager>();
		menu.AddComponent<AudioSource>().clip = Clip("Click");
		new GameObject("Loader").AddComponent<LoadNextLevelInstantly>();
	}

	static void BasketBallNew() {
		var sound = new GameObject("tk2dCamera0");
		var audio = sound.AddComponent<AudioController>();
		audio.BackgroundMusic = Clip("Music");
		audio.Audios = new[] { Clip("Basket"), Clip("Miss") };
		sound.AddComponent<AudioSource>();
		new GameObject("Main Camera").AddComponent<MyCamera>();
		// Hoop is a trigger box tagged Net 10 units up; Backboard is a trigger too, and only Floor
		// is solid, so a falling ball stops on it.
		var hoop = Box("Hoop", new Vector3(0, 10, 0), "Net", new Vector3(1.2f, 0.6f, 1.2f), true);
		hoop.AddComponent<Target>();
		Box("Backboard", new Vector3(0, 11, 1.5f), "Otherthannet", new Vector3(4, 3, 0.3f), true);
		Box("Floor", new Vector3(0, -0.5f, 0), "Floor", new Vector3(100, 1, 100), false);
		// Five shooter spots on the floor, named Spot0 to Spot4 in array order; Spot0 at x 0, z -8
		// lies in line with the hoop.
		var spots = new[] { (0, -8), (4, -8), (-4, -8), (6, -5), (-6, -5) }
			.Select((p, i) => Place(new GameObject("Spot" + i), new Vector3(p.Item1, 0, p.Item2)).transform).ToArray();

		var player = new GameObject("Player") { tag = "BasketBallPlayer2" };
		player.AddComponent<Animator>();
		player.AddComponent<Test>();
		var shooter = player.AddComponent<BasketBallPlayer2>();
		// prefabs are built inactive and only their clones run
		var effect = Hidden("BasketEffect");
		effect.AddComponent<ParticleSystem>();
		var ball = Hidden("Ball");
		ball.AddComponent<BallScript>().ParticleEffect = effect;
		ball.AddComponent<Rigidbody>().isKinematic = true;
		var spark = Hidden("Spark").AddComponent<ParticleSystem>();

		var level = new GameObject("Level").AddComponent<LevelManager>();
		level.ballRef = ball.transform;
		level.BallLeft = new GameObject("BallLeft").AddComponent<TextMesh>();
		level.TimerControl = new GameObject("TimerControl").AddComponent<TextMesh>();
		new GameObject("Touch").AddComponent<TouchInput>().bestSwipe = 30;
		shooter.initialBallTransform = player.transform;
		shooter.Target = hoop.transform;
		shooter.BBPlayerPositions = spots;
		shooter.powerSlider = new GameObject("PowerSlider").AddComponent<UISlider>();
		shooter.ballRef = ball.transform;

		var ui = new GameObject("UI");
		var manager = ui.AddComponent<UIManager>();
		ui.AddComponent<AudioSource>().clip = Clip("Click");
		manager.RealPlayer = player.transform;
		manager.True = true;
		manager.UI_Home = new GameObject("UI_Home").transform;
		// Of the windows only UI_Home, Tute_Window and TimeBar start active; the rest are woken
		// the first time the game shows them.
		manager.UI_Mode = Hidden("UI_Mode").transform;
		manager.UI_Play = Hidden("UI_Play").transform;
		manager.UI_Pause = Hidden("UI_Pause").transform;
		manager.UI_GameComplete = Hidden("UI_GameComplete").transform;
		manager.Tute_Window = new GameObject("Tute_Window");
		manager.TimeBar = new GameObject("TimeBar");
		manager.TimeValue = new GameObject("TimeValue").AddComponent<Text>();
		manager.BallLeftText = new GameObject("BallLeftText").AddComponent<Text>();
		manager.BallScoreShow = new GameObject("BallScoreShow").AddComponent<Text>();

		var sparkles = Hidden("Sparkles").AddComponent<ReallySimpleParticleSpawner>();
		sparkles.poolName = "Sparks";
		sparkles.prefab = spark;
		sparkles.spawnInterval = 1;
		new GameObject("LoadCheck").AddComponent<CheckToLoad>().Obj = sparkles.gameObject;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static GameObject Place(GameObject go, Vector3 position) {
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// An object made inactive before the scene load finishes is skipped by Load's wake pass, so
	/// its Awake and OnEnable wait until SetActive(true).
	/// </summary>
	static GameObject Hidden(string name) {
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The collider is an axis-aligned box of the given size centred on position; a trigger reports
	/// entries, a solid box stops bodies.
	/// </summary>
	static GameObject Box(string name, Vector3 position, string tag, Vector3 size, bool trigger) {
		var go = Place(new GameObject(name) { tag = tag }, position);
		var box = go.AddComponent<Collider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}
}
