using UnityEngine;


public class ProvicionsScript : MonoBehaviour {
	public Vector3 Gravity;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(GameController.Run) {
			// All falling objects share GameController.Acc, so speeding it up affects every one at
			// once and freezes them when not running.
			transform.Translate (GameController.Acc * Time.deltaTime);
		}
	}
	void OnCollisionEnter (Collision col)		 	// Обработка столкновения с препятствием
	{
		// Hitting ground, a building or a marker all just remove the object.
		if(col.gameObject.tag == "Ground" || col.gameObject.tag == "Building") {
			Destroy (gameObject);
		} else if (col.gameObject.tag == "Pointer") {
			Destroy (gameObject);
		}
	}
		
}
