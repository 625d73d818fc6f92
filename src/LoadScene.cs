/*
 * Menu button handlers that either load the LevelSelect scene by name or quit the application.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

    public void Start() {
    }

    public void Update() {
    }

    public void PlayGame() {
        Application.LoadLevel("LevelSelect");
    }

    public void QuitGame() {
        Application.Quit();
    }
}
