// Stand-in for the in-app store SDK (namespaces Soomla, Soomla.Store), written from the game's
// callers. Items are registered from the game's store assets; balances are kept per item id in
// PlayerPrefs under "soomla.balance."; the market stand-in answers unpaid unless a test sets
// StandInMarket.Pays.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {

    public class VirtualItem {
        public string ID;
        /// <summary>
        /// The name and description are dropped, unlike the SDK's items, which keep both.
        /// </summary>
        public VirtualItem(string name, string description, string itemId) {
            ID = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public class PurchasableVirtualItem : VirtualItem {
        public PurchaseType PurchaseType;
        public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { PurchaseType = purchaseType; }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem {
        public int CurrencyAmount;
        public string CurrencyItemId;
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount,
            string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
            CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId;
        }
    }

    public class VirtualGood : PurchasableVirtualItem {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>A good bought once: its balance never passes 1.</summary>
    public class LifetimeVG : VirtualGood {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCategory { }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType {
        /// <summary>
        /// The product id and price are ignored, unlike the SDK, which keeps them for the market
        /// purchase.
        /// </summary>
        public PurchaseWithMarket(string productId, double price) { }
    }

    public class PurchaseWithVirtualItem : PurchaseType {
        public string TargetItemId;
        public int Amount;
        public PurchaseWithVirtualItem(string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }
    }

    public interface IStoreAssets {
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
    }

    public static class StoreEvents {
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
        public static Action<int> OnUnexpectedStoreError = delegate { };
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
        public static Action OnRestoreTransactionsStarted = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
    }

    /// <summary>Stand-in only: whether the market stand-in pays (set by a test's own call).</summary>
    public static class StandInMarket {
        public static bool Pays;
    }

    public static class SoomlaStore {
        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets assets) {
            StoreInfo.Register(assets);
            Initialized = true;
            StoreEvents.OnSoomlaStoreInitialized();
        }

        public static void RestoreTransactions() {
            StoreEvents.OnRestoreTransactionsStarted();
            bool paid = StandInMarket.Pays;
            StandIn.Print("store: market restore " + (paid ? "finished" : "failed (unpaid)"));
            StoreEvents.OnRestoreTransactionsFinished(paid);
        }
    }

    public static class StoreInfo {
        static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

        internal static void Register(IStoreAssets assets) {
            items.Clear();
            foreach (var i in assets.GetCurrencies()) items[i.ID] = i;
            foreach (var i in assets.GetGoods()) items[i.ID] = i;
            foreach (var i in assets.GetCurrencyPacks()) items[i.ID] = i;
        }

        public static VirtualItem GetItemByItemId(string id) {
            if (id != null && items.TryGetValue(id, out var item)) return item;
            // An unknown id throws KeyNotFoundException in this stub, where the Soomla SDK throws
            // its own VirtualItemNotFoundException.
            throw new KeyNotFoundException("store: unknown item id " + id);
        }
    }

    public static class StoreInventory {
        const string Prefix = "soomla.balance.";

        public static int GetItemBalance(string id) {
            StoreInfo.GetItemByItemId(id);
            return PlayerPrefs.GetInt(Prefix + id, 0);
        }

        public static void GiveItem(string id, int amount) { Change(StoreInfo.GetItemByItemId(id), amount); }

        public static void TakeItem(string id, int amount) { Change(StoreInfo.GetItemByItemId(id), -amount); }

        static void Change(VirtualItem item, int amount) {
            if (item is VirtualCurrencyPack pack) { // a pack stands for its currency amount
                Change(StoreInfo.GetItemByItemId(pack.CurrencyItemId), pack.CurrencyAmount * amount);
                return;
            }
            int old = PlayerPrefs.GetInt(Prefix + item.ID, 0);
            int balance = Math.Max(0, old + amount);
            if (item is LifetimeVG) balance = Math.Min(balance, 1);
            PlayerPrefs.SetInt(Prefix + item.ID, balance);
            PlayerPrefs.Save();
            if (item is VirtualCurrency currency)
                StoreEvents.OnCurrencyBalanceChanged(currency, balance, balance - old);
        }

        public static void BuyItem(string id) {
            var item = StoreInfo.GetItemByItemId(id) as PurchasableVirtualItem;
            if (item == null) throw new InvalidOperationException("store: " + id + " cannot be bought");
            if (item is LifetimeVG && GetItemBalance(id) >= 1) return; // owned for good already
            StoreEvents.OnItemPurchaseStarted(item);
            if (item.PurchaseType is PurchaseWithVirtualItem price) {
                // Too small a balance throws InvalidOperationException in this stub, where the SDK
                // throws its InsufficientFundsException.
                if (GetItemBalance(price.TargetItemId) < price.Amount)
                    throw new InvalidOperationException("store: not enough " + price.TargetItemId + " to buy " + id);
                TakeItem(price.TargetItemId, price.Amount);
                GiveItem(id, 1);
                StoreEvents.OnItemPurchased(item, "");
            } else if (!StandInMarket.Pays) {
                // The market purchase settles at once inside BuyItem, from StandInMarket.Pays,
                // whereas the SDK opens the store's billing flow and reports the outcome through
                // these events later.
                StandIn.Print("store: market purchase of " + id + " cancelled (unpaid)");
                StoreEvents.OnMarketPurchaseCancelled(item);
            } else {
                StandIn.Print("store: market purchase of " + id + " paid");
                GiveItem(id, 1);
                StoreEvents.OnItemPurchased(item, "");
            }
        }
    }
}
