/*
 * Draws a fading trail of seven sprite copies behind the player. LateUpdate samples the player's
 * position and rotation every delay seconds, pulls older samples to within maxDistance of newer
 * ones, then places each copy at its sample's x and a fixed stepped height.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTrail : MonoBehaviour {
	public GameObject trailPrefab,player;
	float timer;

	public float maxDistance=0.3f,delay=0.05f;
	int counter;
	public int trailCount=5;

	List<Vector3> playerPositions;
	List<Quaternion> playerRotations;
	Transform[] trailObjects;
	int trailCounter;
	float playerY;
	int direction = 1;
	// Use this for initialization
	void Start () {
		// Overrides the inspector value; trailObjects and the render loop both depend on this
		// count.
		trailCount=7;
		playerPositions = new List<Vector3>();
		playerRotations = new List<Quaternion>();
		trailObjects = new Transform[trailCount];
		for(int i=0;i<trailCount;i++) {
			GameObject copy = Instantiate(trailPrefab);
			copy.GetComponent<SpriteRenderer>().sprite = PlayerMovement.Instance.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
			copy.SetActive(false);
			trailObjects[i] =copy.transform;
		}
		for(int i=0;i<trailCount;i++) {
			Vector3 localScale=player.transform.GetChild(0).localScale;

            localScale.x=localScale.x*0.35f + 0.02f*i;
			localScale.y=localScale.y*0.35f + 0.02f*i;
			
			trailObjects[i].transform.localScale = localScale;
			// Higher indices hold newer samples, so the copies grow by 0.02 each and fade in from
			// alpha 0.05 to 0.53 toward the player.
			trailObjects[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.05f + i*0.08f);
		}
		playerY = player.transform.localPosition.y;
	}

	void LateUpdate() {
		timer += Time.deltaTime;
		if(timer>=delay) {
			timer =0;
			if(counter < trailCount) {

				Vector3 playerPos = player.transform.localPosition;
				// This y offset only affects the distance pass below, because rendering overwrites
				// y.
				playerPos.y += trailCounter*2;
				playerPositions.Add(playerPos);
                playerRotations.Add(player.transform.localRotation);
				counter ++;
				trailCounter++;


			}else {
				// Once the lists are full, the oldest sample is dropped so both lists stay at
				// trailCount entries.
				playerPositions.RemoveAt(0);
                playerRotations.RemoveAt(0);

				playerY += 0.06f;
				Vector3 playerPos = player.transform.localPosition;

				trailCounter+=direction;
				if(trailCounter>7) {
					direction=-1;
				}
				if(trailCounter < 0) {
					direction=1 ; 
					trailCounter=0;
				}
			    
				playerPositions.Add(playerPos);
                playerRotations.Add(player.transform.localRotation);

			}
		}

		for(int i=playerPositions.Count-1;i>0;i--) {
			float dist = (playerPositions[i]-playerPositions[i-1]).magnitude;
			// Working from newest to oldest, a gap over maxDistance but under 2 pulls the older
			// sample to exactly maxDistance, e.g. 0.5 becomes 0.3. Gaps of 2 or more are left
			// alone.
			if(dist >maxDistance && dist<2) {
				playerPositions[i-1] = ((playerPositions[i]-playerPositions[i-1]).normalized*maxDistance) + playerPositions[i-1];
			}
		}

		for(int i=counter-1;i>=0;i--) {
		
			Vector3 pos = playerPositions[i];
			// Copies stack from y -3.25 for the oldest to -2.05 for the seventh.
			pos.y = -3.25f + i*0.2f;

            trailObjects[i].transform.localPosition=pos;
			trailObjects[i].gameObject.SetActive(false);

			Vector3 copyPlayerScale = trailObjects[i].transform.localScale;
			// Each copy's x scale takes the opposite sign to the player's.
			if(player.transform.localScale.x >0) {
				copyPlayerScale.x=Mathf.Abs(copyPlayerScale.x) * -1;
			}else {
				copyPlayerScale.x=Mathf.Abs(copyPlayerScale.x);
			}
			
			trailObjects[i].localRotation  = playerRotations[i];
            trailObjects[i].transform.localScale=copyPlayerScale;
			trailObjects[i].gameObject.SetActive(player.activeSelf);
		}
	}
}
