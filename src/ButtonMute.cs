/*
 * Toggles global audio between volume 1 and 0 and swaps the button sprite to match; at volume 1 it
 * shows OffSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMute : MonoBehaviour {
	public Button but;
	public Sprite OnSprite;
	public Sprite OffSprite;


	// Use this for initialization
	void Start () {
		if(AudioListener.volume==1){
			this.but.image.sprite=OffSprite;
		}else{
			this.but.image.sprite=OnSprite;		
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Mute(){
		if(this.but.image.sprite==this.OnSprite){
			this.but.image.sprite=this.OffSprite;
		}else{
			this.but.image.sprite=OnSprite;
		}
	   
		// Subtracting from 1 turns 1 into 0 and 0 into 1.
		AudioListener.volume=1-AudioListener.volume;
	}



}
