using UnityEngine;

/// <summary>
/// Advances to the next level from a UI button.
/// </summary>
public class ButtonContinue : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NextLevel(){
		int nextLevelNumber=GameController.Level+1;
		foreach (LevelModel level in GameController.Levels.Levels){
			// The scene loads only if a level numbered one higher exists and is not disabled.
			// Otherwise nothing happens.
			if (level.Number== nextLevelNumber & !level.Disabled){
				GameController.Level=GameController.Level+1;
				Application.LoadLevel("Game");
			}
		}




	}
}
