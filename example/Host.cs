// The start: plays the host's part. It builds the scenes MainMenu, LevelSelect and Game with the
// values the scripts need, runs the frames and feeds the input from commands typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Length of one frame in seconds; wait turns seconds into a count of such frames, and the same
	/// 0.02 is the fixed step that the stub's Rigidbody.AddForce assumes.
	/// </summary>
	public const float Step = 0.02f;
	/// <summary>
	/// Set through Application.quitting when a script calls Application.Quit; Main stops reading
	/// commands once it is true, and Start clears it because the static outlives each Start.
	/// </summary>
	public static bool quit;

	public static void Main() {
		Start();
		Console.WriteLine(Show() + "\n");
		string line;
		while (!quit && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line) + "\n");
	}

	/// <summary>
	/// The scenes must be registered before Load, which calls the builder by name; the one frame
	/// afterwards runs Start on the menu's scripts, so the first Show already reflects them.
	/// </summary>
	public static void Start() {
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("LevelSelect", LevelSelect);
		Engine.Register("Game", Game);
		quit = false;
		Application.quitting += () => quit = true;
		Engine.Load("MainMenu");
		Engine.Frame(Step);
	}

	/// <summary>Runs one command and returns the scene as a player sees it afterwards.</summary>
	public static string Run(string line) {
		// Splitting drops empty words, so repeated spaces are harmless; an empty or blank line
		// falls to the default case and returns the command list without running a frame.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w[0]) {
			case "click":
				Input.mousePosition = Point(w);
				Input.mouseDown = true;
				Engine.Frame(Step);
				break;
			case "touch":
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = Point(w) } };
				Engine.Frame(Step);
				break;
			case "wait":
				// Seconds are rounded to whole frames: wait 2.1 gives 2.1 / 0.02 = 105 frames and
				// wait 0.5 gives 25, while 0.01 seconds or less, or a negative time, runs none.
				for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Step); i > 0; i--) Engine.Frame(Step);
				break;
			case "press":
				// Find sees only active scene objects, so a prefab or an inactive object gives the
				// not-here answer and no frame runs.
				var target = GameObject.Find(w[1]);
				if (target == null) return "no " + w[1] + " here";
				// The message is delivered inside the frame, after Start and before Update, as an
				// engine event would be; a scene it asks for through LoadLevel is built at the end
				// of this frame.
				Engine.Frame(Step, () => target.SendMessage(w[2]));
				// One more frame, so that a scene the button opened has started when it is shown.
				Engine.Frame(Step);
				break;
			default:
				return "commands: click X Y, touch X Y, wait SECONDS, press OBJECT MESSAGE";
		}
		return Show();
	}

	static Vector2 Point(string[] w) {
		return new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
	}

	/// <summary>The scene's name, then each active object's text, sprite, or tag and place.</summary>
	public static string Show() {
		// Lines follow the order in which objects entered the scene, and one object can give up to
		// three lines; a box prints its tag and x, y to one decimal, such as Bomb(Clone) Bomb -8.0
		// 25.0.
		var s = new StringBuilder(Engine.scene);
		foreach (var o in Engine.objects.Where(o => o.activeSelf)) {
			if (o.GetComponent<Text>() != null) s.Append("\n" + o.name + " \"" + o.GetComponent<Text>().text + "\"");
			if (o.GetComponent<Image>() != null) s.Append("\n" + o.name + " [" + o.GetComponent<Image>().sprite.name + "]");
			if (o.GetComponent<BoxCollider>() != null) s.Append(string.Format(CultureInfo.InvariantCulture, "\n{0} {1} {2:0.0} {3:0.0}", o.name, o.tag, o.transform.position.x, o.transform.position.y));
		}
		return s.ToString();
	}

	static void MainMenu() {
		new GameObject("Menu").AddComponent<LoadScene>();
		Mute();
	}

	static void LevelSelect() {
		for (int i = 1; i <= 9; i++) {
			var level = new GameObject("Level" + i).AddComponent<LevelSelector>();
			level.Level = i;
			level.LockText = Picture("Lock" + i, "Lock");
		}
		new GameObject("Back").AddComponent<BackButton>();
	}

	/// <summary>
	/// The five drop columns: the dropper takes them as its positions, and each column gets an
	/// empty Building-tagged marker at y 0.
	/// </summary>
	static readonly int[] Columns = { -8, -4, 0, 4, 8 };

	static void Game() {
		new GameObject("Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -20);
		var fire = Effect("Fire", 0);
		var buildings = new List<GameObject>();
		for (int state = 0; state < 5; state++) {
			// Five prefabs, one per state 0 to 4, with the last named Wreck; all of them share the
			// same list, so an entry's index equals its State.
			var building = Box(state == 4 ? "Wreck" : "Building" + state, "Building", new Vector3(0, 0, 0), new Vector3(3, 4, 1), true).AddComponent<BuildingScript>();
			building.State = state;
			building.Building = buildings;
			building.Destruct = Effect("Smoke", 1);
			buildings.Add(building.gameObject);
		}
		var controller = new GameObject("Controller").AddComponent<GameController>();
		controller.LevelNum = new GameObject("LevelNum").AddComponent<Text>();
		controller.Pts = new GameObject("Pts").AddComponent<Text>();
		controller.Score = new GameObject("Score").AddComponent<Text>();
		controller.PanelInfoWin = Picture("PanelWin", "Win").gameObject;
		controller.PanelInfoLose = Picture("PanelLose", "Lose").gameObject;
		controller.PauseMenu = Picture("PauseMenu", "Pause").gameObject;
		controller.WinSound = Effect("WinSound", 0);
		controller.buildings = new List<GameObject> { buildings[0] };

		var dropper = new GameObject("Dropper").AddComponent<BombsDroper>();
		dropper.transform.position = new Vector3(0, 30, 0);
		dropper.Bomb = Bomb("Bomb", false, fire);
		dropper.BombB = Bomb("BombB", true, fire);
		dropper.Prov = Provisions(true);
		dropper.DropPositions = Columns.ToList();
		foreach (int x in Columns) new GameObject("Building", "Building").transform.position = new Vector3(x, 0, 0);
		// Ground spans y -4 to -2; the two Limit walls span x 13 to 15 and -15 to -13, and both
		// reach from y -30 to 70.
		Box("Ground", "Ground", new Vector3(0, -3, 0), new Vector3(100, 2, 10));
		// The Plane is the nearest box on a ray from the camera at z -20, but it covers only x and
		// y between -100 and 100.
		Box("Plane", "Plane", new Vector3(0, 0, -10), new Vector3(200, 200, 0.2f));
		Box("Limit", "Limit", new Vector3(-14, 20, 0), new Vector3(2, 100, 10));
		Box("Limit", "Limit", new Vector3(14, 20, 0), new Vector3(2, 100, 10));
		var pointer = Box("Pointer", "Pointer", new Vector3(0, 0, 0), new Vector3(2, 2, 21), true);
		pointer.AddComponent<PointerScript>();
		new GameObject("Mouse").AddComponent<MouseControler>().Pointer = pointer;
		new GameObject("Continue").AddComponent<ButtonContinue>();
		Mute();
		new GameObject("Car").AddComponent<CarScript>().transform.position = new Vector3(-20, -1.5f, -2);
		new GameObject("Cloud").AddComponent<CloudScript>().transform.position = new Vector3(0, 20, 18);
		// Unlike the dropper's prefab, this Provisions is a live scene object, placed at y 100
		// over column x 4.
		Provisions(false).transform.position = new Vector3(4, 100, 0);
	}

	static void Mute() {
		var mute = Picture("Mute", null).gameObject.AddComponent<ButtonMute>();
		mute.but = mute.gameObject.AddComponent<Button>();
		mute.OnSprite = new Sprite { name = "OnSprite" };
		mute.OffSprite = new Sprite { name = "OffSprite" };
	}

	static Image Picture(string name, string sprite) {
		var image = new GameObject(name).AddComponent<Image>();
		image.sprite = new Sprite { name = sprite };
		return image;
	}

	static GameObject Box(string name, string tag, Vector3 position, Vector3 size, bool prefab = false) {
		var o = new GameObject(name, tag, prefab);
		o.transform.position = position;
		o.transform.localScale = size;
		o.AddComponent<BoxCollider>();
		return o;
	}

	/// <summary>Fire, sounds and smoke: a Smoke that goes by itself, costing healtdec building health.</summary>
	static GameObject Effect(string name, int healtdec) {
		var o = new GameObject(name, "Untagged", true);
		o.AddComponent<Smoke>().healtdec = healtdec;
		return o;
	}

	static GameObject Bomb(string name, bool destroyAll, GameObject fire) {
		var bomb = Box(name, "Bomb", new Vector3(0, 0, 0), new Vector3(1, 1, 1), true);
		bomb.AddComponent<Rigidbody>();
		var script = bomb.AddComponent<BombScript>();
		script.Fire = fire;
		script.SoundManager = Effect("Sound", 0);
		script.ShotSound = Effect("ShotSound", 0);
		script.DestroyAll = destroyAll;
		return bomb;
	}

	static GameObject Provisions(bool prefab) {
		var provisions = Box("Provisions", "Provicions", new Vector3(0, 0, 0), new Vector3(1, 1, 1), prefab);
		provisions.AddComponent<Rigidbody>();
		provisions.AddComponent<ProvicionsScript>();
		return provisions;
	}
}
