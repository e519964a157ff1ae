/*
 * Gives feedback when PlayerInfo reports not enough money: plays a sound and the attached
 * Animation, optionally framed by a scale pop up to 1.7 and back.
 */
using UnityEngine;
using System.Collections;

public class ShakeAnim : MonoBehaviour {

    Animation anim;
    public bool isScale;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animation>();
	}

    void OnEnable() {
        PlayerInfo.onNotEnoughMoney += NotEnoughMoney;
    }

    void OnDisable() {
        PlayerInfo.onNotEnoughMoney -= NotEnoughMoney;
    }

    void NotEnoughMoney() {
        SoundManager.Instance.PlaySound(SoundManager.Instance.notEnoughCurrency);
        // The sound plays on every event, but a shake already running is not restarted.
        if (anim.isPlaying) {
            return;
        }
        if (isScale) {
            StartCoroutine(PlayAnim());
        } else {
            anim.Play();
        }
    }

    IEnumerator PlayAnim() {
        LeanTween.scale(gameObject, new Vector3(1.7f, 1.7f, 1), 0.1f);
        yield return new WaitForSeconds(0.1f);
        anim.Play();
        yield return new WaitForSeconds(0.7f);
        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.1f);
        // Resets the local position to the origin after the animation.
        transform.localPosition = Vector3.zero;
        yield return null;
    }

    void ResetScale() {

    }
}
