/*
 * Moves an obstacle row around a circle centred on PlayerMovement.Instance.origin and rebuilds its
 * blocks and pickups whenever RandomObs runs. Update advances angle, wobbles the x radius in
 * HORIZONTAL mode, places the row through UpdateIt and deactivates it below world y -8. RandomObs
 * shares the gap position with other rows through counter, dir, lastPos and lastRange on
 * PlayerMovement. CW rows mirror ACW rows horizontally.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
	public DifficultyMode mode;
	public OBS_ROT rot;

	public Vector3 origin=new Vector3(0,0,0);
	public float angle=60,speed,radius=10;
	private Vector3 pos;
	/// <summary>
	/// One flag per slot 0..4; RandomObs sets it to 1 for each child of tr and to 0 for the chosen
	/// slot, so tr may have at most five children.
	/// </summary>
	public int[] posArray=new int[]{1,1,1,1,1};

    public GameObject star;
    public GameObject ammo;
    public GameObject shield;


    private float offsetX=1,offsetY=1,delay,waitTime;


	public int offsetDir = 1;
    private int obsDir=1;

	private static float gap = 1,lastIndex;
    private static int gapDir=1;
    private int moveOn=3;

	// Use this for initialization
	void Start () {
			
	}

	/// <summary>
	/// HORIZONTAL picks a wobble direction with even odds (rolls 0..14 give 1). Other modes reset
	/// offsetX to 1, while HORIZONTAL keeps its previous offsetX.
	/// </summary>
	void OnEnable()  {
		if(PlayerMovement.Instance)
			mode= PlayerMovement.Instance.mode;

		if(mode==DifficultyMode.HORIZONTAL) {
			int dir = Random.Range(0,30);
			offsetDir = dir < 15 ? 1 : -1;
		}else if(mode==DifficultyMode.BULLET) {
			offsetX=1;
        }else {
			offsetX=1;
		}
	}



	
	// Update is called once per frame
	void Update () {
		if(!GlobalData.isInGamePlay || GlobalData.isInPause)
			return;
		angle   += speed;

		if( mode == DifficultyMode.HORIZONTAL) {
			// Drifts 0.002 per frame within the clamps, so radius 10 gives an x radius of
			// 9.6..10.4 below score 100 and 9.4..10.6 after that; the drift reverses once more
			// than 4 seconds have passed.
			offsetX += 0.002f * offsetDir;
			if(ScoreManager.score<100) {
				offsetX = Mathf.Clamp(offsetX,0.96f,1.04f);
			}else {
				offsetX = Mathf.Clamp(offsetX,0.94f,1.06f);
			}
			delay += Time.deltaTime;
			waitTime = Random.Range(4,8);
			if(delay > 4) {
				offsetDir *=-1;
				delay = 0;
			}
		}
		UpdateIt(angle);
		if(transform.position.y < -8f) {
            transform.localPosition=new Vector3(1000,1000,0);
			gameObject.SetActive(false);
		}
	}


	public void UpdateIt(float angle) {

	
		if(rot==OBS_ROT.CW) {
			// CW negates origin.x and the cosine term but not the sine term, which mirrors ACW
			// across x. With origin (0,0), radius 10, offsets 1 and angle 60, ACW gives (5, 8.66)
			// at rotation 60 and CW gives (-5, 8.66) at -60.
			pos.x = -PlayerMovement.Instance.origin.x - Mathf.Cos(-angle * Mathf.Deg2Rad) * radius*offsetX;
			pos.y = PlayerMovement.Instance.origin.y - Mathf.Sin(-angle * Mathf.Deg2Rad) * radius*offsetY;
			transform.localEulerAngles=new Vector3(0,0,-angle);

		}else if(rot==OBS_ROT.ACW) {
			pos.x = PlayerMovement.Instance.origin.x + Mathf.Cos(angle * Mathf.Deg2Rad) * radius*offsetX;
			pos.y = PlayerMovement.Instance.origin.y + Mathf.Sin(angle * Mathf.Deg2Rad) * radius*offsetY;
			transform.localEulerAngles=new Vector3(0,0,angle);
		}

		transform.localPosition=pos;
	}

	private void SetCollectables() {
        // There is a 13 in 30 chance of any pickup, but while bulletNo is 1 this always passes and
        // gives ammo only.
        if(Random.Range(0,30) < 13 || PlayerMovement.Instance.bulletNo==1) {
            if(PlayerMovement.Instance.bulletNo==1) {
                ammo.SetActive(true);
            }else if(!PlayerMovement.Instance.gotShield) {

                // A shield also needs a score above lastScoreForShield +
                // (lastScoreForShield/20+1)*20, e.g. above 20 when the base is 0. Granting it
                // resets that base to the current score.
                if(Random.Range(0,30)<15 && ScoreManager.score >(PlayerMovement.Instance.lastScoreForShield + (PlayerMovement.Instance.lastScoreForShield/20+1)*20) && !PlayerMovement.Instance.gotShield) {
                    shield.SetActive(true);
                    PlayerMovement.Instance.lastScoreForShield=ScoreManager.score;
                }else if(Random.Range(0,30)<8) {
                    star.SetActive(true);
                }
            
            }else {

                if(Random.Range(0,30)<8) {
                    star.SetActive(true);
                }
            }

        }
        
    }

	/// <summary>
	/// Children 0, 1, 3 and 4 of tr are addressed directly, so tr needs at least five children;
	/// this method also moves the shared gap state on PlayerMovement.
	/// </summary>
	public void RandomObs(Transform tr) {
		for(int i=0;i<tr.childCount;i++) {
			posArray[i]=1;
			tr.GetChild(i).gameObject.SetActive(false);
			tr.GetChild(i).transform.localScale=new Vector3(0,3,1);
			tr.GetChild(i).gameObject.GetComponent<Collider2D>().isTrigger=true;
		}

		// Integer Random.Range(1,2) always returns 1, so exactly one slot is picked.
		for(int j=0;j<Random.Range(1,2) ;j++) {
			int rand=0;

			rand = Random.Range(0,5);
			if(PlayerMovement.lastPos!=-1) {
				// Draws from [lastPos-2, lastPos+2) clamped to [0,5), retrying up to 1000 times to
				// avoid repeating lastRange[0]; lastPos 0 allows only 0 or 1.
				for(int d=0;d<1000;d++) {
					int min = PlayerMovement.lastPos-2;
					int max = PlayerMovement.lastPos+2;
					min=Mathf.Max(0,min);
					max=Mathf.Min(5,max);
					rand=Random.Range(min, max);
					if(PlayerMovement.lastRange[0]==rand)continue;
					PlayerMovement.lastRange[0]=rand;
					break;
				}
				PlayerMovement.lastPos=rand;
			}else {
				PlayerMovement.lastPos = rand;
			}

			if(rot!=OBS_ROT.CW) {
				rand=4-rand;
			}

			if(posArray[rand]==1) {
				posArray[rand]=0;
			}
		}


		// counter is the gap centre in tenths of a unit. Each call moves it by 5 plus up to
		// min(score/2, 20) along dir, e.g. 5..10 at score 10.
		PlayerMovement.Instance.counter += (5+Random.Range(0,Mathf.Min(ScoreManager.score*0.5f,20f))) * PlayerMovement.Instance.dir;



		// Half the time the top cap is a limit of 13..19 and the bottom cap is -19; otherwise both
		// caps are ±(19-limit) for a limit of 5..9. A capped counter is pulled one step inside,
		// e.g. 15 becomes 11 with a narrow limit of 7, and dir is re-rolled 50/50.
		if(Random.Range(0,30)<15) {
			int limit = Random.Range(13,20);
			if(PlayerMovement.Instance.counter > limit) {
				PlayerMovement.Instance.counter =limit-1;
				PlayerMovement.Instance.dir = Random.Range(0,20)<10? -1 : 1;
			}else if(PlayerMovement.Instance.counter < -19) {
				PlayerMovement.Instance.counter = -(limit-1);
				PlayerMovement.Instance.dir = Random.Range(0,20)<10? -1 : 1;
			}
		}else {
			int limit = Random.Range(5,10);
			if(PlayerMovement.Instance.counter > 19-limit) {
				PlayerMovement.Instance.counter =18-limit;
				PlayerMovement.Instance.dir = Random.Range(0,20)<10? -1 : 1;
			}else if(PlayerMovement.Instance.counter < -19+limit) {
				PlayerMovement.Instance.counter = -18+limit;
				PlayerMovement.Instance.dir = Random.Range(0,20)<10? -1 : 1;
			}
		}


		tr.GetChild(0).GetChild(0).gameObject.SetActive(true);
		tr.GetChild(1).GetChild(0).gameObject.SetActive(true);
		// The first BULLET row, bulletNo 1, stays plain and carries ammo; later rows hide the
		// blocks' inner markers and show children 3 and 4 instead.
		if(mode ==DifficultyMode.BULLET) {
            PlayerMovement.Instance.bulletNo++;
            if(PlayerMovement.Instance.bulletNo!=1) {
                tr.GetChild(4).gameObject.SetActive(true);
                tr.GetChild(3).gameObject.SetActive(true);
                tr.GetChild(0).GetChild(0).gameObject.SetActive(false);
                tr.GetChild(1).GetChild(0).gameObject.SetActive(false);
            }
			tr.GetChild(4).GetComponent<SpriteRenderer>().color = StoreSprites.Instance.GetObsColor(); 
			tr.GetChild(3).GetComponent<SpriteRenderer>().color = StoreSprites.Instance.GetObsColor();
		}

		if(rot==OBS_ROT.ACW) {
			tr.GetChild(0).gameObject.SetActive(true);
			tr.GetChild(1).gameObject.SetActive(true);
			tr.GetChild(0).localScale=new Vector3(9,3,1);
			tr.GetChild(1).localScale=new Vector3(9,3,1);

			// Half the gap width: 1 at score 0, falling 0.005 per point to a 0.7 floor at score
			// 60, then multiplied by 1.4 for bullet rows after the first.
			float obsClear = Mathf.Max(0.7f ,1- ScoreManager.score*0.005f);
			if(mode ==DifficultyMode.BULLET) {
                if(PlayerMovement.Instance.bulletNo!=1) {
                    obsClear *= 1.4f;
                }
			}   
			// Counter 10 and obsClear 1 put child 0 at x 2 and child 1 at x 0, which centres the
			// gap on x 1.
			tr.GetChild(0).localPosition=new Vector3(PlayerMovement.Instance.counter*0.1f + obsClear,0, 0);
			tr.GetChild(1).localPosition=new Vector3(PlayerMovement.Instance.counter*0.1f -obsClear,0, 0);

			tr.GetChild(4).localPosition = new Vector3(PlayerMovement.Instance.counter*0.1f - 0.3f,0, 0);
			tr.GetChild(3).localPosition = new Vector3(PlayerMovement.Instance.counter*0.1f +0.3f,0, 0);

			tr.GetChild(4).localScale = new Vector3(1,1.03f,1);
			tr.GetChild(3).localScale = new Vector3(1,1.03f,1);

            SetCollectables();
			star.transform.localScale=new Vector3(0.2f,0.2f,1);
			// The two blocks' midpoint is the gap centre; the star lands within ±obsClear/2 of it
			// on x and 0.5..1.4 above it.
			star.transform.localPosition=(tr.GetChild(0).localPosition + tr.GetChild(1).localPosition)/2 - new Vector3(Random.Range(0.0f,obsClear)-obsClear * 0.5f,-Random.Range(0.5f,1.4f));		



            ammo.transform.localPosition=new Vector3(PlayerMovement.Instance.counter*0.1f,1,0);	
            ammo.transform.localScale=star.transform.localScale;

            shield.transform.localPosition=new Vector3(PlayerMovement.Instance.counter*0.1f,0.8f,0);	
            shield.transform.localScale=star.transform.localScale;

		}else {
			tr.GetChild(0).gameObject.SetActive(true);
			tr.GetChild(1).gameObject.SetActive(true);
			tr.GetChild(0).localScale=new Vector3(9,3,1);
			tr.GetChild(1).localScale=new Vector3(9,3,1);
			// Narrows twice as fast, reaching the 0.7 floor at score 30.
			float obsClear = Mathf.Max(0.7f , 1- ScoreManager.score*0.01f);
			if(mode ==DifficultyMode.BULLET) {
                if(PlayerMovement.Instance.bulletNo!=1) {
                    obsClear *= 1.4f;
                }
			}
            
			bool x;
			if(ScoreManager.score>30) {
			    x= Random.Range(0,50)<35;
			}else {
				x  = false;
			}
			tr.GetChild(0).localPosition =new Vector3( PlayerMovement.Instance.counter*0.1f + obsClear,0, 0);
			tr.GetChild(1).localPosition =new Vector3( PlayerMovement.Instance.counter*0.1f- obsClear,0, 0);

			tr.GetChild(4).localScale = new Vector3(1,1.03f,1);
			tr.GetChild(3).localScale = new Vector3(1,1.03f,1);
			tr.GetChild(4).localPosition = new Vector3(PlayerMovement.Instance.counter*0.1f - 0.3f,0, 0);
			tr.GetChild(3).localPosition = new Vector3(PlayerMovement.Instance.counter*0.1f +0.3f,0, 0);

            SetCollectables();
			star.transform.localScale=new Vector3(0.2f,0.2f,1);
			star.transform.localPosition=(tr.GetChild(0).localPosition + tr.GetChild(1).localPosition)/2 - new Vector3(Random.Range(0.0f,obsClear)-obsClear * 0.5f,-Random.Range(0.5f,1.4f));		
            ammo.transform.localPosition=new Vector3(PlayerMovement.Instance.counter*0.1f,1,0);	
            ammo.transform.localScale=star.transform.localScale;


            shield.transform.localPosition=new Vector3(PlayerMovement.Instance.counter*0.1f,0.8f,0);	
            shield.transform.localScale=star.transform.localScale;

		}
	}


}
