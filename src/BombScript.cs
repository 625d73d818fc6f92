/*
 * Moves a falling bomb by GameController's shared acceleration while the game runs, freezing it on
 * pause and restoring its velocity on resume. Hitting ground or a building spawns fire, destroys
 * the bomb and, with DestroyAll set, sends DestroySelf to every building. Hitting a Pointer scores
 * and lowers the shared acceleration's y. Hitting a Limit bounces it back sideways.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BombScript : MonoBehaviour {
	public GameObject Fire;
	public Vector3 OldPos;
	public int OffsetPointer;
	public Vector3 OldVel;
	public bool DestroyAll;
	public List <GameObject> Building;
	public GameObject SoundManager;
	public GameObject ShotSound;
	public int OffsetBuild = 7;
	public int ScorePlus = 1;
	public bool oldRun = true;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameController.Run) {
			// oldRun holds last frame's Run, so the velocity zeroed during a pause is put back on
			// the first running frame.
			if((!oldRun)){
				transform.GetComponent<Rigidbody>().velocity=OldVel;
			}

			transform.position=transform.position+GameController.Acc*Time.deltaTime;
			OldVel=transform.GetComponent<Rigidbody>().velocity;

		} else {
			transform.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);


		}
		
		OldPos=transform.position;
		this.oldRun=GameController.Run;
	}

	private void DestroyBuild(GameObject b){
		if (b.tag=="Building") {
			b.SendMessage("DestroySelf");
		}


	}
	void OnCollisionEnter (Collision col) {

		if(col.gameObject.tag=="Ground" || col.gameObject.tag=="Building"){
			if(SoundManager){
				Instantiate(SoundManager);
			}

			GameObject f=Instantiate(this.Fire);
			// OldPos is the last position set in Update, before the contact was resolved; the fire
			// is shifted there, lowered by OffsetBuild.
			f.transform.Translate(new Vector3(OldPos.x,OldPos.y-OffsetBuild,OldPos.z));
			Destroy(this.gameObject);
			if(DestroyAll){
				GameObject[] Buildings=GameObject.FindGameObjectsWithTag("Building");
				foreach (GameObject b in Buildings) {
					this.DestroyBuild(b.gameObject);
				}
			}



		}else if(col.gameObject.tag=="Pointer"){
			if(ShotSound){
				Instantiate(ShotSound);
			}
			GameController.Points+=this.ScorePlus;
			GameController.Acc.y-=0.5f*this.ScorePlus;
			GameObject f=Instantiate(Fire);
			f.transform.Translate(new Vector3(OldPos.x,OldPos.y-OffsetPointer,OldPos.z));
			Destroy(this.gameObject);
		}else if (col.gameObject.tag=="Limit") {
			Rigidbody RB= this.GetComponent<Rigidbody>();
			RB.velocity =-1*RB.velocity;
			transform.rotation=new Quaternion(transform.rotation.x,transform.rotation.y,-transform.rotation.z,transform.rotation.w);

		}
	}



}
