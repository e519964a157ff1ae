/*
 * Two toggled panel layouts on the menu scene, animated with LeanTween. ValueChange flips val and
 * ValueChange2 flips val2, and each one moves bar1, list and gameService to fixed local Y
 * positions over 0.7 s with an ease-out cubic curve.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ListButton : MonoBehaviour {
  
    public static ListButton Instance;
    public GameObject bar1;
    public GameObject normal;
    public GameObject list, gameService, cancel;
    public Image backdrop;
    public Toggle toggle;
    public bool val = false;
	public bool val2 = false;

    void Awake()
    {
        Instance = this;
    }

    void Start(){

    }

    public void ShareScore(){
    }

    void MakeFalse(){
        normal.GetComponent<Image>().enabled = true;
    }

    public void ValueChange(){
        // Outside the menu scene it returns before val flips, so the state does not change.
        if (SceneManager.GetActiveScene().name != GlobalData.LVL_MENU)
            return;
        // When val is true the bar is shown at Y 0 and the list at -264, and val2 is reset so the
        // next ValueChange2 takes its else branch; otherwise the bar goes to 330 and the list to
        // -630.
        if (val)
        {
            bar1.gameObject.SetActive(val);
            LeanTween.moveLocalY(bar1, 0, 0.7f).setEase(LeanTweenType.easeOutCubic);
			LeanTween.moveLocalY(list, -264, 0.7f).setEase(LeanTweenType.easeOutCubic);
            LeanTween.moveLocalY(gameService, 0, 0.7f).setEase(LeanTweenType.easeOutCubic);
			val2 = false;
        }else
        {
            LeanTween.moveLocalY(bar1, 330, 0.7f).setEase(LeanTweenType.easeOutCubic);
            LeanTween.moveLocalY(gameService, 0, 0.7f).setEase(LeanTweenType.easeOutCubic);
            
            LeanTween.moveLocalY(list, -630, 0.7f).setEase(LeanTweenType.easeOutCubic);
            // MakeFalse is found by name and, after 0.4 s, turns normal's Image back on.
            Invoke("MakeFalse", 0.4f);


        }
        val = !val;
    }


	public void ValueChange2(){
		if (SceneManager.GetActiveScene().name != GlobalData.LVL_MENU)
			return;
		// The two branches swap bar1 and gameService between Y 0 and Y 330.
		if (val2)
		{
			LeanTween.moveLocalY(gameService, 0, 0.7f).setEase(LeanTweenType.easeOutCubic);
			LeanTween.moveLocalY(bar1, 330, 0.7f).setEase(LeanTweenType.easeOutCubic);
		}else
		{
			LeanTween.moveLocalY(gameService, 330, 0.7f).setEase(LeanTweenType.easeOutCubic);
			LeanTween.moveLocalY(bar1, 0, 0.7f).setEase(LeanTweenType.easeOutCubic);
			Invoke("MakeFalse", 0.4f);

		}
		val2 = !val2;
	}

}
