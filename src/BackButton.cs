using UnityEngine;

/// <summary>
/// Returns to the main menu scene from a UI button.
/// </summary>
public class BackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BackToMenu(){
		// The scene name must match a scene in the build settings.
		Application.LoadLevel("MainMenu");
	}

}
