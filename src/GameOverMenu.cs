/*
 * Runs the game-over screen. Refresh shows the score and the best score and picks the state of the
 * reward button, and AfterShowGameOverMenu tries a fullscreen ad. The click handlers restart the
 * game, open external pages or start a rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverMenu : MonoBehaviour {

	public Text textScore;
	public Text textBestScore;

	public GameObject buttonRewardActive;
	public GameObject buttonRewardPassive;

	public void ClickRestart() {
		BaseMenu.instance.StateRestart ();
	}

	public void ClickRateGame() {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.stickrunner");
	}

	public void ClickFacebook() {
		Application.OpenURL ("http://facebook.com/examplestudio");
	}

	public void Refresh() {

		int score = GamePlayManager.instance.GetScore ();

		// The score is submitted before the best score is read for display.
		ScoresManager.instance.TrySetBestScoreInLeaderboard (score);

		textScore.text = "SCORE: " + score;
		textBestScore.text = "BESTSCORE: " + ScoresManager.instance.GetBestScore ();

		bool needShowReward = AdmobManager.instance.NeedShowRewardedButton ();
		buttonRewardActive.SetActive (needShowReward);
		buttonRewardPassive.SetActive (!needShowReward);
	}

	public void AfterShowGameOverMenu() {
		if (AdmobManager.instance) {
			AdmobManager.instance.TryShowFullscreenAd ();
		}
	}

	public void ClickRewardedVideo() {
		// Checking the active button ignores repeat clicks, and the swap to passive below stops a
		// second video being started from this screen.
		if (buttonRewardActive.activeSelf) {
			AdmobManager.instance.ShowVideoRewarded ();
			buttonRewardActive.SetActive (false);
			buttonRewardPassive.SetActive (true);
		}
	}
}
