/*
 * A shop cell for a helmet, laid out like the buster cell: RefreshData fills in the content and
 * RefreshButton picks one of five states.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHelmetCell : MonoBehaviour {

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

	private HelmetInfo info;

	void Start () {
		
	}

	public void RefreshData(HelmetInfo value) {
		info = value;

		imageIcon.sprite = info.iconSprite;
		textTitle.text = info.title;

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

		// Clearing all five first stops an earlier state from staying visible after the data
		// changes.
		goBuy.SetActive (false);
		goEquip.SetActive (false);
		goEquiped.SetActive (false);
		goNotMoney.SetActive (false);
		goLocked.SetActive (false);
		// This follows the same priority as the buster cell: equipped wins over open, and a coin
		// price is compared with the current coin count, where an equal count counts as
		// affordable.
		if (SkinsManager.instance.selectedHelmet == info.name) {
			goEquiped.SetActive (true);
		} else if (info.isOpen) {
			goEquip.SetActive (true);
		} else if (info.priceType == PriceType.Coins &&  CoinsManager.instance.countCoins >= info.price) {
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
		// Locked helmets go to BuySkinHelmet and open ones to EquipSkinHelmet; this method does
		// not redraw the cell itself.
		if (!info.isOpen) {
			SkinsManager.instance.BuySkinHelmet (info);
		} else {
			SkinsManager.instance.EquipSkinHelmet (info);
		}
	}

}
