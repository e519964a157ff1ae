#pragma warning disable
using UnityEngine;
using Soomla.Store;

using UnityEngine.UI;
using System.Linq.Expressions;
#if !UNITY_4_9
using Image =  UnityEngine.UI.Image;
#endif
public class PlayerInfo : MonoBehaviour {
	public delegate void OnNotEnoughMoney();
	public static event OnNotEnoughMoney onNotEnoughMoney;
	
	public delegate void PlayButton(GameObject go);

	public Sprite selectedSprite,deslectedSprite;
	public Image bg,backdrop;
	public GameObject playerParticle,playerDestroyParticle;
	public SpriteRenderer playerMainSprite;
	public GameObject itemImage;
	public GameObject price;
	public GameObject lockedItemImage;
	public int index;
	[HideInInspector]
	public int listIndex;
	public PType myType;
	public Color bgColor,levelColor,barColor;
	public GameObject adUnlock;
	Vector3 deselectScale=new Vector3(1.65f,1.65f,1),selectedScale=new Vector3(2.3f,2.3f,1);

	// Use this for initialization
	void Start () {
		price.GetComponent<UnityEngine.UI.Text>().text = GetAmountForItem(gameObject.name)+" ";
	}

	private static System.Action<bool> rf;
	public void Select() {
		Buy();
	}

	public void DeselectAll() {
		if(myType == PType.PLAYER) {
			for(int i=0;i<PurchasePage.hammers.Count;i++) {
				GameObject go = PurchasePage.hammers[i];
				PlayerInfo info = go.GetComponent<PlayerInfo>();
				info.bg.sprite = info.deslectedSprite;
				info.bg.transform.localScale = deselectScale;
			}
		}
	}


	
	public static void NotEnoughMoneyEvent() {
		onNotEnoughMoney();
	}

	public void UnlockForAds() {
		AnalyticsService.ReportEvent("purchase_video_ad_clicked");
		PurchasePage.Instance.SetSelectedPlayer(this);
		AdService.ShowVideoAd((bool done) => { 
			if(done) {
				PurchasePage.Instance.UnLockThisChar();
			}
		}
		);
	}

	[HideInInspector]
	public void Unlock() {
		
		IStore.Give(gameObject.name,1);
		PlayerPurchaseManager.SelectPlayer(this);
		backdrop.color=bgColor;
		PurchasePage.SetPlayerStatus(this, true, true);
		DeselectAll();
		bg.sprite=selectedSprite;
		bg.transform.localScale = deselectScale;
		SetCurrentItems();
		itemImage.GetComponent<Image>().color=new Color(1,1,1,1);
		Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.successfully_purchased)), Notification.TYPE.SUCCESS);
		Invoke("PlaySound",1);
	}

	private void PlaySound() {
		SoundManager.Instance.PlaySound(SoundManager.Instance.charUnlock);
	}

	public void SetUnlock() {
		PurchasePage.Instance.SetSelectedPlayer(this);
		
		PlayerPurchaseManager.SelectPlayer(this);
		DeselectAll();
		PurchasePage.Instance.purchaseCharHolder.GetComponent<RectSnap>().currentIndex = listIndex;
		bg.sprite=selectedSprite;
		bg.transform.localScale = selectedScale;
		backdrop.color=bgColor;
		PurchasePage.Instance.arrow.transform.parent = transform;
		PurchasePage.Instance.arrow.transform.localPosition=adUnlock.transform.localPosition;
		SetCurrentItems();
	}

	

	private void SetCurrentItems() {
		if(myType == PType.PLAYER) {
			PlayerPrefs.SetInt("CURRENT_CHAR",index);
		}
	}

	public int GetAmountForItem(string itemID) {
		int tempAmount = -1;
		var item = StoreInfo.GetItemByItemId(itemID);
		if (item is PurchasableVirtualItem) {		
			var pitem = (PurchasableVirtualItem) item;
			var pvi = pitem.PurchaseType;
			if (pvi is PurchaseWithVirtualItem) {
				var vi = (PurchaseWithVirtualItem) pvi;
				tempAmount = vi.Amount;
			}
		}
		return tempAmount;
	} 
	 
	private void Buy() {
		if(IStore.IsPurchased(gameObject.name)){
			SetUnlock();
		}else {
			if(IStore.GetBalance("vc") >= GetAmountForItem(gameObject.name)) {
				IStore.Give(gameObject.name,1);
				PurchaseAnim.Instance.TakeCurrency(GetAmountForItem(gameObject.name));

				PurchasePage.Instance.purchaseCharHolder.GetComponent<RectSnap>().currentIndex = listIndex;
				PlayerPurchaseManager.SelectPlayer(this);
				backdrop.color=bgColor;
				PurchasePage.SetPlayerStatus(this, true, true);
				SoundManager.Instance.PlaySound(SoundManager.Instance.charUnlock);
				DeselectAll();

				bg.sprite=selectedSprite;
				bg.transform.localScale = selectedScale;
				PurchasePage.Instance.arrow.transform.parent = transform;
				PurchasePage.Instance.arrow.transform.localPosition=adUnlock.transform.localPosition;
				SetCurrentItems();
				itemImage.GetComponent<Image>().color=new Color(1,1,1,1);
				Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.successfully_purchased)), Notification.TYPE.SUCCESS);
			}else {
				if(onNotEnoughMoney != null) {
					SoundManager.Instance.PlaySound(SoundManager.Instance.notEnoughCurrency);
					onNotEnoughMoney();
					if(adUnlock && AdService.IsVideoAvailable()) {
						Vector3 pos = adUnlock.transform.localPosition;
						if(!adUnlock.activeSelf) {
							adUnlock.transform.localPosition = Vector3.zero;
							LeanTween.moveLocal(adUnlock, pos, 0.2f);						
							
						}
						adUnlock.SetActive(true);
					}
				}
			}
		}
	}
}
