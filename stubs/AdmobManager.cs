// Stand-in for the ad network's manager: no ad network can be had here, so it prints what it would
// show. A rewarded video counts as loaded from the start and is used up once shown.
using UnityEngine;

public class AdmobManager : MonoBehaviour {

	public static AdmobManager instance;

	private bool isRewardedLoaded;

	void Awake() {
		instance = this;
		isRewardedLoaded = true;
	}

	public bool NeedShowRewardedButton() {
		return isRewardedLoaded;
	}

	public void TryShowFullscreenAd() {
		Debug.Log("[ad] fullscreen ad");
	}

	public void ShowVideoRewarded() {
		if (isRewardedLoaded) {
			Debug.Log("[ad] rewarded video");
			isRewardedLoaded = false;
		}
	}
}
