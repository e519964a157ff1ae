/*
 * Defines the Soomla store catalogue: one virtual currency, one market-priced pack of that
 * currency, a market-priced no-ads good, and lifetime goods paid for with the currency.
 * IStoreEvents passes a new instance to SoomlaStore.Initialize, and Soomla reads the catalogue
 * through the Get methods. Those methods return the static fields, which are built once, on first
 * use of the class, and shared by every instance. Every item id comes from IStoreIDS, so the ids
 * that IStore is given must match the values set here.
 */
using Soomla.Store;

public class IStoreCredits : IStoreAssets {

  /// <summary>
  /// The single currency. Every pack and every PurchaseWithVirtualItem below refers to it by
  /// IStoreIDS.VIRTUAL_CURRENCY.
  /// </summary>
  public static VirtualCurrency VIRTUAL_CURRENCY = new VirtualCurrency(
    "Crrency",
    string.Empty,
    IStoreIDS.VIRTUAL_CURRENCY);

  /// <summary>
  /// Gives 1000 units of the currency for a 0.99 market price. Its market product id is BUILD_ID
  /// with ".1000stars" appended, while its item id is only the suffix.
  /// </summary>
  public static VirtualCurrencyPack BUY_STAR = new VirtualCurrencyPack(
    "1000 Rubies",
    "Get 1000 Rubies",
    IStoreIDS.BUY_1000_STAR,
    1000,
    IStoreIDS.VIRTUAL_CURRENCY,
    new PurchaseWithMarket(IStoreIDS.BUILD_ID + IStoreIDS.BUY_1000_STAR, 0.99));

  /// <summary>
  /// A lifetime good bought through the market. Its item id is REMOVE_AD, which IStoreEvents
  /// compares with the purchased item's id to tell this purchase apart from the others.
  /// </summary>
  public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
    "No Ads",
    "No More Ads!",
    IStoreIDS.REMOVE_AD,
    new PurchaseWithMarket(IStoreIDS.BUILD_ID + IStoreIDS.REMOVE_AD, 0.99));

  /// <summary>
  /// C_0 through C_28 are 29 lifetime goods with identical settings apart from their ids, each
  /// costing 25 units of the currency. One 1000-unit pack therefore covers 1000 / 25 = 40 of them.
  /// </summary>
  public static VirtualGood C_0 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_0,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_1 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_1,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_2 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_2,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_3 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_3,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_4 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_4,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_5 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_5,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_6 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_6,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_7 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_7,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_8 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_8,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_9 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_9,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_10 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_10,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_11 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_11,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_12 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_12,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_13 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_13,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_14 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_14,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_15 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_15,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_16 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_16,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_17 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_17,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_18 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_18,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_19 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_19,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_20 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_20,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_21 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_21,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_22 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_22,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_23 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_23,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_24 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_24,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_25 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_25,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_26 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_26,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_27 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_27,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  public static VirtualGood C_28 = new LifetimeVG(
    "Char",
    string.Empty,
    IStoreIDS.CHAR_28,
    new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 25));

  /// <summary>
  /// OCTAGON and RECTANGLE each cost 250 units of the currency, so one 1000-unit pack pays for four
  /// such unlocks.
  /// </summary>
  public static VirtualGood OCTAGON = new LifetimeVG(
      "Level 2",
      "Play this level now!",
      IStoreIDS.OCTAGON,
      new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 250));

  public static VirtualGood RECTANGLE = new LifetimeVG(
      "Level 3",
      "Play this level now!",
      IStoreIDS.RECTANGLE,
      new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 250));

  /// <summary>
  /// Soomla reads this number as the version of the asset set, so it should be raised whenever the
  /// catalogue changes.
  /// </summary>
  public int GetVersion () {
    return 2;
  }

  public VirtualCurrency[] GetCurrencies () {
    return new VirtualCurrency[] {
      VIRTUAL_CURRENCY
    };
  }

  /// <summary>
  /// Holds NO_ADS_LTVG followed by C_0 through C_28, 30 goods in all. Each new good has to be added
  /// here as well as declared as a field.
  /// </summary>
  public VirtualGood[] GetGoods () {
    return new VirtualGood[] {
      NO_ADS_LTVG,
      C_0,C_1,C_2,C_3,C_4,C_5,C_6,C_7,C_8,C_9,
      C_10,C_11,C_12,C_13,C_14,C_15,C_16,C_17,C_18,C_19,
      C_20,C_21,C_22,C_23,C_24,C_25,C_26,C_27,C_28
    };
  }

  /// <summary>
  /// Holds only BUY_STAR, the one way to get currency through the market.
  /// </summary>
  public VirtualCurrencyPack[] GetCurrencyPacks () {
    return new VirtualCurrencyPack[] {
      BUY_STAR
    };
  }

  /// <summary>
  /// No categories are defined, so an empty array is returned rather than null.
  /// </summary>
  public VirtualCategory[] GetCategories () {
    return new VirtualCategory[]{
    };
  }

}
