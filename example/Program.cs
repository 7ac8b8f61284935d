/*
 * Runs one fixed script against the scene that Scene.Build makes. Between actions it advances
 * simulated time with Scene.Wait and prints what it can read back. Each job starts from whatever
 * the earlier jobs left behind, such as coins spent, the gift timer, the rewarded video already
 * used and objects destroyed, so the jobs must stay in this order. Job and Say only print. Coins,
 * Shadow, Cell and View turn parts of the scene into one line of text.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// The start: builds the scene, runs it frame by frame and plays each job once as a player and the
// game would, printing what changes.
public static class Program {

	/// <summary>
	/// Set once at the start of Main and read by View, which has no other route to the camera.
	/// </summary>
	static Scene s;

	static void Main() {
		s = Scene.Build ();
		// One 0.1 s frame lets the stub engine send Start to every behaviour before the first job
		// reads anything.
		Scene.Wait (0.1f);

		Job ("Buster bar: a button per open buster");
		Scene.Wait (2.2f);
		// Buttons left under the inactive prefab holder are not returned, because
		// FindObjectsOfType keeps only objects that are active in the hierarchy.
		ButtonBuster[] buttons = Object.FindObjectsOfType<ButtonBuster> ();
		foreach (ButtonBuster b in buttons) {
			Say (b.GetComponent<RectTransform> ().anchoredPosition);
		}

		Job ("Buster button: click, reload, whole again");
		// Both clicks happen before any frame runs, so the count printed next shows what a click
		// does while the button is reloading.
		buttons [0].Click ();
		buttons [0].Click ();
		BaseBuster[] busters = Object.FindObjectsOfType<BaseBuster> ();
		// busters[0] needs at least one buster to exist, or indexing the empty array throws.
		Say (busters.Length + " buster after two clicks, on " + busters [0].transform.parent.gameObject.name + " at " + busters [0].transform.localPosition + ", icon alpha " + buttons [0].imageIcon.color.a);
		Scene.Wait (1);
		Say ("timer " + buttons [0].textTimer.text + ", alpha " + buttons [0].imageBkg.color.a);
		// With the 1 s before it, this makes 3.1 s since the clicks, just past the 3 s duration
		// Scene gives the buster prefab.
		Scene.Wait (2.1f);
		Say ("timer shown " + buttons [0].textTimer.gameObject.activeSelf + ", alpha " + buttons [0].imageBkg.color.a);

		Job ("Rewarded-video button");
		Say (Scene.Shown (s.videoReward));

		Job ("Debug-only object");
		Say ("debug panel shown: " + s.debugObject.gameObject.activeSelf);

		Job ("Gift");
		Say (s.gift.timerForGiftText.text + " " + Scene.Shown (s.gift) + ", coins " + CoinsManager.instance.countCoins);
		s.gift.ClickGift ();
		Say (s.gift.timerForGiftText.text + " " + Scene.Shown (s.gift) + ", coins " + CoinsManager.instance.countCoins);
		// The coin count printed next shows whether this second, immediate click paid out
		// anything.
		s.gift.ClickGift ();
		Say ("clicked while not due: coins " + CoinsManager.instance.countCoins);

		Job ("Falling coins");
		Say (Coins () + " coins falling");
		Scene.Wait (4);
		Say (Coins () + " coins after 4 s");
		s.dropCoins.AddedCoins (0);
		Scene.Wait (0.1f);
		Say (Coins () + " coins after AddedCoins(0)");

		Job ("Game over");
		GamePlayManager.instance.score = 120;
		// Activated before Refresh so that its components have already had Awake and OnEnable from
		// the stub engine.
		s.gameOver.gameObject.SetActive (true);
		s.gameOver.Refresh ();
		s.gameOver.AfterShowGameOverMenu ();
		Say (s.gameOver.textScore.text + ", " + s.gameOver.textBestScore.text + ", " + Scene.Shown (s.gameOver));
		// The ad stub holds a single rewarded video, loaded from the start and used up by the
		// first show, so the second click meets an empty stub.
		s.gameOver.ClickRewardedVideo ();
		s.gameOver.ClickRewardedVideo ();
		Say (Scene.Shown (s.gameOver));
		s.gameOver.ClickRateGame ();
		s.gameOver.ClickFacebook ();
		s.gameOver.ClickRestart ();
		Say ("menu shown " + s.gameOver.gameObject.activeSelf + ", score " + GamePlayManager.instance.GetScore ());
		// Turning the object off and on makes the stub send OnEnable again, so the button's
		// OnEnable logic runs after the video has been used.
		s.videoReward.gameObject.SetActive (false);
		s.videoReward.gameObject.SetActive (true);
		Say ("rewarded-video button after the video: " + Scene.Shown (s.videoReward));

		Job ("Enemy and its shadow");
		s.enemy.MoveTo (new Vector3 (0, -5, 0), new Vector3 (4, -5, 0));
		Scene.Wait (0.4f);
		Say ("enemy " + s.enemy.transform.position + ", shadow " + Shadow ().position + ", RegisterShadow enabled " + s.shadowOwner.enabled);
		Scene.Wait (1);
		Say ("enemy " + s.enemy.transform.position + ", shadow " + Shadow ().position);

		Job ("Platform");
		s.platform.MoveTo (Vector3.zero, new Vector3 (5, 0, 0), true);
		Say ("trails: horizontal " + s.platform.trailHorizontal.gameObject.activeSelf + ", vertical " + s.platform.trailVertical.gameObject.activeSelf);
		Scene.Wait (1.1f);
		Say ("at " + s.platform.transform.position + ", trails " + s.platform.trailHorizontal.gameObject.activeSelf + " " + s.platform.trailVertical.gameObject.activeSelf);
		s.platform.MoveAndRemoveWithDelay (1);
		Scene.Wait (2);
		Say ("rising: " + s.platform.transform.position + ", vertical trail " + s.platform.trailVertical.gameObject.activeSelf);
		Scene.Wait (3.1f);
		// These casts use Object's bool conversion, which gives false once the stub has destroyed
		// the object.
		Say ("platform there " + (bool)s.platform + ", spear there " + (bool)s.spear);

		Job ("Unlock panel");
		s.unlockPanel.UnlockItem (s.weapons [2]);
		Say ("weapon icon " + s.unlockPanel.imageIconWeapon.gameObject.activeSelf + ": " + s.unlockPanel.textDescription.text);
		s.unlockPanel.UnlockItem (s.helmets [0]);
		Say ("helmet icon " + s.unlockPanel.imageIconHelmet.gameObject.activeSelf + ": " + s.unlockPanel.textDescription.text);
		// The press reaches Input.GetKeyDown only during the next frame, which the Wait below
		// provides.
		Engine.Press (KeyCode.M);
		Scene.Wait (0.1f);

		Job ("Plus-coins popup");
		// The prefab is inactive only through its holder; its own activeSelf is true, so the clone
		// wakes as soon as it sits under the active canvas.
		PlusCoinsInGame popup = Object.Instantiate (s.prefabPlusCoins, s.canvas);
		popup.SetValue (10);
		Say (popup.textCoins.text);
		Scene.Wait (1.6f);
		Say ("popup there " + (bool)popup);

		Job ("Weapon shop cell");
		// A single cell is refreshed with each item in turn, so each printed line describes only
		// the item just set.
		foreach (WeaponInfo info in s.weapons) {
			s.weaponCell.RefreshData (info);
			Say (info.title + ": " + s.weaponCell.textDescription.text + " " + Cell (s.weaponCell));
		}
		s.weaponCell.RefreshData (s.weapons [1]);
		// Axe costs 200 of the 250 starting coins; the second click then acts on the same item,
		// which is now open.
		s.weaponCell.ClickBuyEquip ();
		Say ("bought Axe: " + Cell (s.weaponCell));
		s.weaponCell.ClickBuyEquip ();
		Say ("equipped Axe: " + Cell (s.weaponCell));

		Job ("Helmet shop cell");
		foreach (HelmetInfo info in s.helmets) {
			s.helmetCell.RefreshData (info);
			Say (info.title + ": " + s.helmetCell.textDescription.text + " " + Cell (s.helmetCell));
		}
		// Adds 700, which covers the Knight's price of 400 whatever the earlier purchases left.
		CoinsManager.instance.IncCoins (700);
		s.helmetCell.RefreshData (s.helmets [1]);
		Say ("with more coins: " + Cell (s.helmetCell));
		s.helmetCell.ClickBuyEquip ();
		s.helmetCell.ClickBuyEquip ();
		Say ("bought and equipped Knight: " + Cell (s.helmetCell));

		Job ("Buster shop cell");
		foreach (BusterInfo info in SkinsManager.instance.busters) {
			s.busterCell.RefreshData (info);
			Say (info.title + ": " + Cell (s.busterCell));
		}
		s.busterCell.RefreshData (SkinsManager.instance.busters [1]);
		s.busterCell.ClickBuyEquip ();
		Say ("bought Bomb: " + Cell (s.busterCell));

		Job ("Camera");
		Say ("start: " + View ());
		// The method groups become delegates, so move.Method.Name prints ToShop, ToPlay and
		// ToMain.
		foreach (Action move in new Action[] { s.smartCamera.ToShop, s.smartCamera.ToPlay, s.smartCamera.ToMain }) {
			move ();
			// Each move gets six 0.1 s frames.
			Scene.Wait (0.6f);
			Say (move.Method.Name + ": " + View ());
		}
	}

	static void Job(string title) {
		Say ("\n== " + title);
	}

	static void Say(object text) {
		Console.WriteLine (text);
	}

	static int Coins() {
		// Only DropCoin components on active objects are counted, so the prefab under the inactive
		// holder never adds to the total.
		return Object.FindObjectsOfType<DropCoin> ().Length;
	}

	static Transform Shadow() {
		// Single throws unless exactly one active object is named Shadow. Clones keep the prefab's
		// name in the stub, and the prefab itself sits under the inactive holder, so only the
		// clone counts.
		return Object.FindObjectsOfType<Transform> ().Single (t => t.gameObject.name == "Shadow");
	}

	static string Cell(dynamic cell) {
		// dynamic lets the three shop cell types share this helper, since no common base is shown.
		// The fields are resolved at runtime and a missing one throws. The price comes from
		// textPrice1 when goBuy shows, otherwise from textPrice2 when goNotMoney shows, and is
		// otherwise empty.
		string price = cell.goBuy.activeSelf ? " " + cell.textPrice1.text : cell.goNotMoney.activeSelf ? " " + cell.textPrice2.text : "";
		return "[" + Scene.Shown (cell) + price + "] coins " + CoinsManager.instance.countCoins;
	}

	static string View() {
		GamePlayManager g = GamePlayManager.instance;
		// Prints the camera's size and position, the borders GamePlayManager holds (to two
		// decimals) and the leftBot corner, so each camera move can be compared with the start.
		return $"size {s.smartCamera.GetComponent<Camera> ().orthographicSize}, camera at {s.smartCamera.transform.position}, borders {g.leftBorder:F2} {g.rightBorder:F2} {g.topBorder:F2} {g.bottomBorder:F2}, leftBot {s.smartCamera.leftBot.position}";
	}
}
