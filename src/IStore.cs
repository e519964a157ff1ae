/*
 * Static helpers wrap Soomla's store inventory so game code can check, buy, give, take and restore
 * items by item id, turning failed buys into a localized error popup.
 */
using UnityEngine;

public class IStore : MonoBehaviour {

  /// <summary>
  /// Returns false until Soomla has initialized; after that it is true only when the balance is
  /// exactly 1, the most a lifetime good holds.
  /// </summary>
  public static bool IsPurchased (string id) {
    if (!Soomla.Store.SoomlaStore.Initialized) {
      return false;
    }
    return (Soomla.Store.StoreInventory.GetItemBalance (id) == 1);
  }


  public static void Buy (string id) {
    try {
      Soomla.Store.StoreInventory.BuyItem (id);
    } catch (System.Exception) {
      // Any exception from BuyItem ends here and is not rethrown, so callers see no failure; only
      // the user gets the popup.
      Notification.Notify.HideProgressBar ();
      Notification.Notify.OpenPopUp (
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.oops)),
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.there_was_a_problem_during_purchase)),
        Notification.TYPE.ERROR);
    }
  }

  public static void Take (string id, int amount) {
    Soomla.Store.StoreInventory.TakeItem (id, amount);
  }

  public static void Give (string id, int amount) {
    Soomla.Store.StoreInventory.GiveItem (id, amount);
  }

  public static int GetBalance (string id) {
    return Soomla.Store.StoreInventory.GetItemBalance (id);
  }

  public static void Restore () {
    // The restore handlers are attached first, so the started and finished events raised by
    // RestoreTransactions are caught.
    _Singleton<IStoreEvents>.Instance.InitializeRestoreTransactionEvents ();
    Soomla.Store.SoomlaStore.RestoreTransactions ();
  }

}
