/*
 * Destroys itself after end seconds, lowering building health by one when healtdec is nonzero.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{
	float time;
	public float end = 1;
	public int healtdec;
	void Start ()
	{

	}

	void Update ()
	{
		time += Time.deltaTime;
		if (time >= end) {
			if(healtdec != 0) GameController.Build_healt--;
			Destroy(gameObject);
		}
	}
}
