/*
 * Holds the string ids shared by the store catalogue, the event handlers and callers of IStore.
 * Each item id is matched exactly by Soomla and by the comparisons in IStoreEvents, so changing
 * one value changes which stored balance the game reads.
 */
using UnityEngine;

public class IStoreIDS {

  public const string BUILD_ID = "com.thecyravan.sneaky";
  //product ids
  public static string ANDROID_PRODUCT_LEVEL_2 = "unlock_level_2";
  public static string IOS_PRODUCT_LEVEL_2 = "unlock_level_2";
  public static string ANDROID_PRODUCT_LEVEL_3 = "unlock_level_3";
  public static string IOS_PRODUCT_LEVEL_3 = "unlock_level_3";

  /// <summary>
  /// Used on its own as the Soomla item id. Appended to BUILD_ID, it forms the market product id,
  /// so the leading dot separates the two parts.
  /// </summary>
  public const string REMOVE_AD = ".removead";
  public const string BUY_1000_STAR = ".1000stars";

  /// <summary>
  /// The item id of the only currency. Every price in IStoreCredits that is paid with a virtual
  /// item names this id.
  /// </summary>
  public const string VIRTUAL_CURRENCY = "vc";
  /// <summary>
  /// CHAR_0 through CHAR_28 give the 29 character goods their ids. The number in each id matches
  /// the field suffix in IStoreCredits.
  /// </summary>
  public const string CHAR_0 = "char0";
  public const string CHAR_1 = "char1";
  public const string CHAR_2 = "char2";
  public const string CHAR_3 = "char3";
  public const string CHAR_4 = "char4";
  public const string CHAR_5 = "char5";
  public const string CHAR_6 = "char6";
  public const string CHAR_7 = "char7";
  public const string CHAR_8 = "char8";
  public const string CHAR_9 = "char9";
  public const string CHAR_10 = "char10";
  public const string CHAR_11 = "char11";
  public const string CHAR_12 = "char12";
  public const string CHAR_13 = "char13";
  public const string CHAR_14 = "char14";
  public const string CHAR_15 = "char15";
  public const string CHAR_16 = "char16";
  public const string CHAR_17 = "char17";
  public const string CHAR_18 = "char18";
  public const string CHAR_19 = "char19";
  public const string CHAR_20 = "char20";
  public const string CHAR_21 = "char21";
  public const string CHAR_22 = "char22";
  public const string CHAR_23 = "char23";
  public const string CHAR_24 = "char24";
  public const string CHAR_25 = "char25";
  public const string CHAR_26 = "char26";
  public const string CHAR_27 = "char27";
  public const string CHAR_28 = "char28";

  public const string OCTAGON = "Octagon";
  public const string RECTANGLE = "Rectangle";

}
