/*
 * A shop cell for a buster. RefreshData fills in the icon, title and description from the data,
 * then RefreshButton shows exactly one of five action states. The click sends a locked buster to
 * SkinsManager to be bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBusterCell : MonoBehaviour {

	public Image imageIcon;
	public Text textTitle;
	public Text textDescription;
	public Text textPrice1;
	public Text textPrice2;

	public GameObject goBuy;
	public GameObject goEquip;
	public GameObject goEquiped;
	public GameObject goNotMoney;
	public GameObject goLocked;

	private BusterInfo info;

	void Start () {
		
	}

	public void RefreshData(BusterInfo value) {
		info = value;

		imageIcon.sprite = info.iconSprite;
		textTitle.text = info.title;

		// The description is formatted as in PanelUnlockItem, with {0} as current progress and {1}
		// as the price.
		if (info.priceType == PriceType.BestScore) {
			string text = string.Format (info.description, ScoresManager.instance.GetBestScore (), info.price);
			textDescription.text = text;
		} else if (info.priceType == PriceType.Hearts) {
			string text = string.Format (info.description, ScoresManager.instance.GetCountHearts (), info.price);
			textDescription.text = text;
		} else if (info.priceType == PriceType.HeadHits) {
			string text = string.Format (info.description, ScoresManager.instance.GetCountHeadHits (), info.price);
			textDescription.text = text;
		} else {
			textDescription.text = info.description;
		}

		RefreshButton ();
	}

	public void RefreshButton() {

		// All five states are cleared first, so only the one chosen below is visible.
		goBuy.SetActive (false);
		goEquip.SetActive (false);
		goEquiped.SetActive (false);
		goNotMoney.SetActive (false);
		goLocked.SetActive (false);
		// The priority is equipped, then open, then an affordable coin purchase, then locked by a
		// non-coin condition, then too few coins. With a price of 200, having 200 coins shows Buy,
		// while having 150 shows the not-enough state with "200".
		if (SkinsManager.instance.selectedBuster == info.name) {
			goEquiped.SetActive (true);
		} else if (info.isOpen) {
			goEquip.SetActive (true);
		} else if (info.priceType == PriceType.Coins && CoinsManager.instance.countCoins >= info.price) {
			goBuy.SetActive (true);
			textPrice1.text = "" + info.price;
		} else if (info.priceType != PriceType.Coins) {
			goLocked.SetActive (true);
		} else {
			goNotMoney.SetActive (true);
			textPrice2.text = "" + info.price;
		}
	}

	public void ClickBuyEquip() {
		// For an open buster the click only redraws the button states.
		if (!info.isOpen) {
			SkinsManager.instance.BuySkinBuster (info);
		} else {
			RefreshButton();
		}
	}

}
