/*
 * Shows one weapon in the shop: RefreshData fills icon, title and description, then RefreshButton
 * leaves exactly one of five state objects active. Clicking buys a closed weapon through
 * SkinsManager or equips an open one.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ShopWeaponCell : MonoBehaviour {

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

	private WeaponInfo info;

	private void Start () {
	}

	public void RefreshData (WeaponInfo value) {
		info = value;

		imageIcon.sprite = info.iconSprite;
		textTitle.text = info.title;
		// For these price types the description is a format string: {0} gets the player's current
		// count and {1} the price, so best score 40, price 100 and "{0}/{1}" give "40/100".
		if ( info.priceType == PriceType.BestScore ) {
			string description = string.Format(info.description, ScoresManager.instance.GetBestScore(), info.price);
			textDescription.text = description;
		} else if ( info.priceType == PriceType.Hearts ) {
			string description = string.Format(info.description, ScoresManager.instance.GetCountHearts(), info.price);
			textDescription.text = description;
		} else if ( info.priceType == PriceType.HeadHits ) {
			string description = string.Format(info.description, ScoresManager.instance.GetCountHeadHits(), info.price);
			textDescription.text = description;
		} else {
			textDescription.text = info.description;
		}
		RefreshButton();
	}

	/// <summary>
	/// All five are hidden first so only the one chosen below stays visible; the selected-weapon
	/// check runs before isOpen, so the current weapon reads as equipped.
	/// </summary>
	public void RefreshButton () {
		goBuy.SetActive(false);
		goEquip.SetActive(false);
		goEquiped.SetActive(false);
		goNotMoney.SetActive(false);
		goLocked.SetActive(false);
		if ( SkinsManager.instance.selectedWeapon == info.name ) {
			goEquiped.SetActive(true);
		} else if ( info.isOpen ) {
			goEquip.SetActive(true);
		} else if ( info.priceType == PriceType.Coins ) {			
			if ( CoinsManager.instance.countCoins >= info.price ) {
				goBuy.SetActive(true);
				textPrice1.text = "" + info.price;
			} else {
				goNotMoney.SetActive(true);
				textPrice2.text = "" + info.price;
			}
		} else {
			goLocked.SetActive(true);
		}
	}

	public void ClickBuyEquip () {
		if ( !info.isOpen ) {
			SkinsManager.instance.BuySkinWeapon(info);
		} else {
			SkinsManager.instance.EquipSkinWeapon(info);
		}
	}
}
