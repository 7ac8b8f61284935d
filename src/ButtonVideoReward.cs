/*
 * Shows either the active child or the passive child, depending on whether AdmobManager says the
 * rewarded button should show; it checks again on Start and on every enable.
 */
using UnityEngine;

public class ButtonVideoReward : MonoBehaviour {

	public GameObject goActive;
	public GameObject goPassive;

	void Start() {
		Refresh ();
	}

	void OnEnable() {
		Refresh ();
	}

	public void Refresh() {
		bool needShowButton = AdmobManager.instance.NeedShowRewardedButton ();
		goActive.SetActive (needShowButton);
		goPassive.SetActive (!needShowButton);
	}

}
