/*
 * Runs one level of the game scene, with most state in statics shared with other scripts. On start
 * it loads the saved level list, or a built-in nine-level default if no file exists, and picks the
 * entry matching Level. It then resets score, fall acceleration and building health and swaps each
 * Building object for a random prefab. Each frame it shows the score and opens the win or lose
 * panel once WinGame is set or Build_healt reaches zero. A win saves points and unlocks the next
 * level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using System;

public class GameController : MonoBehaviour {
	public static bool WinGame = false;
	public static int Level;
	public static bool Run = true;
	public static int Build_healt = 5;
	public static int maxYAcc = 50;
	public static int Points = 0;
	public Text LevelNum;
	public Text Score;
	public Text Pts;
	public static Vector3 Acc;
	public GameObject PanelInfoWin;
	public GameObject PanelInfoLose;
	public GameObject PauseMenu;
	/// <summary>
	/// Statics are set when the class first loads, so this path is fixed for the whole session.
	/// </summary>
	public static string DataPath = Application.persistentDataPath + "/Levels.json";
	public static LevelModel CurrentLevel;
	public static LevelsModel Levels;
	public GameObject WinSound;
	public bool soundPlayed;
	public List<GameObject> buildings;
	public Texture btnTexture;
	// Use this for initialization
	void Start () {
		ResetGame();
	}
	void ResetGame() {
		LevelNum.text = Level.ToString ();
		var json = string.Empty;
		if (!File.Exists(DataPath))
		{
			json = "{\"Levels\": [" +
				"{\"Number\": 1,\"Disabled\": false,\"Points\": 0,\"Waves\": 4}," +
				"{\"Number\": 2,\"Disabled\": true,\"Points\": 0,\"Waves\": 5}," +
				"{\"Number\": 3,\"Disabled\": true,\"Points\": 0,\"Waves\": 6}," +
				"{\"Number\": 4,\"Disabled\": true,\"Points\": 0,\"Waves\": 7}," +
				"{\"Number\": 5,\"Disabled\": true,\"Points\": 0,\"Waves\": 8}," +
				"{\"Number\": 6,\"Disabled\": true,\"Points\": 0,\"Waves\": 9}," +
				"{\"Number\": 7,\"Disabled\": true,\"Points\": 0,\"Waves\": 10}," +
				"{\"Number\": 8,\"Disabled\": true,\"Points\": 0,\"Waves\": 10}," +
				"{\"Number\": 9,\"Disabled\": true,\"Points\": 0,\"Waves\": 20}" +
				"]}";
		}
		else
		{
			json = File.ReadAllText(DataPath);
		}
		// Level must already hold a listed Number; otherwise CurrentLevel keeps its previous value
		// and may be null.
		var levels = JsonUtility.FromJson<LevelsModel>(json);
		foreach (var level in levels.Levels) {
			if(level.Number == Level) {
				CurrentLevel = level;
			}
		}
		WinGame = false;
		// Acc is shared with the falling objects, which move by it each frame while Run is true.
		Acc = new Vector3 (0, -15, 0);
		Points = 0;
		Run = true;
		Build_healt = 5;
		var objs = GameObject.FindGameObjectsWithTag ("Building");
		foreach (var item in objs) {
			Reset(item.gameObject);
		}
		PanelInfoWin.SetActive (false);
		PanelInfoLose.SetActive (false);
		PauseMenu.SetActive (false);
    }
		
	public void Reset(GameObject obj)
	{
		// Random.Range with ints excludes the upper bound, so the index stays within 0 to Count-1.
		var building = Instantiate (buildings[UnityEngine.Random.Range(0,buildings.Count)]);
		building.transform.position = obj.transform.position;
		Destroy (obj);
	}
		

	// Update is called once per frame
	void Update () {
		Pts.text = Points.ToString ();
		if (WinGame) {
			ShowScoreMenu ();		
		}
		if (Build_healt <= 0) {
			ShowScoreMenu ();
		}
		// Caps the downward pull at maxYAcc, so -60 becomes -50.
		if (Acc.y < -maxYAcc) {
			Acc.y = -maxYAcc;
		}
	}
	public void PauseGame() {
		Run = false;
		PauseMenu.SetActive (true);
	}
	public void ResumeGame() {
		Run = true;
		PauseMenu.SetActive (false);
	}
	/// <summary>
	/// Update calls this on every frame once the game is won or lost. soundPlayed keeps the win
	/// sound to a single instance.
	/// </summary>
	public void ShowScoreMenu() {
		Run = false;
		foreach (var item in GameObject.FindGameObjectsWithTag("Bomb")) {
			Destroy (item.gameObject);
		}
		if (WinGame) {
			SaveLevelData ();
			PanelInfoWin.SetActive (true);
			if (!soundPlayed) {
				Instantiate (WinSound);
				soundPlayed = true;
			}
		} else {
			PanelInfoLose.SetActive (true);
		}
		Score.text = "Score: " + Points;
	}
	public void BackToMenu() {
		ResetGame ();
		Application.LoadLevel ("MainMenu");
	}
	public void ReloadGame() {
		Application.LoadLevel ("Game");
	}
	public void BackToLvlSelector() {
		ResetGame ();
		Application.LoadLevel ("LevelSelect");
	}
	public void SaveLevelData() {
		// Levels is filled by LevelSelector.Start, not by ResetGame, so the scene must be entered
		// through the selector before a win. Unlocking goes by list position: winning the entry at
		// index 2, level 3, enables index 3. Winning the last entry unlocks nothing.
		for (int i = 0; i < Levels.Levels.Count; i++) {
			if(Levels.Levels[i].Number == CurrentLevel.Number)  {
				Levels.Levels[i].Points = Points;
				if(i+1 < Levels.Levels.Count) {
					Levels.Levels[i+1].Disabled = false;
				}
			}
		}
		if(!File.Exists(DataPath)) {
			File.Create(DataPath).Dispose();
		}
		var json = JsonUtility.ToJson(Levels);
		File.WriteAllText(DataPath, json);
	}

}
