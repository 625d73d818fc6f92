/*
 * Moves a car along x at 3 units per second, leftward while dir is true and rightward otherwise,
 * and wraps it to the far edge past ±30 so it loops endlessly.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {
	public bool dir = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(dir)
		{
			transform.position = new Vector3 (transform.position.x - 3 * Time.deltaTime, transform.position.y, transform.position.z);
			// Example: a car at -30.02 jumps to 30, keeping y and z.
			if(transform.position.x < -30)
			{
				transform.position = new Vector3(30,transform.position.y,transform.position.z);
			}
		}
		else
		{
			transform.position = new Vector3 (transform.position.x + 3 * Time.deltaTime, transform.position.y, transform.position.z);
			if(transform.position.x > 30)
			{
				transform.position = new Vector3(-30,transform.position.y,transform.position.z);
			}
		}
		
	}
}
