/*
 * Changes the player's star currency ("vc") through IStore and animates the balance counting up or
 * down on whichever balance label the active scene has. GiveCurrency and TakeCurrency pick the
 * Menu, Purchase or IncentiveWheel label pair, or no labels for other scenes, and run the
 * coroutine on the shared Instance. The store balance changes at once. The shadow label then ticks
 * from the old balance in steps of amount/25, at least 1, before the main label comes back.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PurchaseAnim : MonoBehaviour {

    public static PurchaseAnim Instance;

    /// <summary>
    /// Only the first instance registers; later ones leave Instance unchanged.
    /// </summary>
    void Awake() {
        if (Instance == null) {
            Instance = this;
        }
    }

    public void GiveCurrency(int amount) {
        if (SceneManager.GetActiveScene().name == "Menu") {
            Instance.StartCoroutine(GiveS(amount, ScoreHandler.Instance.star, ScoreHandler.Instance.starShadow));
        } else if (SceneManager.GetActiveScene().name == "Purchase") {
            Instance.StartCoroutine(GiveS(amount, PurchasePage.Instance.UIStarBalance, PurchasePage.Instance.UIStarShadow));
        } else if (SceneManager.GetActiveScene().name == "IncentiveWheel") {
            Instance.StartCoroutine(GiveS(amount, IncentiveWheel.Instance.UIBalance, IncentiveWheel.Instance.UIBalanceShadow));
        } else {
            Instance.StartCoroutine(GiveS(amount, null, null));
        }
    }
    public void TakeCurrency(int amount) {
        if (SceneManager.GetActiveScene().name == "Menu") {
            Instance.StartCoroutine(TakeS(amount, ScoreHandler.Instance.star, ScoreHandler.Instance.starShadow));
        } else if (SceneManager.GetActiveScene().name == "Purchase") {
            Instance.StartCoroutine(TakeS(amount, PurchasePage.Instance.UIStarBalance, PurchasePage.Instance.UIStarShadow));
        } else if (SceneManager.GetActiveScene().name == "IncentiveWheel") {
            Instance.StartCoroutine(TakeS(amount, IncentiveWheel.Instance.UIBalance, IncentiveWheel.Instance.UIBalanceShadow));
        } else {
            Instance.StartCoroutine(TakeS(amount, null, null));
        }
    }


    IEnumerator GiveS(int amount, Text main, Text shadow) {
        // The old balance is read before giving so the count starts from it.
        int lastBalance = IStore.GetBalance("vc");
        IStore.Give("vc", amount);
        // With no label pair the currency is still given; only the animation is skipped.
        if (!main || !shadow) {
            yield break;
        }
     
        if (main) {
            main.gameObject.SetActive(false);
        }
        shadow.color = main.color;
        if (shadow) {
            shadow.gameObject.SetActive(true);
        }
        // Example: amount 51 gives step 2, so 25 ticks show +50 and index ends at 52.
        int step = amount > 25 ? amount / 25 : 1;
        int index = step;
        while (index <= amount) {
            lastBalance += step;
            if (shadow) {
                shadow.text = "" + lastBalance;
            }
            yield return Wait.SP_04;
            index += step;
        }
        if (main) {
            main.gameObject.SetActive(true);
        }
        if (shadow) {
            shadow.gameObject.SetActive(false);
        }
        // The tail adds the leftover amount - index + step, here 51 - 52 + 2 = 1, so the text ends
        // at old balance + 51; for 60 the leftover is 0.
        if (index > amount && shadow) {
            shadow.text = "" + (lastBalance + (amount - index + step));
        }
    }

    IEnumerator TakeS(int amount, Text main, Text shadow) {
        int lastBalance = IStore.GetBalance("vc");
        // The currency is taken up front as in GiveS; the ticks mirror it, counting down from the
        // old balance.
        IStore.Take("vc", amount);

        if (!main || !shadow) {
            yield break;
        }

        int step = amount > 25 ? amount / 25 : 1;
        int index = step;

        shadow.color = main.color;
        if (main) {
            main.gameObject.SetActive(false);
        }
        if (shadow) {
            shadow.gameObject.SetActive(true);
        }

        while (index <= amount) {
            lastBalance -= step;
            if (shadow) {
                shadow.text = "" + lastBalance;
            }
            yield return Wait.SP_04;
            index += step;
        }

        if (main) {
            main.gameObject.SetActive(true);
        }
        if (shadow) {
            shadow.gameObject.SetActive(false);
        }
        if (index > amount && shadow) {
            shadow.text = "" + (lastBalance - (amount - index + step));
        }
    }

    /// <summary>
    /// Pays the amount into the store in step-sized installments with the same remainder rule, so
    /// the balance grows gradually rather than at once.
    /// </summary>
    IEnumerator Give(int amount) {
        int step = amount > 25 ? amount / 25 : 1;
        int index = step;
        while (index <= amount) {
            IStore.Give("vc", step);
            yield return Wait.SP_04;
            index += step;
        }
        if (index > amount) {
            IStore.Give("vc", amount - index + step);
        }
    }

    IEnumerator Take(int amount) {
        int step = amount > 25 ? amount / 25 : 1;
        int index = step;
        while (index <= amount) {
            IStore.Take("vc", step);
            yield return Wait.SP_04;
            index += step;
        }
        if (index > amount) {
            IStore.Take("vc", amount - index + step);
        }
    }
}
