/*
 * Checks the guards the shop and game-over jobs rely on. Items behind a goal or beyond the
 * player's coins stay closed, and clicking them costs nothing. The best score is neither replaced
 * nor reported when a run scores below it.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests {

	[Fact]
	public void ShopCellsLockGoalPricesAndBuyNothingOutOfReach() {
		Scene s = Scene.Build ();
		// With 100 coins and 7 hearts, every click below must do nothing. A goal price shows
		// progress such as 7/30 and the locked state, while a coin price above 100 shows
		// goNotMoney.
		CoinsManager.instance.countCoins = 100;
		ScoresManager.instance.countHearts = 7;
		s.weaponCell.RefreshData (s.weapons [3]);
		Assert.Equal ("Hearts 7/30", s.weaponCell.textDescription.text);
		Assert.Equal ("goLocked", Scene.Shown (s.weaponCell));
		s.weaponCell.ClickBuyEquip ();
		s.weaponCell.RefreshData (s.weapons [1]);
		Assert.Equal ("goNotMoney", Scene.Shown (s.weaponCell));
		Assert.Equal ("200", s.weaponCell.textPrice2.text);
		s.weaponCell.ClickBuyEquip ();
		s.helmetCell.RefreshData (s.helmets [2]);
		Assert.Equal ("Head hits 0/50", s.helmetCell.textDescription.text);
		Assert.Equal ("goLocked", Scene.Shown (s.helmetCell));
		s.helmetCell.ClickBuyEquip ();
		s.helmetCell.RefreshData (s.helmets [1]);
		Assert.Equal ("goNotMoney", Scene.Shown (s.helmetCell));
		s.helmetCell.ClickBuyEquip ();
		BusterInfo bomb = SkinsManager.instance.busters [1];
		// Even as a best-score goal of 0, the bomb shows locked and cannot be bought.
		bomb.priceType = PriceType.BestScore;
		bomb.price = 0;
		s.busterCell.RefreshData (bomb);
		Assert.Equal ("goLocked", Scene.Shown (s.busterCell));
		s.busterCell.ClickBuyEquip ();
		// The coins are unchanged and none of the five items has opened.
		Assert.Equal (100, CoinsManager.instance.countCoins);
		Assert.False (s.weapons [3].isOpen || s.weapons [1].isOpen || s.helmets [2].isOpen || s.helmets [1].isOpen || bomb.isOpen);
	}

	[Fact]
	public void BestScoreStaysWhenARunScoresLess() {
		Scene s = Scene.Build ();
		// A best of 120 against a run of 50: nothing goes to the leaderboard and the best text
		// keeps 120.
		ScoresManager.instance.bestScore = 120;
		GamePlayManager.instance.score = 50;
		Assert.DoesNotContain ("[leaderboard]", JobTests.Printed (s.gameOver.Refresh));
		Assert.Equal ("SCORE: 50", s.gameOver.textScore.text);
		Assert.Equal ("BESTSCORE: 120", s.gameOver.textBestScore.text);
	}
}
