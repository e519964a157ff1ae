/*
 * Builds each scene's object tree when a scene finishes loading. Build picks a builder by scene
 * name, and any other name builds nothing. Each builder creates named objects with Obj, adds the
 * game's components and sets by hand the references that must point at particular objects. It then
 * calls Fill, which gives every public reference still empty a new child object or blank sprite.
 * Hand-set references must come before Fill, because Fill leaves a field alone once it holds a
 * live object. Templates and panels that start hidden are switched off only after they are wired.
 */
using System;
using System.Reflection;
using TheGameOfLife;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects with the game's real components, since the engine's scenes are not
/// written. Every inspector field a script reads is filled; blank sprites stand for the art.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Host subscribes this to SceneManager.sceneLoaded, so each LoadScene call builds that scene's
	/// objects anew.
	/// </summary>
	public static void Build(string name)
	{
		switch (name) {
			case "Menu": Menu(); break;
			case "Purchase": Purchase(); break;
			case "Stat": StatScene(); break;
			case "IncentiveWheel": Wheel(); break;
			case "Level": Level(); break;
			case "Language": Fill(Obj("Buttons", Obj("Canvas").transform).AddComponent<Buttons>()); break;
		}
	}

	static void Menu()
	{
		// The kept root: StoreSprites keeps it across scenes and destroys later copies of it.
		GameObject root = Obj("Root");
		StoreSprites sprites = root.AddComponent<StoreSprites>();
		// 29 character sprites named char0 to char28, matching the 29 character items the Purchase
		// scene builds.
		sprites.charSprites = Blanks("char", 29);
		sprites.bgSprites = Blanks("bg", 3);
		sprites.bgColors = new[] { Colors.RGB(52, 73, 94), Colors.RGB(44, 62, 80), Colors.RGB(22, 160, 133) };
		sprites.obsColors = new[] { Colors.RGB(231, 76, 60), Colors.RGB(241, 196, 15) };
		// Each animation holds 3 blank frames of 0.1 seconds, here for characters 16 and 19.
		sprites.animations = new[] { Frames(16), Frames(19) };
		root.AddComponent<Stat>();
		Fill(root.AddComponent<SoundManager>());
		root.AddComponent<Navigation>();
		GameObject popUpCanvas = Obj("PopUpCanvas", root.transform);
		Notification notification = root.AddComponent<Notification>();
		notification.canvas = popUpCanvas;
		// The four buttons and their texts are set before Fill, so Fill skips them and creates
		// only the remaining popup fields, under PopUpCanvas.
		notification.buttons = new GameObject[4];
		notification.buttonTexts = new Text[4];
		for (int i = 0; i < 4; i++) {
			notification.buttons[i] = Obj("Button" + i, popUpCanvas.transform);
			notification.buttonTexts[i] = Label("ButtonText" + i, notification.buttons[i].transform);
		}
		Fill(notification, popUpCanvas.transform);
		// The progress bar only exists after Fill has made it, so it can only be hidden here.
		notification.UIParentProgressBar.SetActive(false);
		root.AddComponent<PurchaseAnim>();

		// Tagged MainCamera, the tag Unity's Camera.main looks up.
		GameObject camera = Obj("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraShake>();

		Transform ui = Obj("Canvas").transform;
		GameObject home = Obj("HomeItems", ui);
		HomeItems homeItems = home.AddComponent<HomeItems>();
		Fill(homeItems);
		ScoreHandler scores = Obj("ScoreHandler", ui).AddComponent<ScoreHandler>();
		// The best and last score labels sit under HomeItems, so they hide whenever the home
		// object does.
		scores.highScore = Label("HighScore", home.transform);
		Obj("Crown", scores.highScore.transform);
		Obj("NewBest", scores.highScore.transform);
		scores.score = Label("LastScore", home.transform);
		Transform starBar = Obj("StarBar", ui).transform;
		scores.star = Label("Stars", starBar);
		scores.starShadow = Label("StarsShadow", starBar);
		scores.starShadow.gameObject.SetActive(false);
		ScoreManager scoreManager = Obj("ScoreManager", ui).AddComponent<ScoreManager>();
		// ScoreManager and ScoreHandler share one Text, so both write the same stars label.
		scoreManager.UIRubyScore = scores.star;
		scoreManager.UIGamePlayScore = Label("Score", ui);

		GameObject tutorial = Obj("Tutorial", ui);
		Fill(tutorial.AddComponent<Tutorial>());
		tutorial.SetActive(false);
		Manager manager = Obj("Manager").AddComponent<Manager>();
		manager.homeItems = home;
		manager.tutorial = tutorial;
		// The video object is a child of the revival button, so it shows only while the button is
		// active as well.
		manager.revivalButton = Obj("Revival", ui);
		manager.revivalVideo = Obj("RevivalVideo", manager.revivalButton.transform);
		manager.revivalButton.SetActive(false);
		manager.revivalVideo.SetActive(false);
		// Manager's remaining empty fields are created under the Canvas rather than under
		// Manager's own object.
		Fill(manager, ui);

		Fill(Obj("Buttons", ui).AddComponent<Buttons>());
		Fill(Obj("PauseButtons", ui).AddComponent<PauseButtons>());
		ListButton list = Obj("ListButton", ui).AddComponent<ListButton>();
		list.normal = Obj("Normal", list.transform);
		list.normal.AddComponent<Image>();
		Fill(list);
		Fill(Obj("ContextMenu", ui).AddComponent<ContextMenu>());
		Obj("Permission").AddComponent<Permission>();
		BonusCurrency bonus = Obj("BonusCurrency", ui).AddComponent<BonusCurrency>();
		// BonusCurrency reuses HomeItems' settings bar instead of getting its own from Fill; the
		// bar is created when Fill runs on homeItems above.
		bonus.settingsBar = homeItems.settingsBar;
		Fill(bonus);
		// Fill has just created celebration and fbOptions, so they can only be hidden now;
		// freeOffer is left for BonusCurrency.Start to show or hide.
		bonus.celebration.SetActive(false);
		bonus.fbOptions.SetActive(false);
		bonus.settingsBar.SetActive(false);
		Obj("IncentiveService").AddComponent<IncentiveService>();
		Obj("QuestService").AddComponent<QuestService>();
		GameObject watchAd = Obj("WatchAd", ui);
		Obj("AdIndicator", watchAd.transform);
		watchAd.AddComponent<WatchAd>();
		Obj("PulseIcon", ui).AddComponent<ZoomAnim>();
		Obj("BounceIcon", ui).AddComponent<ZoomAnim>().playAnim = true;
		Obj("TurnIcon", ui).AddComponent<ZoomAnim>().rotateAnim = true;

		// The stars label's object becomes the player's starUI.
		Player(scores.star.gameObject);
	}

	static void Player(GameObject starUI)
	{
		GameObject player = Obj("Player", null, "Player");
		// The player starts at x 0, y -3.25.
		player.transform.position = new Vector3(0, -3.25f, 0);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		Art(Obj("Sprite", player.transform), "char0");
		Art(Obj("SpriteShade", player.transform), "char0");
		GameObject particles = Obj("PlayerParticle", player.transform);
		PlayerParticle playerParticle = particles.AddComponent<PlayerParticle>();
		Fill(playerParticle);
		particles.SetActive(false);
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.playerParticle = playerParticle;
		// The obstacle row is a hidden template.
		movement.obs = ObstacleTemplate();
		movement.bullet = Obj("Bullet", Obj("Bullets").transform);
		movement.bullet.AddComponent<Rigidbody2D>();
		Art(movement.bullet, "bullet");
		// The bullet is a hidden template under its own Bullets parent, not under the player.
		movement.bullet.SetActive(false);
		movement.shield = Obj("Shield", player.transform);
		Art(Obj("Pulse", movement.shield.transform), "shield");
		movement.shield.SetActive(false);
		movement.starUI = starUI;
		Transform effects = Obj("Effects").transform;
		// The burst particle sits two levels down, BrokenBurst under Effects, and is set before
		// Fill so Fill does not replace it.
		movement.brokenParticle = Obj("BrokenParticle", Obj("BrokenBurst", effects).transform).AddComponent<ParticleSystem>();
		Fill(movement, effects);

		PlayerTrail trail = Obj("Trail").AddComponent<PlayerTrail>();
		trail.player = player;
		// The trail's template copy is hidden and wears the same char0 sprite as the player.
		trail.trailPrefab = Obj("TrailCopy", trail.transform);
		Art(trail.trailPrefab, "char0");
		trail.trailPrefab.SetActive(false);
	}

	/// <summary>
	/// The row template: children 0 and 1 are the bars, 2 to 4 the broken pieces, then the star,
	/// the ammo and the shield.
	/// </summary>
	static GameObject ObstacleTemplate()
	{
		// These three arrays are read by the same index i, so they must keep one length and one
		// order; index 5 is star, 6 ammo, 7 shield.
		string[] names = { "1", "2", "3", "4", "5", "star", "ammo", "shield" };
		// Host's enter and exit commands pick their target by these tags; while the row stays
		// inactive, the fallback to the first tagged object finds these children.
		string[] tags = { "Obstacle", "Obstacle", "BrokenObstacle", "BrokenObstacle", "BrokenObstacle", "Star", "Ammo", "Shield" };
		string[] art = { "6", "7", "8", "9", "10", "star", "ammo", "shield" };
		GameObject row = Obj("Obstacle", Obj("Obstacles").transform, "ScoreCollider");
		row.AddComponent<BoxCollider2D>();
		Obstacle obstacle = row.AddComponent<Obstacle>();
		GameObject[] children = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) {
			children[i] = Obj(names[i], row.transform, tags[i]);
			Art(children[i], art[i]);
			// Every child gets a trigger collider, so contacts arrive as trigger messages rather
			// than collisions.
			children[i].AddComponent<BoxCollider2D>().isTrigger = true;
			// Only the two bars, i = 0 and 1, get an Edge child.
			if (i < 2) Art(Obj("Edge", children[i].transform), "edge");
		}
		obstacle.star = children[5];
		obstacle.ammo = children[6];
		obstacle.shield = children[7];
		// One slot per child, 8 in all, every one 0 at the start.
		obstacle.posArray = new int[names.Length];
		row.SetActive(false);
		return row;
	}

	static void Purchase()
	{
		Transform ui = Obj("Canvas").transform;
		GameObject balance = Obj("Balance", ui);
		balance.AddComponent<Animation>();
		balance.AddComponent<ShakeAnim>().isScale = true;
		PurchasePage page = Obj("PurchasePage", ui).AddComponent<PurchasePage>();
		page.UIStarBalance = Label("StarBalance", balance.transform);
		page.UIStarShadow = Label("StarShadow", balance.transform);
		page.UIStarShadow.gameObject.SetActive(false);
		// Built with a RectTransform so that RectSnap and the anchored positions below have one to
		// work on.
		page.purchaseCharHolder = Obj("Characters", ui, null, true);
		page.purchaseCharHolder.AddComponent<RectSnap>();
		page.arrow = Obj("Arrow", ui);
		Image backdrop = Obj("Backdrop", ui).AddComponent<Image>();
		GameObject[] items = new GameObject[29];
		for (int i = 0; i < items.Length; i++) {
			items[i] = Obj("char" + i, page.purchaseCharHolder.transform, null, true);
			// Items sit 300 units apart along x: char0 at 0, char3 at 900 and char28 at 8400.
			items[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 300, 0);
			PlayerInfo info = items[i].AddComponent<PlayerInfo>();
			info.index = i;
			info.myType = PType.PLAYER;
			info.backdrop = backdrop;
			info.itemImage = Obj("ItemImage", items[i].transform);
			info.itemImage.AddComponent<Image>();
			info.price = Obj("Price", items[i].transform);
			info.price.AddComponent<Text>();
			info.adUnlock = Obj("AdUnlock", items[i].transform);
			info.adUnlock.SetActive(false);
			// Each item's shade steps by 7 per index: for i = 28 the component is 20 + 196 = 216,
			// still within 0..255.
			info.bgColor = Colors.RGB(20 + i * 7, 60, 90);
			info.levelColor = Colors.RGB(200, 20 + i * 7, 60);
			info.barColor = Colors.RGB(90, 60, 20 + i * 7);
			Fill(info);
			items[i].AddComponent<BGColorInfo>().colors = new[] { info.bgColor, info.levelColor };
			items[i].AddComponent<ObsColorInfo>().obsColors = new[] { info.barColor, info.levelColor };
		}
		Obj("PlayerPurchaseManager").AddComponent<PlayerPurchaseManager>().purchasableItems = items;
		Fill(Obj("Buttons", ui).AddComponent<Buttons>());
	}

	static void StatScene()
	{
		Transform ui = Obj("Canvas").transform;
		Fill(Obj("StatPage", ui).AddComponent<StatPage>());
		Fill(Obj("Buttons", ui).AddComponent<Buttons>());
	}

	static void Wheel()
	{
		Transform ui = Obj("Canvas").transform;
		Fill(Obj("IncentiveWheel", ui).AddComponent<IncentiveWheel>());
		GameObject wheel = Obj("Wheel");
		wheel.AddComponent<Rigidbody2D>();
		wheel.AddComponent<RotateFortuneWheel>();
		Fill(Obj("Buttons", ui).AddComponent<Buttons>());
	}

	static void Level()
	{
		Transform ui = Obj("Canvas").transform;
		ScrollRectSnap snap = Obj("Levels", ui).AddComponent<ScrollRectSnap>();
		snap.itemView = Obj("Panel", snap.transform, null, true);
		for (int i = 0; i < 3; i++) {
			// Three cells at x 0, 300 and 600, tagged PurchasableItem; their 300 spacing matches
			// xPadding below.
			GameObject cell = Obj("Level" + i, snap.itemView.transform, "PurchasableItem", true);
			cell.GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 300, 0);
		}
		snap.center = Obj("Center", snap.transform, null, true).GetComponent<RectTransform>();
		snap.xPadding = 300;
		snap.dot = Obj("Dot", snap.transform);
		Obj("Image", snap.dot.transform).AddComponent<Image>();
		Fill(snap);
		Fill(Obj("Buttons", ui).AddComponent<Buttons>());
	}

	static GameObject Obj(string name, Transform parent = null, string tag = null, bool rect = false)
	{
		// With rect true the object gets a RectTransform from the start, which UI layout code and
		// anchoredPosition need.
		GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		// The tag is set only when one is given, so other objects keep Unity's default tag.
		if (tag != null) go.tag = tag;
		return go;
	}

	static Text Label(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<Text>();
	}

	static void Art(GameObject go, string art)
	{
		go.AddComponent<SpriteRenderer>().sprite = Blank(art);
	}

	static Sprite Blank(string name)
	{
		// A 4 by 4 texture with its pivot at the centre; only the sprite's name tells one blank
		// from another.
		Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	static Sprite[] Blanks(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		// Names run name0 up to name(count - 1), so Blanks("bg", 3) gives bg0, bg1 and bg2.
		for (int i = 0; i < count; i++) sprites[i] = Blank(name + i);
		return sprites;
	}

	static MyAnimation Frames(int character)
	{
		// The frames are named after the character, so Frames(16) gives char16_frame0 to
		// char16_frame2.
		return new MyAnimation { index = character, duration = 0.1f, sprites = Blanks("char" + character + "_frame", 3) };
	}

	/// <summary>
	/// Fills every empty GameObject, component and sprite field of the script with a new child
	/// object (under the given parent, else under the script's own object).
	/// </summary>
	static void Fill(Component script, Transform parent = null)
	{
		// Only public instance fields are visited, so private fields are never filled.
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			// A field that already holds an object Unity still treats as alive is skipped; null
			// and destroyed objects both count as empty and get replaced.
			if (field.GetValue(script) is UnityEngine.Object set && set) continue;
			Type type = field.FieldType;
			// Each field gets its own new child object, named after the field.
			Transform under = parent ?? script.transform;
			if (type == typeof(GameObject)) {
				field.SetValue(script, Obj(field.Name, under));
			} else if (type == typeof(RectTransform)) {
				field.SetValue(script, Obj(field.Name, under, null, true).GetComponent<RectTransform>());
			} else if (typeof(Component).IsAssignableFrom(type)) {
				// Any other component type, Text for example, is added to a new child object.
				field.SetValue(script, Obj(field.Name, under).AddComponent(type));
			} else if (type == typeof(Sprite)) {
				// Fields of other types, such as colours, numbers and arrays, are left as they
				// are.
				field.SetValue(script, Blank(field.Name));
			}
		}
	}
}
