/*
 * Shows the first child only while a video ad is available, checking every 0.25 s after a 0.5 s
 * start delay and again right after a video is shown.
 */
using UnityEngine;

public class WatchAd : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating ("CheckAd", 0.5f, 0.25f);
	}

	void CheckAd(){
		transform.GetChild (0).gameObject.SetActive (false);
		if (AdService.IsVideoAvailable()) {
			transform.GetChild (0).gameObject.SetActive (true);
		}
	}
	public void ShowVideo()
	{
        AdService.ShowVideoAd();
        transform.GetChild(0).gameObject.SetActive(false);
        if(AdService.IsVideoAvailable())
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
