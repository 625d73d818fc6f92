/*
 * Drops bombs from this object's position in timed lines taken from grid patterns. Start fills the
 * pattern sets. While the game runs and the previous pattern is over, Update waits TimeToWave,
 * builds a pool of sets for GameController.Level, picks one pattern at random into Data and counts
 * it. A separate countdown calls SendWave, which spawns one line per call from the bottom of the
 * pattern upwards and sets EndWave once the pattern is used up. When WavesCount passes the level's
 * wave total and no Bomb-tagged object remains, the game is marked won.
 */
using UnityEngine;
using System.Collections.Generic;

public class BombsDroper : MonoBehaviour {
	public GameObject BombB;
	public GameObject Bomb;
	public GameObject Prov;
	public float timer2;
	public float TimeToWave=1.5f;
	public bool EndWave; 
	public float time = 1f;
	public int CurrentLine=1;
	public int WavesCount=1;
	/// <summary>
	/// Each set holds patterns; each pattern is a list of lines, each line one code per column,
	/// indexed alike with DropPositions. Codes: 0 nothing, 1 straight drop, 2 and 3 drops pushed
	/// right or left, 4 to 6 the same three with a one-in-five chance of BombB.
	/// </summary>
	public  List<List<List <int>>> Wave_lvl1;
	public  List<List<List <int>>> Wave_lvl2;
	public  List<List<List <int>>> Wave_lvl3;
	public  List<List<List <int>>> Wave_lvl4;
	public  List<List<List <int>>> Wave_lvl5;
	public  List<List<List <int>>> Wave_lvl6;
	public  List<List<List <int>>> Waves;

	/// <summary>
	/// Starts empty, so a SendWave call before the first pattern only sets EndWave.
	/// </summary>
	public  List<List <int>> Data = new List<List <int>>();
	public List<int> DropPositions;

	void Start () {
		// EndWave true lets Update pick the first pattern once timer2 reaches TimeToWave.
		EndWave = true;
		Wave_lvl1 =new List<List<List <int>>>(){
			new List<List <int>>(){
				new List<int>(){4,0,0,0,0 },
				new List<int>(){0,1,0,0,0 },
				new List<int>(){0,0,1,0,0 },
				new List<int>(){0,0,0,1,0 },
				new List<int>(){0,0,0,0,1 }
				
			},
			new List<List <int>>(){
				new List<int>(){0,0,0,0,4 },
				new List<int>(){0,0,0,1,0 },
				new List<int>(){0,0,1,0,0 },
				new List<int>(){0,1,0,0,0 },
				new List<int>(){1,0,0,0,0 }
				
			}

		};
		Wave_lvl2 =new List<List<List <int>>>(){
			new List<List <int>>(){
				new List<int>(){0,0,4,0,0 },
				new List<int>(){0,1,0,1,0 },
				new List<int>(){1,0,0,0,1 },
				new List<int>(){0,1,0,1,0 },
				new List<int>(){0,0,1,0,0 }
				
			},
			new List<List <int>>(){
				new List<int>(){1,0,0,0,1 },
				new List<int>(){0,1,0,1,0 },
				new List<int>(){0,0,4,0,0 },
				new List<int>(){0,1,0,1,0 },
				new List<int>(){1,0,0,0,1 }
				
			}
			
		};

		Wave_lvl3 =new List<List<List <int>>>(){
			new List<List <int>>(){
				new List<int>(){5,0,0,0,0 },
				new List<int>(){0,0,0,0,3 },
				new List<int>(){2,0,0,0,0 },
				new List<int>(){0,0,0,0,3 },
				new List<int>(){2,0,0,0,0 },
				new List<int>(){0,0,0,0,3 }
				
			},
			new List<List <int>>(){
				new List<int>(){6,0,0,0,0 },
				new List<int>(){0,0,0,0,2 },
				new List<int>(){3,0,0,0,0 },
				new List<int>(){0,0,0,0,2 },
				new List<int>(){3,0,0,0,0 },
				new List<int>(){0,0,0,0,2 }
				
			}
			
		};

		Wave_lvl4 =new List<List<List <int>>>(){
			new List<List <int>>(){
				new List<int>(){0,0,5,0,0 },
				new List<int>(){0,0,3,0,0 },
				new List<int>(){0,0,2,0,0 },
				new List<int>(){0,0,3,0,0 },
				new List<int>(){0,0,2,0,0 },
				new List<int>(){0,0,3,0,0 }
				
			},
			new List<List <int>>(){
				new List<int>(){0,5,0,0,0 },
				new List<int>(){0,3,0,0,0 },
				new List<int>(){0,2,0,0,0 },
				new List<int>(){0,3,0,0,0 },
				new List<int>(){0,2,0,0,0 },
				new List<int>(){0,3,0,0,0 }
				
			}
			
		};
		Wave_lvl5 =new List<List<List <int>>>(){
			new List<List <int>>(){
				new List<int>(){0,5,0,0,0 },
				new List<int>(){0,0,0,3,0 },
				new List<int>(){0,2,0,0,0 },
				new List<int>(){0,0,0,3,0 },
				new List<int>(){0,2,0,0,0 },
				new List<int>(){0,0,0,3,0 }
				
			},
			new List<List <int>>(){
				new List<int>(){0,0,0,5,0 },
				new List<int>(){0,0,0,3,0 },
				new List<int>(){0,0,0,2,0 },
				new List<int>(){0,0,0,3,0 },
				new List<int>(){0,0,0,2,0 },
				new List<int>(){0,0,0,3,0 }
				
			}
			
		};
		Wave_lvl6 =new List<List<List <int>>>(){
		};
		CurrentLine=1;

	}
	/// <summary>
	/// Places a copy of bomb at x offset from this object. A non-zero force tilts it by setting the
	/// rotation's z to plus or minus 30/216 by sign, and applies the sideways force once with
	/// ForceMode.Force.
	/// </summary>
	void SendBomb(GameObject bomb, float x, float force){
		GameObject B=Instantiate(bomb);

		B.transform.position=new Vector3(this.transform.position.x+x,this.transform.position.y,this.transform.position.z);
		if(force!=0){
			Quaternion q=B.transform.rotation;
			if (force>0){
				B.transform.rotation=new Quaternion(q.x,q.y,30/216f,q.w);
			}else{
				B.transform.rotation=new Quaternion(q.x,q.y,-30/216f,q.w);
			}
			B.GetComponent<Rigidbody>().AddForce(new Vector3(force,0,0), ForceMode.Force);
		
		}



	}


	void SendWave(){

		// CurrentLine counts from 1 at the last line; with 5 lines, calls read indices 4, 3, 2, 1,
		// 0 and the sixth call ends the pattern.
		if (Data.Count-CurrentLine<0){
			EndWave=true;
			return ;
		}



		// Random.Range on ints excludes the top, so 0 comes up in 1 of 5 draws: codes 4 to 6 give
		// BombB about 20% of the time.
		int Minchance=5;
		List<int> Line=Data[Data.Count-CurrentLine];
		for (int i=0; i<Line.Count;i++) {
			if(Line[i]==1){
				this.SendBomb(Bomb,DropPositions[i], 0);
			}else if(Line[i]==2){
				this.SendBomb(Bomb,DropPositions[i], 500);
			}else if(Line[i]==3){
				this.SendBomb(Bomb,DropPositions[i], -500);
			}else if(Line[i]==4){
				if(Random.Range(0,Minchance)==0){
					this.SendBomb(BombB,DropPositions[i], 0);
				}else{
					this.SendBomb(Bomb,DropPositions[i], 0);
				}

			}else if(Line[i]==5){
				if(Random.Range(0,Minchance)==0){
					this.SendBomb(BombB,DropPositions[i], 500);
				}else{
					this.SendBomb(Bomb,DropPositions[i], 500);
				}
				
			}else if(Line[i]==6){
				if(Random.Range(0,Minchance)==0){
					this.SendBomb(BombB,DropPositions[i], -500);
				}else{
					this.SendBomb(Bomb,DropPositions[i], -500);
				}
				
			}

		}
		CurrentLine++;

	}
	/// <summary>
	/// Appends each pattern of a set to Waves, so a pool built from several sets draws evenly over
	/// all their patterns.
	/// </summary>
	private void AddWave(List<List<List <int>>> wave){
		foreach (List<List<int>> subLis in wave){
			this.Waves.Add(subLis);
		}

	}
	private void ResetWave(){
		this.Waves=new List<List<List <int>>>();
	}
	// Update is called once per frame
	void Update () {
		if (GameController.Run){
			if(EndWave==true){
				// timer2 grows only between patterns, giving a TimeToWave pause before the next
				// one.
				this.timer2+=Time.deltaTime;
				// WavesCount starts at 1, so a level with 3 waves plays three patterns before the
				// else branch.
				if(this.WavesCount<=GameController.CurrentLevel.Waves){
						if (this.timer2>=this.TimeToWave){
							switch(GameController.Level){
								case 1:
									this.ResetWave();
									this.AddWave(this.Wave_lvl1);
									GameController.maxYAcc=30;
								break;
								case 2:
									this.ResetWave();
									this.AddWave(this.Wave_lvl1);
									this.AddWave(this.Wave_lvl2);
									GameController.maxYAcc=40;
									break;	
								case 3:
									this.ResetWave();
									this.AddWave(this.Wave_lvl1);
									this.AddWave(this.Wave_lvl3);
									GameController.maxYAcc=40;
								break;
								case 4:
									this.ResetWave();
									this.AddWave(this.Wave_lvl1);
									this.AddWave(this.Wave_lvl2);
									this.AddWave(this.Wave_lvl3);
									GameController.maxYAcc=40;
								break;
								case 5:
									this.ResetWave();
									this.AddWave(this.Wave_lvl1);
									this.AddWave(this.Wave_lvl2);
									this.AddWave(this.Wave_lvl3);
									this.AddWave(this.Wave_lvl4);
									GameController.maxYAcc=40;
									break;	
								case 6:
									this.ResetWave();
									this.AddWave(this.Wave_lvl2);
									this.AddWave(this.Wave_lvl3);
									this.AddWave(this.Wave_lvl4);
									this.AddWave(this.Wave_lvl5);
									GameController.maxYAcc=50;
									break;							
								case 7:
									this.ResetWave();
									this.AddWave(this.Wave_lvl3);
									this.AddWave(this.Wave_lvl4);
									this.AddWave(this.Wave_lvl5);
									GameController.maxYAcc=50;
									break;
								case 8:
									this.ResetWave();
									this.AddWave(this.Wave_lvl1);
									this.AddWave(this.Wave_lvl2);
									this.AddWave(this.Wave_lvl3);
									this.AddWave(this.Wave_lvl4);
									this.AddWave(this.Wave_lvl5);
									GameController.maxYAcc=60;
									break;
								case 9:
									this.ResetWave();
									this.AddWave(this.Wave_lvl1);
									this.AddWave(this.Wave_lvl2);
									this.AddWave(this.Wave_lvl3);
									this.AddWave(this.Wave_lvl4);
									this.AddWave(this.Wave_lvl5);
									GameController.maxYAcc=70;
									break;
									
							 }
							// Clearing EndWave and resetting CurrentLine lets SendWave start the
							// new pattern from its last line.
							this.EndWave=false;
							this.CurrentLine=1;
							this.timer2=0;
							this.WavesCount++;
							int RandomWaveIndex=Random.Range(0,this.Waves.Count);
							this.Data=Waves[RandomWaveIndex];

						}
				}else{
					GameObject[] ObjectsLeft = GameObject.FindGameObjectsWithTag("Bomb");
					// The win is set only after every Bomb-tagged object from the last pattern has
					// been destroyed.
					if (ObjectsLeft.Length==0){
						GameController.WinGame=true;
					}


				}


			}

			if (time <= 0)
			{
				
				// Line spacing follows the shared vertical acceleration: with Acc.y at -10 a line
				// drops every 1.5 s, and once Pointer hits have lowered Acc.y to -20 the spacing
				// falls to 0.75 s.
				time = -15/GameController.Acc.y;
				this.SendWave();
			}

			// The countdown also runs between patterns; SendWave then returns at once because Data
			// is used up.
			time -= Time.deltaTime;

		}
	}
}
