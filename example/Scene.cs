/*
 * Builds the whole scene in code under one inactive root, adding each component and wiring its
 * public fields, then activates the root so the stub engine sends Awake and OnEnable to everything
 * in one pass. Prefabs sit under a holder that stays inactive, so they never wake and
 * FindObjectsOfType never finds them; their clones go under active parents. Build first clears the
 * stub engine, so each call starts from an empty world at time 0. Wait and Shown are the helpers
 * Program uses to advance time and to read which state objects a component shows.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the game's scene file and prefabs hold, public fields wired as the Inspector would,
/// then activates it. The managers are reached through their instance.
/// </summary>
public class Scene {

	public SmartCamera smartCamera;
	public Transform player;
	public Transform canvas;
	public ContainerBusterButtons busterBar;
	public GameOverMenu gameOver;
	public ButtonVideoReward videoReward;
	public DebugGameObject debugObject;
	public DiamondsGiftButton gift;
	public DropCoinsMenu dropCoins;
	public PanelUnlockItem unlockPanel;
	public PlusCoinsInGame prefabPlusCoins;
	public ShopWeaponCell weaponCell;
	public ShopHelmetCell helmetCell;
	public ShopBusterCell busterCell;
	public MovePlatform platform;
	public Spear spear;
	public MoveEnemy enemy;
	public RegisterShadow shadowOwner;
	public WeaponInfo[] weapons;
	public HelmetInfo[] helmets;

	/// <summary>
	/// isDebug is set on BaseMenu before activation, so every component that wakes already sees it.
	/// </summary>
	public static Scene Build(bool isDebug = false) {
		Engine.Clear ();
		Scene s = new Scene ();
		GameObject root = new GameObject ("Scene");
		// The root stays inactive until the end, so no Awake runs while fields are only partly
		// wired.
		root.SetActive (false);
		// Prefabs wait under an inactive holder; their clones go under active parents.
		Transform prefabs = Make ("Prefabs", root.transform).transform;
		prefabs.gameObject.SetActive (false);
		Sprite blank = new Sprite ();

		// Managers is the first active child of the root, so on activation its Awake calls set
		// every static instance before the later children wake.
		GameObject managers = Make ("Managers", root.transform);
		GamePlayManager gamePlay = managers.AddComponent<GamePlayManager> ();
		managers.AddComponent<ScoresManager> ();
		// The run starts with 250 coins, the amount the shop jobs spend from.
		managers.AddComponent<CoinsManager> ().countCoins = 250;
		SkinsManager skins = managers.AddComponent<SkinsManager> ();
		BaseMenu menu = managers.AddComponent<BaseMenu> ();
		menu.isDebug = isDebug;
		TimerGiftManager giftTimer = managers.AddComponent<TimerGiftManager> ();
		ShadowsManager shadows = managers.AddComponent<ShadowsManager> ();
		managers.AddComponent<AdmobManager> ();

		s.player = Make ("Player", root.transform).transform;
		s.player.position = new Vector3 (2, 0, 0);
		gamePlay.ragdollPlayer = s.player.gameObject.AddComponent<Ragdoll> ();

		BaseBuster prefabBuster = Make ("Buster", prefabs).AddComponent<BaseBuster> ();
		prefabBuster.duration = 3;
		// All three busters share one prefab. Bomb is closed and, since its priceType keeps the
		// enum default Coins, it can be bought for 300.
		skins.busters.Add (new BusterInfo { name = "magnet", title = "Magnet", description = "Pulls coins", iconSprite = blank, isOpen = true, prefab = prefabBuster, reloadingTime = 3 });
		skins.busters.Add (new BusterInfo { name = "bomb", title = "Bomb", description = "Clears the way", iconSprite = blank, price = 300, prefab = prefabBuster, reloadingTime = 5 });
		skins.busters.Add (new BusterInfo { name = "shield", title = "Shield", description = "Takes one hit", iconSprite = blank, isOpen = true, prefab = prefabBuster, reloadingTime = 5 });
		// Only Axe has a coin price. Hammer, Bow and Viking are priced in best score, hearts or
		// head hits, which TryPay never pays.
		s.weapons = new WeaponInfo[] {
			new WeaponInfo { name = "sword", title = "Sword", description = "Sharp", iconSprite = blank, isOpen = true },
			new WeaponInfo { name = "axe", title = "Axe", description = "Heavy", iconSprite = blank, priceType = PriceType.Coins, price = 200 },
			new WeaponInfo { name = "hammer", title = "Hammer", description = "Best score {0}/{1}", iconSprite = blank, priceType = PriceType.BestScore, price = 100 },
			new WeaponInfo { name = "bow", title = "Bow", description = "Hearts {0}/{1}", iconSprite = blank, priceType = PriceType.Hearts, price = 30 },
		};
		s.helmets = new HelmetInfo[] {
			new HelmetInfo { name = "cap", title = "Cap", description = "Light", iconSprite = blank, isOpen = true },
			new HelmetInfo { name = "knight", title = "Knight", description = "Strong", iconSprite = blank, priceType = PriceType.Coins, price = 400 },
			new HelmetInfo { name = "viking", title = "Viking", description = "Head hits {0}/{1}", iconSprite = blank, priceType = PriceType.HeadHits, price = 50 },
		};
		// Selections are stored by name, in the same form EquipSkinWeapon and EquipSkinHelmet
		// write.
		skins.selectedWeapon = "sword";
		skins.selectedHelmet = "cap";

		GameObject cameraObject = Make ("Main Camera", root.transform);
		cameraObject.transform.position = new Vector3 (0, 0, -10);
		cameraObject.AddComponent<Camera> ();
		s.smartCamera = cameraObject.AddComponent<SmartCamera> ();
		s.smartCamera.target = s.player;
		s.smartCamera.anchor = Make ("Anchor", root.transform).transform;
		s.smartCamera.anchor.position = new Vector3 (-12, -6, 0);
		s.smartCamera.leftBot = Make ("LeftBot", root.transform).transform;
		s.smartCamera.leftTop = Make ("LeftTop", root.transform).transform;
		s.smartCamera.rightBot = Make ("RightBot", root.transform).transform;
		s.smartCamera.rightTop = Make ("RightTop", root.transform).transform;

		// Passing ui as true gives the canvas a RectTransform, as Ui does for every UI object.
		Transform canvas = s.canvas = Make ("Canvas", root.transform, true).transform;
		// Made under the inactive holder, so this button never wakes itself; it is handed to the
		// bar below as the prefab.
		ButtonBuster prefabButton = Ui<ButtonBuster> ("ButtonBuster", prefabs);
		prefabButton.gameObject.AddComponent<Animator> ();
		// This alpha of 1 is the full background value the buster job reads back.
		prefabButton.imageBkg.color = new Color (0.2f, 0.6f, 1, 1);
		s.busterBar = Ui<ContainerBusterButtons> ("BusterBar", canvas);
		s.busterBar.prefabButtonBuster = prefabButton;
		s.gameOver = Ui<GameOverMenu> ("GameOverMenu", canvas);
		// Inactive from the start, so GameOverMenu wakes only when Program activates it.
		s.gameOver.gameObject.SetActive (false);
		menu.gameOverMenu = s.gameOver;
		s.videoReward = Ui<ButtonVideoReward> ("ButtonVideoReward", canvas);
		s.debugObject = Ui<DebugGameObject> ("DebugPanel", canvas);
		s.gift = Ui<DiamondsGiftButton> ("GiftButton", canvas);
		giftTimer.giftButton = s.gift;
		s.dropCoins = Ui<DropCoinsMenu> ("DropCoinsMenu", canvas);
		s.dropCoins.prefabDropCoin = Ui<DropCoin> ("DropCoin", prefabs).GetComponent<RectTransform> ();
		menu.dropCoinsMenu = s.dropCoins;
		s.unlockPanel = Ui<PanelUnlockItem> ("PanelUnlockItem", canvas);
		s.unlockPanel.gameObject.AddComponent<Animator> ();
		s.prefabPlusCoins = Ui<PlusCoinsInGame> ("PlusCoins", prefabs);
		s.weaponCell = Ui<ShopWeaponCell> ("ShopWeaponCell", canvas);
		s.helmetCell = Ui<ShopHelmetCell> ("ShopHelmetCell", canvas);
		s.busterCell = Ui<ShopBusterCell> ("ShopBusterCell", canvas);

		s.platform = Make ("Platform", root.transform).AddComponent<MovePlatform> ();
		s.platform.trailHorizontal = Make ("TrailHorizontal", s.platform.transform).AddComponent<TrailRenderer> ();
		s.platform.trailVertical = Make ("TrailVertical", s.platform.transform).AddComponent<TrailRenderer> ();
		s.spear = Make ("Spear", root.transform).AddComponent<Spear> ();
		GameObject enemy = Make ("Enemy", root.transform);
		enemy.AddComponent<Animator> ();
		s.enemy = enemy.AddComponent<MoveEnemy> ();
		s.shadowOwner = enemy.AddComponent<RegisterShadow> ();
		// The enemy is its own only target, so exactly one shadow follows it.
		s.shadowOwner.targets = new Transform[] { enemy.transform };
		s.shadowOwner.koefScaleY = 0.5f;
		// Named Shadow. Clones keep that name in the stub engine, and Program's Shadow lookup
		// depends on it.
		shadows.prefabShadow = Make ("Shadow", prefabs).transform;
		shadows.groundY = -6;

		// A single Activate pass wakes the tree depth first, in the order the children were added.
		root.SetActive (true);
		// The game hands the platform the spears stuck in it, and each shop cell its item.
		s.platform.AddedConnectedSpear (s.spear);
		s.weaponCell.RefreshData (s.weapons [0]);
		s.helmetCell.RefreshData (s.helmets [0]);
		s.busterCell.RefreshData (skins.busters [0]);
		return s;
	}

	// Runs the frames of the given seconds, 0.1 s each.
	public static void Wait(float seconds) {
		// The frame count is seconds / 0.1, rounded: 2.2 gives 22 frames and 1 gives 10, while
		// anything under 0.05 gives none.
		for (int i = 0; i < System.Math.Round (seconds / 0.1f); i++) {
			Engine.Step (0.1f);
		}
	}

	// The names of a component's state objects that show, such as "goBuy".
	public static string Shown(Component component) {
		// Only public fields typed GameObject are checked, and a null one would throw. The result
		// is an empty string when none of them shows.
		return string.Join (",", component.GetType ().GetFields ()
			.Where (f => f.FieldType == typeof(GameObject) && ((GameObject)f.GetValue (component)).activeSelf).Select (f => f.Name));
	}

	static GameObject Make(string name, Transform parent, bool ui = false) {
		GameObject go = new GameObject (name);
		if (ui) {
			go.AddComponent<RectTransform> ();
		}
		// Parenting comes after the RectTransform swap; parenting first would leave the discarded
		// Transform in the parent's children list.
		go.transform.parent = parent;
		return go;
	}

	// A UI object with T, and a child for each public GameObject, Image and Text field of T.
	static T Ui<T>(string name, Transform parent) where T : Component, new() {
		T component = Make (name, parent, true).AddComponent<T> ();
		// GetFields sees public fields only, and the match is on the exact field type, so a field
		// whose type is a subclass of Image or Text gets no child.
		foreach (FieldInfo f in typeof(T).GetFields ()) {
			if (f.FieldType == typeof(GameObject)) {
				f.SetValue (component, Make (f.Name, component.transform, true));
			} else if (f.FieldType == typeof(Image) || f.FieldType == typeof(Text)) {
				GameObject child = Make (f.Name, component.transform, true);
				// AddComponent is generic, so the field's runtime type is passed through
				// MakeGenericMethod.
				f.SetValue (component, typeof(GameObject).GetMethod ("AddComponent").MakeGenericMethod (f.FieldType).Invoke (child, null));
			}
		}
		return component;
	}
}
