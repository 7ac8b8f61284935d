/*
 * Drives the scene through its jobs, one fresh scene per test. Each test builds the scene with
 * Scene.Build and advances time with Scene.Wait or Engine.Step. It clicks buttons and sets manager
 * singletons directly, then asserts on text fields, colours, transforms and the state name that
 * Scene.Shown returns. Printed captures console output during an action by swapping Console.Out,
 * and Count tallies a marker in that capture. Together they let a test check that a show, an ad or
 * a leaderboard report happened exactly once.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job, through the example's scene.
public class JobTests {

	// What the stand-ins print while the action runs.
	public static string Printed(Action action) {
		// Keep the current writer so the finally block can restore it even if the action throws;
		// otherwise every later line of the test run would keep landing in this capture.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		// Read after restoring, so the returned text holds only what the action itself printed.
		return printed.ToString ();
	}

	/// <summary>
	/// Splitting yields one more piece than there are matches: "a x b x" split on "x" gives three
	/// pieces, so two. Overlapping matches count once, and text without the marker gives zero.
	/// </summary>
	public static int Count(string text, string part) {
		return text.Split (part).Length - 1;
	}

	[Fact]
	public void BusterBarHasAButtonPerOpenBusterShownInTurn() {
		// The first 0.1 s step lets the scene start before the buttons are looked up; the two
		// expected positions are 195 apart in x.
		Scene.Build ();
		Engine.Step (0.1f);
		ButtonBuster[] buttons = Object.FindObjectsOfType<ButtonBuster> ();
		Assert.Equal (new[] { "(-120.00, 90.00)", "(-315.00, 90.00)" }, buttons.Select (b => b.GetComponent<RectTransform> ().anchoredPosition.ToString ()));
		// The 2.05 s step must print exactly one show and the following 0.1 s exactly one more, so
		// the buttons appear one after another rather than together.
		Assert.Equal (1, Count (Printed (() => Engine.Step (2.05f)), "ButtonBuster: show"));
		Assert.Equal (1, Count (Printed (() => Engine.Step (0.1f)), "ButtonBuster: show"));
	}

	[Fact]
	public void BusterButtonPutsTheBusterOnThePlayerAndReloads() {
		Scene s = Scene.Build ();
		Scene.Wait (2.3f);
		ButtonBuster button = Object.FindObjectsOfType<ButtonBuster> () [0];
		// The second click comes while the button reloads, so a single buster must exist
		// afterwards, parented to the player at its local origin.
		button.Click ();
		button.Click ();
		BaseBuster buster = Object.FindObjectsOfType<BaseBuster> ().Single ();
		Assert.Same (s.player, buster.transform.parent);
		Assert.Equal (Vector3.zero, buster.transform.localPosition);
		Assert.Equal (0.3f, button.imageIcon.color.a);
		// At 1.5 s into the reload the timer reads 1 and the background is dimmed. After another
		// 1.6 s, 3.1 s in all, the timer is hidden and the background is back at full alpha with a
		// green of 0.6.
		Scene.Wait (1.5f);
		Assert.Equal ("1", button.textTimer.text);
		Assert.Equal (0.3f, button.imageBkg.color.a);
		Scene.Wait (1.6f);
		Assert.False (button.textTimer.gameObject.activeSelf);
		Assert.Equal (1f, button.imageBkg.color.a);
		Assert.Equal (0.6f, button.imageBkg.color.g);
		// The buster's effect has run its 3 s.
		Assert.False (buster);
	}

	[Fact]
	public void VideoRewardButtonFollowsTheAdNetworkEachTimeItShows() {
		Scene s = Scene.Build ();
		Assert.Equal ("goActive", Scene.Shown (s.videoReward));
		AdmobManager.instance.ShowVideoRewarded ();
		// Disabling and re-enabling the object is what makes it show goPassive here; the test
		// expects the state to be read again on enabling, not at the moment the video is shown.
		s.videoReward.gameObject.SetActive (false);
		s.videoReward.gameObject.SetActive (true);
		Assert.Equal ("goPassive", Scene.Shown (s.videoReward));
	}

	[Fact]
	public void DebugObjectShowsOnlyInDebugMode() {
		// Each setting builds its own scene, so the first pass cannot leave the debug object
		// active for the second.
		foreach (bool isDebug in new[] { false, true }) {
			Scene s = Scene.Build (isDebug);
			Scene.Wait (0.1f);
			Assert.Equal (isDebug, s.debugObject.gameObject.activeSelf);
		}
	}

	[Fact]
	public void GiftGivesCoinsOnlyWhenDue() {
		Scene s = Scene.Build ();
		Scene.Wait (0.1f);
		// In a fresh scene the gift is due at once, so its timer reads zero and the available
		// state shows.
		Assert.Equal ("00:00:00", s.gift.timerForGiftText.text);
		Assert.Equal ("goAvailable", Scene.Shown (s.gift));
		s.gift.ClickGift ();
		// Claiming adds 300 coins, drops 70 coins on screen and starts a countdown just under six
		// hours.
		Assert.Equal (300, CoinsManager.instance.countCoins);
		Assert.Equal (70, Object.FindObjectsOfType<DropCoin> ().Length);
		Assert.StartsWith ("05:59:", s.gift.timerForGiftText.text);
		Assert.Equal ("goNotAvailable", Scene.Shown (s.gift));
		// A click during the countdown must change neither the coin count nor the number of
		// dropped coins.
		s.gift.ClickGift ();
		Assert.Equal (300, CoinsManager.instance.countCoins);
		Assert.Equal (70, Object.FindObjectsOfType<DropCoin> ().Length);
	}

	[Fact]
	public void FallingCoinsFallSpinAndGo() {
		Scene s = Scene.Build ();
		// Zero coins must spawn nothing.
		s.dropCoins.AddedCoins (0);
		Assert.Empty (Object.FindObjectsOfType<DropCoin> ());
		s.dropCoins.AddedCoins (3);
		RectTransform coin = Object.FindObjectsOfType<DropCoin> () [0].GetComponent<RectTransform> ();
		Vector2 start = coin.anchoredPosition;
		// The first coin starts between 200 and 999 in y; 0.2 s later it must have dropped more
		// than 100 units and turned about z.
		Assert.InRange (start.y, 200, 999);
		Scene.Wait (0.2f);
		Assert.True (coin.anchoredPosition.y < start.y - 100);
		Assert.True (coin.localEulerAngles.z > 0);
		// Four more seconds remove every dropped coin.
		Scene.Wait (4);
		Assert.Empty (Object.FindObjectsOfType<DropCoin> ());
	}

	[Fact]
	public void GameOverSubmitsShowsAndRestarts() {
		Scene s = Scene.Build ();
		// Refresh reports the score of 120 to the best_score board and shows 120 as both the score
		// and the best.
		GamePlayManager.instance.score = 120;
		s.gameOver.gameObject.SetActive (true);
		Assert.Contains ("[leaderboard] best_score: 120", Printed (s.gameOver.Refresh));
		Assert.Equal ("SCORE: 120", s.gameOver.textScore.text);
		Assert.Equal ("BESTSCORE: 120", s.gameOver.textBestScore.text);
		Assert.Equal ("buttonRewardActive", Scene.Shown (s.gameOver));
		Assert.Contains ("[ad] fullscreen ad", Printed (s.gameOver.AfterShowGameOverMenu));
		// Two clicks must print one rewarded-video marker, after which the reward button shows as
		// passive.
		Assert.Equal (1, Count (Printed (() => { s.gameOver.ClickRewardedVideo (); s.gameOver.ClickRewardedVideo (); }), "[ad] rewarded video"));
		Assert.Equal ("buttonRewardPassive", Scene.Shown (s.gameOver));
		// Rate and Facebook each open one http link.
		Assert.Equal (2, Count (Printed (() => { s.gameOver.ClickRateGame (); s.gameOver.ClickFacebook (); }), "[open url] http"));
		// Restart hides the menu and resets the score to zero.
		s.gameOver.ClickRestart ();
		Assert.False (s.gameOver.gameObject.activeSelf);
		Assert.Equal (0, GamePlayManager.instance.GetScore ());
	}

	[Fact]
	public void EnemyRunsToTheTargetAndStays() {
		Scene s = Scene.Build ();
		s.enemy.MoveTo (new Vector3 (0, -5, 0), new Vector3 (4, -5, 0));
		Assert.Equal (new Vector3 (0, -5, 0), s.enemy.transform.position);
		Scene.Wait (0.1f);
		// Moving 0.5 in 0.1 s is 5 units a second, so the 4-unit run ends within the next second,
		// when the enemy prints stay and sits exactly on the target.
		Assert.Equal (0.5f, s.enemy.transform.position.x, 3);
		Assert.Contains ("Enemy: stay", Printed (() => Scene.Wait (1)));
		Assert.Equal (new Vector3 (4, -5, 0), s.enemy.transform.position);
	}

	[Fact]
	public void PlatformShowsItsTrailAndGoesWithItsSpears() {
		Scene s = Scene.Build ();
		// A move along x shows only the horizontal trail.
		s.platform.MoveTo (Vector3.zero, new Vector3 (5, 0, 0), true);
		Assert.True (s.platform.trailHorizontal.gameObject.activeSelf);
		Assert.False (s.platform.trailVertical.gameObject.activeSelf);
		// After 1.1 s the platform has arrived and both trails are hidden.
		Scene.Wait (1.1f);
		Assert.Equal (new Vector3 (5, 0, 0), s.platform.transform.position);
		Assert.False (s.platform.trailHorizontal.gameObject.activeSelf || s.platform.trailVertical.gameObject.activeSelf);
		// With a delay of 1, two seconds later the platform is 5 units up with its vertical trail
		// on. After 3.2 s more, both it and the spear are destroyed.
		s.platform.MoveAndRemoveWithDelay (1);
		Scene.Wait (2);
		Assert.Equal (5, s.platform.transform.position.y, 3);
		Assert.True (s.platform.trailVertical.gameObject.activeSelf);
		Scene.Wait (3.2f);
		Assert.False (s.platform);
		Assert.False (s.spear);
	}

	[Fact]
	public void UnlockPanelShowsTheItemAndReplaysOnM() {
		Scene s = Scene.Build ();
		Scene.Wait (0.1f);
		// With a best score of 40, the weapon at index 2 shows its icon and progress against 100.
		// The helmet at index 0 then swaps the icons and shows its own text.
		ScoresManager.instance.bestScore = 40;
		Assert.Contains ("PanelUnlockItem: show", Printed (() => s.unlockPanel.UnlockItem (s.weapons [2])));
		Assert.True (s.unlockPanel.imageIconWeapon.gameObject.activeSelf);
		Assert.False (s.unlockPanel.imageIconHelmet.gameObject.activeSelf);
		Assert.Same (s.weapons [2].iconSprite, s.unlockPanel.imageIconWeapon.sprite);
		Assert.Equal ("Best score 40/100", s.unlockPanel.textDescription.text);
		s.unlockPanel.UnlockItem (s.helmets [0]);
		Assert.True (s.unlockPanel.imageIconHelmet.gameObject.activeSelf);
		Assert.False (s.unlockPanel.imageIconWeapon.gameObject.activeSelf);
		Assert.Equal ("Light", s.unlockPanel.textDescription.text);
		// Pressing M must replay the panel on the next step only; the step after prints no show.
		Engine.Press (KeyCode.M);
		Assert.Contains ("PanelUnlockItem: show", Printed (() => Engine.Step (0.1f)));
		Assert.DoesNotContain ("PanelUnlockItem: show", Printed (() => Engine.Step (0.1f)));
	}

	[Fact]
	public void PlusCoinsPopupShowsAndGoes() {
		Scene s = Scene.Build ();
		PlusCoinsInGame popup = Object.Instantiate (s.prefabPlusCoins, s.canvas);
		popup.SetValue (10);
		Assert.Equal ("+10", popup.textCoins.text);
		// The popup is still there at 1.5 s and gone by 1.7 s.
		Scene.Wait (1.5f);
		Assert.True (popup);
		Scene.Wait (0.2f);
		Assert.False (popup);
	}

	[Fact]
	public void ShadowsFollowTheirTargetsOnTheGround() {
		Scene s = Scene.Build ();
		Scene.Wait (0.1f);
		// The first step must leave shadowOwner disabled.
		Assert.False (s.shadowOwner.enabled);
		// The shadow keeps the enemy's x and z but sits at y -6 with a y scale of 0.5. It goes
		// once the enemy is destroyed.
		s.enemy.transform.position = new Vector3 (3, 2, 1);
		Scene.Wait (0.2f);
		Transform shadow = Object.FindObjectsOfType<Transform> ().Single (t => t.gameObject.name == "Shadow");
		Assert.Equal (new Vector3 (3, -6, 1), shadow.position);
		Assert.Equal (0.5f, shadow.localScale.y);
		Object.Destroy (s.enemy.gameObject);
		Scene.Wait (0.2f);
		Assert.False (shadow);
	}

	[Fact]
	public void WeaponCellBuysThenEquips() {
		Scene s = Scene.Build ();
		CoinsManager.instance.countCoins = 500;
		s.helmetCell.RefreshData (s.helmets [1]);
		s.weaponCell.RefreshData (s.weapons [1]);
		Assert.Equal ("Axe", s.weaponCell.textTitle.text);
		Assert.Equal ("Heavy", s.weaponCell.textDescription.text);
		Assert.Same (s.weapons [1].iconSprite, s.weaponCell.imageIcon.sprite);
		Assert.Equal ("goBuy", Scene.Shown (s.weaponCell));
		Assert.Equal ("200", s.weaponCell.textPrice1.text);
		s.weaponCell.ClickBuyEquip ();
		// 500 minus the price of 200 leaves 300, below the 400 the helmet at index 1 costs in the
		// next test.
		Assert.Equal (300, CoinsManager.instance.countCoins);
		Assert.Equal ("goEquip", Scene.Shown (s.weaponCell));
		// Every shop cell redraws: the helmet is now out of reach.
		Assert.Equal ("goNotMoney", Scene.Shown (s.helmetCell));
		// Clicking an owned item equips it instead of buying it again.
		s.weaponCell.ClickBuyEquip ();
		Assert.Equal ("axe", SkinsManager.instance.selectedWeapon);
		Assert.Equal ("goEquiped", Scene.Shown (s.weaponCell));
	}

	[Fact]
	public void HelmetCellBuysThenEquips() {
		Scene s = Scene.Build ();
		CoinsManager.instance.countCoins = 500;
		s.helmetCell.RefreshData (s.helmets [1]);
		Assert.Equal ("goBuy", Scene.Shown (s.helmetCell));
		s.helmetCell.ClickBuyEquip ();
		// The helmet costs 400: 500 coins become 100.
		Assert.Equal (100, CoinsManager.instance.countCoins);
		Assert.Equal ("goEquip", Scene.Shown (s.helmetCell));
		s.helmetCell.ClickBuyEquip ();
		Assert.Equal ("knight", SkinsManager.instance.selectedHelmet);
		Assert.Equal ("goEquiped", Scene.Shown (s.helmetCell));
	}

	[Fact]
	public void BusterCellBuysWithEnoughCoins() {
		Scene s = Scene.Build ();
		BusterInfo bomb = SkinsManager.instance.busters [1];
		s.busterCell.RefreshData (bomb);
		Assert.Equal ("Bomb", s.busterCell.textTitle.text);
		// Since 100 added coins buy the 300 bomb and leave 50, a fresh scene must start with 250
		// coins: 250 + 100 - 300 = 50.
		Assert.Equal ("goNotMoney", Scene.Shown (s.busterCell));
		Assert.Equal ("300", s.busterCell.textPrice2.text);
		CoinsManager.instance.IncCoins (100);
		s.busterCell.RefreshButton ();
		Assert.Equal ("goBuy", Scene.Shown (s.busterCell));
		s.busterCell.ClickBuyEquip ();
		Assert.Equal (50, CoinsManager.instance.countCoins);
		Assert.True (bomb.isOpen);
		Assert.Equal ("goEquip", Scene.Shown (s.busterCell));
		// The test expects the buster cell to stay at goEquip whatever selectedHelmet holds.
		SkinsManager.instance.selectedHelmet = "bomb";
		s.busterCell.RefreshButton ();
		Assert.Equal ("goEquip", Scene.Shown (s.busterCell));
	}

	[Fact]
	public void CameraZoomsMovesAndSetsTheBorders() {
		Scene s = Scene.Build ();
		Camera camera = s.smartCamera.GetComponent<Camera> ();
		Scene.Wait (0.1f);
		Assert.Equal (5, camera.orthographicSize);
		Vector3 mainPosition = s.smartCamera.transform.position;
		Assert.Equal ("(-3.11, -1.00, -10.00)", mainPosition.ToString ());
		// ToPlay zooms from 5 to 7.3125: partway at 0.2 s, and there by 0.6 s.
		s.smartCamera.ToPlay ();
		Scene.Wait (0.2f);
		Assert.InRange (camera.orthographicSize, 5.1f, 7.2f);
		Scene.Wait (0.4f);
		Assert.Equal (7.3125f, camera.orthographicSize, 3);
		GamePlayManager g = GamePlayManager.instance;
		// Borders are rounded to three places before comparing; the right-top marker must sit on
		// the right and top borders.
		Assert.Equal (new[] { 0, 11, 3.625f, -6.1f }, new[] { g.leftBorder, g.rightBorder, g.topBorder, g.bottomBorder }.Select (b => (float)Math.Round (b, 3)));
		Assert.Equal (new Vector3 (11, 3.625f, 0), s.smartCamera.rightTop.position);
		// The shop zooms in to 3, and main returns to 5 at the position recorded before play.
		s.smartCamera.ToShop ();
		Scene.Wait (0.6f);
		Assert.Equal (3, camera.orthographicSize);
		s.smartCamera.ToMain ();
		Scene.Wait (0.6f);
		Assert.Equal (5, camera.orthographicSize);
		Assert.Equal (mainPosition.ToString (), s.smartCamera.transform.position.ToString ());
	}
}
