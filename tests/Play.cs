using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does, with its own Levels.json.</summary>
public abstract class Play {
	protected Play() {
		GameController.DataPath = Path.Combine(Path.GetTempPath(), "Levels-" + System.Guid.NewGuid() + ".json");
		AudioListener.volume = 1;
		Random.InitState(7);
		Host.Start();
	}

	protected static string Run(params string[] commands) {
		string shown = null;
		foreach (var c in commands) shown = Host.Run(c);
		return shown;
	}

	protected static string Enter(int level) {
		return Run("press Menu PlayGame", "press Level" + level + " MouseClick");
	}

	/// <summary>Levels.json with the first levels unlocked; level 1 has the given number of waves.</summary>
	protected static void Progress(int unlocked, int waves = 4) {
		var levels = Enumerable.Range(1, 9).Select(n => new LevelModel { Number = n, Disabled = n > unlocked, Waves = n == 1 ? waves : 5 });
		File.WriteAllText(GameController.DataPath, JsonUtility.ToJson(new LevelsModel { Levels = levels.ToList() }));
	}

	protected static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static GameObject Building(float x) { return Tagged("Building").Single(b => b.transform.position.x == x); }

	protected static GameObject Place(GameObject prefab, float x, float y) {
		var o = Object.Instantiate(prefab);
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	protected static string Click(Vector3 at) {
		return string.Format(CultureInfo.InvariantCulture, "click {0} {1}", at.x, at.y);
	}

	/// <summary>Shoots every bomb below y 20 until a panel shows.</summary>
	protected static string ShootAll() {
		for (int i = 0; i < 600; i++) {
			string shown = Run("wait 0.1");
			if (shown.Contains("Panel")) return shown;
			foreach (var b in Tagged("Bomb").Where(b => b.transform.position.y < 20).ToList())
				Run(Click(b.transform.position));
		}
		return null;
	}
}
