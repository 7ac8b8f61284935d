using System;
using UnityEngine;

public class TimerGiftManager : MonoBehaviour {

	public static TimerGiftManager instance;

	public DiamondsGiftButton giftButton;

	// Unset on a new start, so the first gift is due at once.
	private DateTime timeNextGift;

	void Awake() {
		instance = this;
	}

	void Update() {
		RefreshTimer ();
	}

	public void RefreshTimer() {
		TimeSpan left = timeNextGift - DateTime.Now;
		if (left < TimeSpan.Zero) {
			left = TimeSpan.Zero;
		}
		giftButton.Refresh (left.ToString (@"hh\:mm\:ss"), left == TimeSpan.Zero);
	}

	public void IncTimer(int hours) {
		timeNextGift = DateTime.Now.AddHours (hours);
		RefreshTimer ();
	}

}
