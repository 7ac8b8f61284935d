/*
 * Tracks the buster list and the names of the selected weapon, helmet and buster. Each Buy method
 * goes through TryPay and opens the item only if payment succeeds. Every Buy and Equip call then
 * refreshes the buttons of all active shop cells, whether or not anything was paid. Equip stores
 * only the name and checks neither ownership nor price.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinsManager : MonoBehaviour {

	public static SkinsManager instance;

	public List<BusterInfo> busters = new List<BusterInfo>();

	public string selectedWeapon;
	public string selectedHelmet;
	public string selectedBuster;

	void Awake() {
		instance = this;
	}

	public void BuySkinWeapon(WeaponInfo info) {
		if (TryPay(info.isOpen, info.priceType, info.price)) {
			info.isOpen = true;
		}
		RefreshCells ();
	}

	public void EquipSkinWeapon(WeaponInfo info) {
		selectedWeapon = info.name;
		RefreshCells ();
	}

	public void BuySkinHelmet(HelmetInfo info) {
		if (TryPay(info.isOpen, info.priceType, info.price)) {
			info.isOpen = true;
		}
		RefreshCells ();
	}

	public void EquipSkinHelmet(HelmetInfo info) {
		selectedHelmet = info.name;
		RefreshCells ();
	}

	public void BuySkinBuster(BusterInfo info) {
		if (TryPay(info.isOpen, info.priceType, info.price)) {
			info.isOpen = true;
		}
		RefreshCells ();
	}

	// Only a closed item with a coin price can be bought, and only with enough coins.
	bool TryPay(bool isOpen, PriceType priceType, int price) {
		// For example, with 250 coins a closed Axe at 200 is paid and leaves 50. A price in
		// BestScore, Hearts or HeadHits is never paid here.
		if (isOpen || priceType != PriceType.Coins || CoinsManager.instance.countCoins < price) {
			return false;
		}
		CoinsManager.instance.IncCoins (-price);
		return true;
	}

	void RefreshCells() {
		foreach (ShopWeaponCell cell in FindObjectsOfType<ShopWeaponCell>()) {
			cell.RefreshButton ();
		}
		foreach (ShopHelmetCell cell in FindObjectsOfType<ShopHelmetCell>()) {
			cell.RefreshButton ();
		}
		foreach (ShopBusterCell cell in FindObjectsOfType<ShopBusterCell>()) {
			cell.RefreshButton ();
		}
	}

}
