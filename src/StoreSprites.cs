using UnityEngine;

/// <summary>
/// Persistent singleton that holds sprite and color tables; the first instance survives scene loads
/// and later ones destroy themselves. The color getters choose from the current character's color
/// list when PlayerPurchaseManager exists.
/// </summary>
public class StoreSprites : MonoBehaviour {
	public static int bgIndex;
	public static int colorIndex;
	public Sprite[] charSprites;
	public Sprite[] bgSprites;
	public Color[] bgColors;
	public Color[] obsColors;
	public MyAnimation[] animations;
	public ColorList[] colorList;

	int jIndex = 0;
	int cIndex = 0;

	public static StoreSprites Instance = null;

	void Start () {
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public Color GetBGColor(){
		if (PlayerPurchaseManager.Instance) {
			int currentIndex = PlayerPrefs.GetInt ("CURRENT_CHAR");
			// Uses the character index saved under CURRENT_CHAR; the item must carry a
			// BGColorInfo.
			BGColorInfo b = PlayerPurchaseManager.Instance.purchasableItems [currentIndex].GetComponent<BGColorInfo> ();
			// The index wraps around the list: a colorIndex of 7 with 3 colors picks colors[1].
			return b.colors [colorIndex % (b.colors.Length)];
		}
		// Without a PlayerPurchaseManager, the first entry of the inspector list is the fallback.
		return bgColors [0];
	}

	public Color GetObsColor(){
		if (PlayerPurchaseManager.Instance) {
			int currentIndex = PlayerPrefs.GetInt ("CURRENT_CHAR");
			ObsColorInfo b = PlayerPurchaseManager.Instance.purchasableItems [currentIndex].GetComponent<ObsColorInfo> ();
			return b.obsColors [colorIndex % (b.obsColors.Length)];
		}
		return obsColors[0];
	}

	public void ChangeHammer(int index){
		jIndex = index;
		// Wraps into 0 to 12, so 15 gives 2; a negative index stays negative because C# % keeps
		// the sign.
		jIndex = jIndex % 13;
	}
	public void ChangeChar(int index){
		cIndex = index;
		cIndex = cIndex % 13;
	}
}
