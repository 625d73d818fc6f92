/*
 * Destroys its own GameObject during the second Update call, once the frames counter reaches 2.
 */
using UnityEngine;

public class PointerScript : MonoBehaviour {
	int frames;

	public void Start () {
	
	}
	
	public void Update () {
        frames = frames + 1;
        if (frames >= 2) Destroy(this.gameObject);
	}
}
