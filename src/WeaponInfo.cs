/*
 * Shop data for one weapon; the selected weapon is stored by name.
 */
using UnityEngine;

[System.Serializable]
public class WeaponInfo {
	public string name;
	public string title;
	public string description;
	public Sprite iconSprite;
	public PriceType priceType;
	public int price;
	public bool isOpen;
}
