/*
 * A scene component that connects Soomla store events to the user interface. Start subscribes the
 * handlers and then initializes the store with the IStoreCredits catalogue. Each handler shows or
 * hides the progress bar and opens a localized success or error popup. Restore handlers are
 * attached only when IStore.Restore asks for them, through the component's singleton.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

public class IStoreEvents : MonoBehaviour {

  /// <summary>
  /// Static, so the restore handlers are attached once per process even if several components
  /// exist. Attaching them again would open every restore popup twice.
  /// </summary>
  static bool isRestoreTransactionInitialized = false;
  void Start () {
    StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
    StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
    StoreEvents.OnItemPurchased += OnItemPurchased;
    StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
    StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;
    StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;

    // The handlers are subscribed before Initialize runs, so OnSoomlaStoreInitialized is already
    // in place when initialization completes. The check stops a second component from initializing
    // the store again.
    if (!SoomlaStore.Initialized) {
      SoomlaStore.Initialize (new IStoreCredits ());
    }
  }
  System.Collections.IEnumerator InitStuffs () {
    yield return new WaitForEndOfFrame ();
  }

  /// <summary>
  /// Returns at once after the first call, which keeps repeated restores from stacking duplicate
  /// handlers.
  /// </summary>
  public void InitializeRestoreTransactionEvents () {
    if (!isRestoreTransactionInitialized) {
      isRestoreTransactionInitialized = true;
      StoreEvents.OnRestoreTransactionsStarted += OnRestoreTransactionsStarted;
      StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
    }
  }

  void OnSoomlaStoreInitialized () {
    // Ads start only after the store is ready. If ads have already been removed, they are never
    // initialized.
    if (!GlobalData.IsAdRemoved ()) {
      AdService.Init ();
    }

    if (PlayerPurchaseManager.Instance != null) {
      PlayerPurchaseManager.Instance.CheckToShowPlayer ();
    }

  }

  void OnItemPurchaseStarted (PurchasableVirtualItem pv) {
    // The progress bar appears only for the no-ads purchase. Every completion, cancel or error
    // handler hides it anyway, which has no effect for other items.
    if (pv.ID == IStoreIDS.REMOVE_AD) {
      Notification.Notify.ShowProgressBar (delegate (bool isShowing) {
      });
    }

  }

  void OnItemPurchased (PurchasableVirtualItem pv, string s) {
    // Hidden first, so the popup is not shown under a progress bar left open from the purchase
    // start.
    Notification.Notify.HideProgressBar ();
    if (pv.ID == IStoreIDS.REMOVE_AD) {
      GlobalData.CheckToRemoveAd ();

      AnalyticsService.ReportEvent ("ad_remove_purchased");

      Notification.Notify.OpenPopUp (
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.congratulation)),
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.removed_all_ad)),
        Notification.TYPE.SUCCESS);
    } else {
      Notification.Notify.OpenPopUp (
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.congratulation)),
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.successfully_purchased)),
        Notification.TYPE.SUCCESS);
    }

  }

  void OnRestoreTransactionsStarted () {
    Notification.Notify.ShowProgressBar (delegate (bool isShowing) {
    });
  }

  void OnMarketPurchaseCancelled (PurchasableVirtualItem pv) {
    Notification.Notify.HideProgressBar ();
    Notification.Notify.OpenPopUp (
      Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.oops)),
      Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.there_was_a_problem_during_purchase)),
      Notification.TYPE.ERROR);

  }

  void OnRestoreTransactionsFinished (bool success) {
    Notification.Notify.HideProgressBar ();
    if (success) {
      Notification.Notify.OpenPopUp (
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.congratulation)),
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.restored_all_items)),
        Notification.TYPE.SUCCESS);
    } else {
      Notification.Notify.OpenPopUp (
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.oops)),
        Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.there_was_a_problem_during_restore_purchase)),
        Notification.TYPE.ERROR);
    }
  }

  void OnUnexpectedStoreError (int error) {
    Notification.Notify.HideProgressBar ();
    Notification.Notify.OpenPopUp (
      Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.oops)),
      Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.there_was_a_problem_during_purchase)),
      Notification.TYPE.ERROR);

  }

  void OnCurrencyBalanceChanged (VirtualCurrency vc, int amount, int am) { }

}
