/*
 * Shows the particle effect that matches the saved CURRENT_CHAR index each time the object is
 * enabled; PlayerInfo writes that index when a player character is selected.
 */
using UnityEngine;

public class PlayerParticle : MonoBehaviour {


	public ParticleSystem jetParticle, leafParticle, inkParticle, melonParticle,cheeseParticle,paperParticle,animParticle1,animParticle2,animParticle3;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable() {
		SetPlayerParticle();
	}

	public void SetPlayerParticle() {
		// A missing key reads as 0, which selects the jet effect.
		int index=PlayerPrefs.GetInt("CURRENT_CHAR");
		// All nine effects are hidden first, so an effect from a previous character never stays
		// on.
		jetParticle.gameObject.SetActive(false);
		leafParticle.gameObject.SetActive(false);
		inkParticle.gameObject.SetActive(false);
		melonParticle.gameObject.SetActive(false);
		cheeseParticle.gameObject.SetActive(false);
		paperParticle.gameObject.SetActive(false);
		animParticle1.gameObject.SetActive(false);
		animParticle2.gameObject.SetActive(false);
		animParticle3.gameObject.SetActive(false);




		// Indices 0..26 each fall into exactly one group below; any other index leaves every
		// effect hidden.
		if(index==0 || index==9 || index==10 || index==12 || index==13 || index==14  || index==15 || index==4) {
			jetParticle.gameObject.SetActive(true);
		}
		if(index==6) {
			leafParticle.gameObject.SetActive(true);
		}
		if(index==1 ) {
			inkParticle.gameObject.SetActive(true);
		}
		if(index==2 ) {
			melonParticle.gameObject.SetActive(true);
		}
		if(index==3 ) {
			cheeseParticle.gameObject.SetActive(true);
		}
		if(index==5 || index==7 || index==8 || index==11) {
			paperParticle.gameObject.SetActive(true);
		}

		if(index==16 ||index==17 || index==18 || index==23 || index==24 || index==25 || index==26 || index==25) {
			animParticle1.gameObject.SetActive(true);
		}
		if(index==20 || index==21 || index==22) {
			animParticle2.gameObject.SetActive(true);
		}
		if(index==19) {
			animParticle3.gameObject.SetActive(true);
		}
		
	}
}
