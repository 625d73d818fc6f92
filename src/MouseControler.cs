/*
 * Turns each new touch or left mouse click into a Pointer object placed where a ray from the main
 * camera hits a Plane-tagged surface. Input is ignored while the game is paused or over.
 */
using UnityEngine;
using System.Collections.Generic;

public class MouseControler : MonoBehaviour
{
	public static MouseControler instance;
	public GameObject Fire;
	public List<int> Touches;
	public GameObject Pointer;
	// Use this for initialization
	void Start ()
	{
		Touches = new List<int>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!GameController.Run) {
			return;
		}
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.touches [i].phase == TouchPhase.Began) {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.touches [i].position);
				// Hits beyond 1000 units or on untagged objects are ignored.
				if (Physics.Raycast (ray, out hit, 1000) && hit.transform.tag == "Plane") {
					var target = Instantiate(Pointer);
					target.transform.position = hit.point;
				}
			}
		}
		if(Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 1000) && hit.transform.tag == "Plane") {
				var target = Instantiate(Pointer);
				target.transform.position = hit.point;
			}
		}
	}
}
