/*
 * Defines the saved level records and a selector button for one level. Each button reads the level
 * file, or the default list, and removes its lock image if its level is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Serializable so JsonUtility can read and write these fields by name.
/// </summary>
[System.Serializable]
public class LevelModel {
	public int Number;
	public bool Disabled;
	public int Points;
	public int Waves;
}
[System.Serializable]
public class LevelsModel {
	public List<LevelModel> Levels;
}
public class LevelSelector : MonoBehaviour {
	public int Level;
	public Image LockText;
	private bool Disabled = true;
	// Use this for initialization
	void Start () {
		var json = string.Empty;
		if (!File.Exists(GameController.DataPath))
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
			json = File.ReadAllText(GameController.DataPath);
		}
		var levels = JsonUtility.FromJson<LevelsModel>(json);
		// Shares the loaded list with GameController, whose SaveLevelData writes it back after a
		// win.
		GameController.Levels = levels;
		foreach (var level in levels.Levels) {
			if(level.Number == Level) {
				Disabled = level.Disabled;
				if(!Disabled) {
					Destroy(LockText);
				}
			} 
		}
	}
	/// <summary>
	/// Only an unlocked level starts the Game scene. ResetGame then uses GameController.Level to
	/// pick CurrentLevel.
	/// </summary>
	private void MouseClick() {
		if (!Disabled) {
			GameController.Level = Level;
			Application.LoadLevel("Game");
		}
	}
}
