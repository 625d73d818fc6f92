/*
 * Swaps a building between the stages held in Building. A Bomb hit below stage 4 replaces it with
 * stage 4 and a Destruct effect. Provicions above stage 0 replace it with the next lower stage and
 * increase Build_healt.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuildingScript : MonoBehaviour {
	public List <GameObject> Building;
	public GameObject Destruct;
	public int State;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void DestroySelf(){
		GameObject B=Instantiate(Building[4]);
		B.transform.position=transform.position;
		B=Instantiate(this.Destruct);
		B.transform.position=transform.position;
		Destroy(this.gameObject);

	}


	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag=="Bomb" & this.State<4){
			Destroy(col.gameObject);
			this.DestroySelf();
		}else if(col.gameObject.tag=="Provicions"& this.State>0){
			GameController.Build_healt++;
			Destroy(col.gameObject);
			// With State 2 this spawns Building[1], set at y and z zero.
			GameObject B=Instantiate(Building[this.State-1]);
			B.transform.position=new Vector3(transform.position.x,0,0);
			Destroy(this.gameObject);

		}
	}
	
}
