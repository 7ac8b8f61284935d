/*
 * Shows one buster as a clickable icon. Refresh stores the data and schedules the show animation,
 * and Click spawns the buster's prefab on the player ragdoll and starts a cooldown. Update counts
 * that cooldown down while the icon and background stay dimmed, then restores them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBuster : MonoBehaviour {

	public Image imageIcon;
	public Image imageBkg;
	public Text textTimer;

	/// <summary>
	/// Holds the background colour captured in Start, before any Click dims it, so that its alpha
	/// can be put back to 1 later.
	/// </summary>
	private Color colorBkg;

	private BusterInfo info;

	private bool isReloading;
	private float timerReloading;

	void Start() {

		textTimer.gameObject.SetActive(false);
		colorBkg = imageBkg.color;

	}

	public void Refresh(BusterInfo value, float delayShow) {
		info = value;
		imageIcon.sprite = info.iconSprite;
		Invoke ("Show", delayShow);
	}

	void Show() {
		GetComponent<Animator> ().SetTrigger ("show");
	}

	/// <summary>
	/// Refresh must have run first, because info supplies the prefab and the reload time.
	/// </summary>
	public void Click() {
		if (isReloading) {
			return;
		}
		BaseBuster buster = Instantiate (info.prefab, GamePlayManager.instance.ragdollPlayer.transform);
		buster.transform.localPosition = Vector3.zero;
		buster.Activate ();

		isReloading = true;
		timerReloading = info.reloadingTime;
		imageIcon.color = new Color (1, 1, 1, 0.3f);
		imageBkg.color = new Color (colorBkg.r, colorBkg.g, colorBkg.b, 0.3f);
		textTimer.gameObject.SetActive (true);
	}

	void Update() {
		if (isReloading) {
			timerReloading -= Time.deltaTime;
			// The cast truncates, so 2.7 seconds left shows "2" and the last partial second shows
			// "0".
			textTimer.text = "" + (int)timerReloading;

			if (timerReloading <= 0) {
				isReloading = false;
				textTimer.gameObject.SetActive (false);
				imageIcon.color = new Color (1, 1, 1, 1);
				imageBkg.color = new Color (colorBkg.r, colorBkg.g, colorBkg.b, 1f);
			}
		}
	}

}
