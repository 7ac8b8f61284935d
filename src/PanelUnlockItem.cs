/*
 * A popup that announces an unlocked weapon or helmet. Each overload shows the matching icon and
 * hides the other one, fills in the description and plays the show animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelUnlockItem : MonoBehaviour {

	public Image imageIconHelmet;
	public Image imageIconWeapon;

	public Text textDescription;

	/// <summary>
	/// This is cached in Start, so UnlockItem must not run before Start has run on this object.
	/// </summary>
	private Animator animator;

	void Start () {
		animator = GetComponent<Animator> ();
	}

	public void UnlockItem(WeaponInfo info) {
		imageIconHelmet.gameObject.SetActive (false);
		imageIconWeapon.gameObject.SetActive (true);
		imageIconWeapon.sprite = info.iconSprite;
		// The description is a format string that takes current progress as {0} and the price as
		// {1}. With "Best {0}/{1}", a best score of 120 and a price of 300, it reads "Best
		// 120/300"; other price types show the description unformatted.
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
		animator.SetTrigger ("show");
	}

	public void UnlockItem(HelmetInfo info) {
		imageIconHelmet.gameObject.SetActive (true);
		imageIconWeapon.gameObject.SetActive (false);
		imageIconHelmet.sprite = info.iconSprite;
		// This uses the same formatting as the weapon overload; only the icon that is shown
		// differs.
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
		animator.SetTrigger ("show");
	}

	void Update() {
		// Pressing M replays the show animation without changing what the panel shows.
		if (Input.GetKeyDown (KeyCode.M)) {
			animator.SetTrigger ("show");
		}
	}

}
