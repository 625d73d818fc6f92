using UnityEngine;

public class CloudScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The z is pinned to 18 every frame, so any z set on the cloud is overwritten.
		transform.position = new Vector3 (transform.position.x - 1 * Time.deltaTime, transform.position.y, 18);
		// Past -66 the cloud jumps back to 27 rather than to -(-66), so the loop is asymmetric.
		if(transform.position.x < -66)
		{
			transform.position = new Vector3(27, transform.position.y, 18);
		}
	}
}
