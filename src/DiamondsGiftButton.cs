/*
 * A gift button whose availability and timer text arrive through Refresh, after Start asks
 * TimerGiftManager to refresh its timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondsGiftButton : MonoBehaviour {

	public Text timerForGiftText;

	private bool isAvailable;

	public GameObject goAvailable;
	public GameObject goNotAvailable;

	public int countCoinsGift = 50;

	void Start () {
		TimerGiftManager.instance.RefreshTimer ();
	}

	public void ClickGift() {
		if (isAvailable) {
			TimerGiftManager.instance.IncTimer (6);
			CoinsManager.instance.IncCoins (countCoinsGift);
			// The 70 here is the number of falling coin sprites; the amount granted is
			// countCoinsGift.
			BaseMenu.instance.dropCoinsMenu.AddedCoins (70);
		}
	}

	public void Refresh(string text, bool available) {
		isAvailable = available;
		timerForGiftText.text = text;
		if (goAvailable) {
			goAvailable.SetActive (available);
		}
		if (goNotAvailable) {
			goNotAvailable.SetActive (!available);
		}
	}

}
